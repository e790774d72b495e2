using UnityEngine;
using System.Collections;

/// <summary>
/// Drives one free-agent hand slot: it shows the back, outline or face texture and records which
/// one is showing, hides the slot, animates it to a point, and each frame dims it when its cost is
/// above the points left.
/// </summary>
public class FreeAgentHandCardController : MonoBehaviour {
	public int cardId;
	public GameObject cardDictionary;
	public GameObject gameController;
	/// <summary>
	/// Records what was drawn last; CopyToZoom uses it to decide whether the zoom copy shows the
	/// face.
	/// </summary>
	public DisplayType display;
	public GameObject freeAgentHand;

	public enum DisplayType { Back = 0, Face = 1, Outline = 2 };

	public void ShowBack() {
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
	}

	public void ShowOutline() {
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}

	public void ShowFace() {
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
	}

	public void HideCard() {
		GetComponent<Renderer>().enabled = false;
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Moves through two waypoints: first straight up to height 20 above its current x and z, then
	/// to destPosition. It waits until the ObjectAnimator coroutine has finished.
	/// </summary>
	public IEnumerator MoveTo(Vector3 destPosition) {
		System.Collections.Generic.List<Vector3> destPositions = new System.Collections.Generic.List<Vector3>(); 

		//Needs to have y incremented first, then move towards the target.

		Vector3 position = new Vector3(gameObject.transform.position.x, 20, gameObject.transform.position.z);
		destPositions.Add (position);
		destPositions.Add (destPosition);
		yield return StartCoroutine(gameObject.GetComponent<ObjectAnimator> ().MoveTo (destPositions, null));
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		int pointsToSpend = gameController.GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend;
		// Dims only during the four free-agent states and only for active cards whose cost is
		// above the points left; in every other case alpha is reset to 1.
		if (gameObject.activeInHierarchy &&
		    cardDictionary.GetComponent<CardDictionaryController> ().GetCost (cardId) > pointsToSpend &&
		    (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
		     gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2 ||
		     gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
		     gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2)) { 
			//Dim
			Material mat = GetComponent<Renderer> ().material;
			Color origColor = mat.color;
			// Only alpha changes; 0.75 marks a card the player cannot afford.
			Color newColor = new Color (origColor.r, origColor.g, origColor.b, .75f);
			mat.color = newColor;
		} else {
			//Bright
			Material mat = GetComponent<Renderer> ().material;
			Color origColor = mat.color;
			Color newColor = new Color (origColor.r, origColor.g, origColor.b, 1f);
			mat.color = newColor;
		}
	}
}
