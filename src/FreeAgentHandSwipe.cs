/*
 * Turns a finger drag across the free-agent hand into a rotation of the cards. A drag starts only
 * when the finger goes down on the hand object itself, and it notes which card slot was under the
 * finger. Each LateUpdate then finds the slot now under the finger and calls Shift on
 * FreeAgentHandController with the change in slot index. Lifting the dragging finger or disabling
 * the script ends the drag.
 */
using UnityEngine;
using Lean;

public class FreeAgentHandSwipe : MonoBehaviour {
	public LayerMask layerMask = Physics.DefaultRaycastLayers;
	public GameObject audioSource;
	public GameObject gameController;

	private LeanFinger draggingFinger;
	/// <summary>
	/// -1 means the drag has not yet been over any card.
	/// </summary>
	private int startCardIdx = -1;	//used to calculate how much to move the cards one way or the other.

	protected virtual void OnEnable()
	{
		print ("FreeAgentHand Swipe enabled.");
		if (LeanTouch.Fingers.Count > 0) {
			// Clears the first finger's stored movement history, so earlier motion does not carry
			// into this script.
			LeanTouch.Fingers [0].ClearSnapshots (-1);
		}

		LeanTouch.OnFingerUp += OnFingerUp;
		LeanTouch.OnFingerDown += OnFingerDown;
	}

	protected virtual void OnDisable()
	{
		print ("FreeAgentHand Swipe disabled.");
		LeanTouch.OnFingerDown -= OnFingerDown;
		LeanTouch.OnFingerUp -= OnFingerUp;
		// The finger's lift is no longer heard, so its drag ends here.
		draggingFinger = null;
	}

	protected virtual void LateUpdate()
	{
		// With one card or none, nothing changes when the cards rotate, so the swipe is skipped.
		if (GetComponent<FreeAgentHandController>().cardCount <= 1) {
			return;
		}

		if (draggingFinger != null) {
			Ray ray = draggingFinger.GetRay ();
			RaycastHit hit = new RaycastHit ();
			LayerMask layerMask = LayerMask.GetMask ("FreeAgentHandCardsLayer");
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask)) {
				bool foundIt = false;
				// Only the first cardCount slots count as cards.
				for (int i = 0; i < GetComponent<FreeAgentHandController>().cardCount && foundIt == false; i++) {
					if (hit.collider.gameObject == GetComponent<FreeAgentHandController>().cards[i]) {
						foundIt = true;
						if (startCardIdx != i) {
							print ("Currently over card " + (i+1));
							// Shifts by how many slots the finger moved: a move from slot 1 to
							// slot 3 calls Shift(2). When no start slot has been recorded yet, it
							// shifts by 0 and only records the slot.
							GetComponent<FreeAgentHandController>().Shift (startCardIdx < 0 ? 0 : i-startCardIdx);
							startCardIdx = i;
						}
					}
				}
			}
		}
	}

	public void OnFingerDown(LeanFinger finger) {	
		if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 &&
		    gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI) {
			return;
		}

		Ray ray = finger.GetRay ();
		RaycastHit hit = new RaycastHit ();

		// Uses the field mask, which Start sets to the hand's own layer, so the drag begins only
		// on the hand object.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
			if (hit.collider.gameObject == gameObject) {
				print ("Beginning Rolodex Move");
				draggingFinger = finger;
				// No card yet: the first card the finger reaches becomes the start.
				startCardIdx = -1;
				LayerMask layerMask = LayerMask.GetMask ("FreeAgentHandCardsLayer");
				// A second ray against the card layer finds which card slot the drag starts on.
				if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
					bool foundIt = false;
					for (int i = 0; i < GetComponent<FreeAgentHandController>().cardCount && foundIt == false; i++) {
						if (hit.collider.gameObject == GetComponent<FreeAgentHandController>().cards[i]) {
							foundIt = true;
							print ("Move started on card " + (i+1));
							startCardIdx = i;
						}
					}
				}
			}
		}
	}

	public void OnFingerUp(LeanFinger finger) {	
		// Only the finger that started the drag can end it.
		if (finger == draggingFinger) {
			print ("Ending Rolodex Move");
			draggingFinger = null;
		}
	}

	// Use this for initialization
	void Start () {
		// Replaces any inspector value of the mask with the hand layer.
		layerMask = LayerMask.GetMask ("FreeAgentHandLayer");
	}
}
