/*
 * Each frame, it shows this arrow's renderer and collider only while the buy deck shows
 * indicatorOnSegment, so a hidden arrow cannot be hit by a tap raycast.
 */
using UnityEngine;

public class FreeAgentBuyDeckMoveIndicatorController : MonoBehaviour {
	public int indicatorOnSegment;
	public GameObject freeAgentBuyDeck;
	
	void Start() {

	}

	// Update is called once per frame
	void Update () {
		if (freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController> ().segmentShown == indicatorOnSegment) {
			// show indicator
			GetComponent<Renderer> ().enabled = true;
			GetComponent<BoxCollider> ().enabled = true;
		} else {
			// hide indicator
			GetComponent<Renderer> ().enabled = false;
			GetComponent<BoxCollider> ().enabled = false;
		}
	}
}
