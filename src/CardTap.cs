/*
 * Turns a long press on this card into opening the zoom panel for its pile. While enabled it
 * listens to Lean touch events: a finger-down whose CardLayer raycast hits this object is
 * remembered with its start position, and Update checks it each frame until lifting, moving over
 * 10 pixels or reaching holdTime clears it.
 */
using UnityEngine;

/// <summary>
/// A hold on a pile shows its cards in the zoom panel.
/// </summary>
public class CardTap : MonoBehaviour {
	public GameObject pile;
	public GameObject zoom;
	public float holdTime = 1.0f;
	private Lean.LeanFinger holdingFinger;
	private Vector2 holdPosition;

	protected virtual void OnEnable()
	{
		Lean.LeanTouch.OnFingerDown += OnFingerDown;
		Lean.LeanTouch.OnFingerUp += OnFingerUp;
	}

	protected virtual void OnDisable()
	{
		Lean.LeanTouch.OnFingerDown -= OnFingerDown;
		Lean.LeanTouch.OnFingerUp -= OnFingerUp;
		holdingFinger = null;
	}

	public void OnFingerDown(Lean.LeanFinger finger)
	{
		Ray ray = finger.GetRay();
		RaycastHit hit = new RaycastHit();
		// Only the card on top of the pile under the finger reacts.
		if (Physics.Raycast(ray, out hit, Mathf.Infinity, LayerMask.GetMask("CardLayer"))) {
			if (hit.collider.gameObject.Equals(this.gameObject)) {
				holdingFinger = finger;
				holdPosition = finger.ScreenPosition;
			}
		}
	}

	public void OnFingerUp(Lean.LeanFinger finger)
	{
		// A lifted finger that is not the held one leaves the hold running.
		if (finger == holdingFinger) {
			holdingFinger = null;
		}
	}

	void Update () {
		if (holdingFinger != null) {
			// A finger that moves is dragging, not holding.
			if ((holdingFinger.ScreenPosition - holdPosition).magnitude > 10) {
				holdingFinger = null;
			} else if (holdingFinger.Age >= holdTime) {
				// Cleared before zooming, so a finger still held down does not copy the pile again
				// next frame.
				holdingFinger = null;
				CopyToZoom();
				zoom.SetActive(true);
			}
		}
	}

	void CopyToZoom() {
		// The first controller found, in this order, copies its cards; a pile with none copies
		// nothing, yet Update still shows the zoom panel.
		if (pile.GetComponent<DiscardsController>() != null) {
			pile.GetComponent<DiscardsController>().CopyToZoom();
		} else if (pile.GetComponent<DugoutController>() != null) {
			pile.GetComponent<DugoutController>().CopyToZoom();
		} else if (pile.GetComponent<OnDeckController>() != null) {
			pile.GetComponent<OnDeckController>().CopyToZoom();
		} else if (pile.GetComponent<HandController>() != null) {
			pile.GetComponent<HandController>().CopyToZoom();
		} else if (pile.GetComponent<DeckController>() != null) {
			pile.GetComponent<DeckController>().CopyToZoom();
		}
	}
}
