using Lean;
using UnityEngine;

/// <summary>
/// Drag-to-shift for the small screen deck: moving a held finger from one card onto another shifts
/// the deck by the difference in card indices.
/// </summary>
public class FreeAgentBuyDeckSwipe : MonoBehaviour
{
	public GameObject audioSource;
	public GameObject gameController;
	private LeanFinger draggingFinger;
	private int startCardIdx = -1;
	public LayerMask layerMask = -5; // All layers except "Ignore Raycast"

    protected virtual void OnEnable()
    {
		Debug.Log ("FreeAgentBuyDeck Swipe enabled.");
		// Drops the first finger's old snapshots so its earlier path is not counted as part of a
		// new drag.
		if (LeanTouch.Fingers.Count > 0) {
			LeanTouch.Fingers[0].ClearSnapshots();
		}
		LeanTouch.OnFingerUp += OnFingerUp;
		LeanTouch.OnFingerDown += OnFingerDown;
    }

    protected virtual void OnDisable()
    {
		Debug.Log ("FreeAgentBuyDeck Swipe disabled.");
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
		// The finger's lift is no longer heard, so its drag ends here.
		draggingFinger = null;
    }

	// This gets called after all OnFingerUpdate calls have been made
	protected virtual void LateUpdate()
	{
		// With one card or none there is nothing to shift.
		if (GetComponent<SmallScreenFreeAgentBuyDeckController>().cardCount <= 1) { // Disallow shifting single card
			return;
		}
		// Ignore if there is no dragging finger
		if (draggingFinger != null)
		{
			// Set up a ray that will go right through the fingerPosition
			Ray ray = draggingFinger.GetRay ();
			RaycastHit hit = new RaycastHit ();

			LayerMask mask = LayerMask.GetMask ("FreeAgentBuyDeckCardsLayer");
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, mask)) {
				bool foundCard = false;
				// Only the first cardCount cards are searched, so a finger over an empty slot does
				// nothing.
				for (int i = 0; i < GetComponent<SmallScreenFreeAgentBuyDeckController> ().cardCount && foundCard == false; i++) {
					// find card that player is over
					if (hit.collider.gameObject == GetComponent<SmallScreenFreeAgentBuyDeckController> ().cards [i]) {
						foundCard = true;
						if (startCardIdx != i) {
							Debug.Log ("Currently over card " + (i + 1));
							// A shift of 2, for example, means the finger has gone from card 1 to
							// card 3; startCardIdx then moves on so the next shift is counted from
							// there.
							GetComponent<SmallScreenFreeAgentBuyDeckController> ().Shift (startCardIdx < 0 ? 0 : i - startCardIdx);
							startCardIdx = i;
						}
					}
				}
			}
		}

	}

	public void OnFingerDown(LeanFinger finger)
	{
		// No drag can start while the AI player is playing.
		if (gameController.GetComponent<GameControlScript> ().activeTeam == GameControlScript.Players.Player2 &&
			gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.SoloAI) {
			return; // Can't do anything if it is it not the player's turn
		}

		// Set up a ray that will go right through the fingerPosition
		Ray ray = finger.GetRay();
		RaycastHit hit = new RaycastHit();

		// A drag starts only when the press lands on this deck object; a press on any other object
		// does not start one.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask) && hit.collider.gameObject == this.gameObject)
		{
			Debug.Log ("Beginning Rolodex Move");
			draggingFinger = finger;
			// No card yet: the first card the finger reaches becomes the start.
			startCardIdx = -1;

			LayerMask mask = LayerMask.GetMask ("FreeAgentBuyDeckCardsLayer");
			if (Physics.Raycast (ray, out hit, Mathf.Infinity, mask)) {
				bool foundCard = false;
				for (int i = 0; i < GetComponent<SmallScreenFreeAgentBuyDeckController> ().cardCount && foundCard == false; i++) {
					// find card that player is over
					if (hit.collider.gameObject == GetComponent<SmallScreenFreeAgentBuyDeckController> ().cards [i]) {
						foundCard = true;
						Debug.Log ("Move started on card " + (i + 1));
						startCardIdx = i;
					}
				}
			}
		}
	}

	public void OnFingerUp(LeanFinger finger)
	{
		// Stop dragging with this finger?
		if (finger == draggingFinger)
		{
			Debug.Log ("Ending Rolodex Move");
			draggingFinger = null;
		}
	}

    void Start() {
		// Replaces the inspector layerMask, so only the deck layer can start a drag.
		layerMask = LayerMask.GetMask ("FreeAgentBuyDeckLayer");
    }
}
