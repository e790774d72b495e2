/*
 * Draws one card slot with a face, back or outline texture from the shared card dictionary. It
 * records the shown kind in display so callers can read it back.
 */
using UnityEngine;

public class SentToMinorsDeckCardController : MonoBehaviour {
	public int cardId;
	public GameObject deck;
	public GameObject cardDictionary;
	/// <summary>
	/// SentToMinorsDeckController.CopyToZoom reads this to decide whether a card goes to the zoom
	/// panel face up.
	/// </summary>
	public DisplayType display;

	public enum DisplayType {
		Back,
		Face,
		Outline
	};


	public void ShowFace() {
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace (cardId);
		display = DisplayType.Face;
	}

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

	/// <summary>
	/// Leaves display unchanged; each Show method reactivates the object before it enables the
	/// renderer.
	/// </summary>
	public void HideCard() {
		GetComponent<Renderer>().enabled = false;
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
