/*
 * Draws one discard-pile slot as the card's face, a generic outline or the card back, using
 * textures from the card dictionary, and records which one is shown. Each Show method also
 * reactivates the slot; HideCard deactivates it but keeps cardId.
 */
using UnityEngine;

public class DiscardsCardController : MonoBehaviour {

	public int cardId;
	public GameObject discards;
	public GameObject cardDictionary;
	/// <summary>
	/// Read when copying to zoom to decide whether a card is face up; HideCard leaves it unchanged.
	/// </summary>
	public DisplayType display;

	public enum DisplayType {
		Back,
		Face,
		Outline
	}

	public void ShowFace () {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		display = DisplayType.Face;
	}

	public void ShowOutline () {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}

	public void ShowBack () {
		gameObject.SetActive(true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		display = DisplayType.Back;
	}

	public void HideCard () {
		gameObject.SetActive(false);
		GetComponent<Renderer>().enabled = false;
	}

	void OnMouseUp () {
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
}
