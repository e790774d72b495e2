/*
 * Controls one card object's appearance: it shows the card's back, an outline or its face texture
 * from the card dictionary, hides the card, and animates it along a raised path. The display field
 * records which view is current. The immediate action indicator is shown only for a face-up card
 * whose immediate action the game controller judges useful. ShowFace leaves that indicator
 * untouched, so refreshing it takes a separate UpdateImmActionIndicator call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HandCardController : MonoBehaviour {
	public int cardId;
	public GameObject discards;
	public GameObject hand;
	public GameObject cardDictionary;
	public GameObject gameController;
	public bool playedDuringTutorial;
	public DisplayType display;
	public GameObject immActionIndicator;

	public enum DisplayType {
		Back,
		Face,
		Outline
	}

	public void ShowBack (){
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
		if (immActionIndicator != null) {
			immActionIndicator.SetActive(false);
		}
	}

	public void ShowOutline (){
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
		if (immActionIndicator != null) {
			immActionIndicator.SetActive(false);
		}
	}

	public void ShowFace () {
		Debug.Log ("ShowFace() - cardId = " + cardId);
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
	}

	public void HideCard ()
	{
		print("Card " + cardId + "hidden.");
		// Resets the id to -1 so the hidden card no longer refers to a dictionary card.
		cardId = -1;
		GetComponent<Renderer>().enabled = false;
		gameObject.SetActive(false);
		if (immActionIndicator != null) {
			immActionIndicator.SetActive(false);
		}
	}

	public void UpdateImmActionIndicator ()
	{
		// Clears the indicator first so it stays off unless every condition below holds.
		if (immActionIndicator != null) {
			immActionIndicator.SetActive(false);
		}
		if (immActionIndicator != null && display == DisplayType.Face) {
			CardController.OffensiveImmediateActionType offensiveImmActionType = cardDictionary.GetComponent<CardDictionaryController> ().GetOffensiveImmediateActionType (cardId);
			CardController.DefensiveImmediateActionType defensiveImmActionType = cardDictionary.GetComponent<CardDictionaryController> ().GetDefensiveImmediateActionType (cardId);
			if (offensiveImmActionType != CardController.OffensiveImmediateActionType.None ||
			    defensiveImmActionType != CardController.DefensiveImmediateActionType.None) {
				// Only cards with at least one offensive or defensive immediate action other than
				// None reach this usefulness check.
				if (gameController.GetComponent<GameControlScript> ().IsImmediateActionUseful (cardId, true, false) && immActionIndicator != null) {
					immActionIndicator.SetActive (true);
				}
			}
		}
	}

	public IEnumerator MoveTo(Vector3 destPosition) {
		List<Vector3> destPositions = new List<Vector3> ();
		// The first waypoint keeps the card's current x and z at height 20, and the second is the
		// destination; yielding StartCoroutine makes this coroutine finish only when the
		// ObjectAnimator path does.
		Vector3 position = new Vector3 (gameObject.transform.position.x, 20f, gameObject.transform.position.z);
		destPositions.Add (position);
		destPositions.Add (destPosition);
		yield return StartCoroutine (GetComponent<ObjectAnimator>().MoveTo (destPositions, null));
	}

	// Use this for initialization
	void Start () {
		playedDuringTutorial = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
