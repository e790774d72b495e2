/*
 * Drives one card slot in the dugout: each Show method activates the object, enables its renderer,
 * sets its material texture from the card dictionary and records the display mode, while HideCard
 * turns object and renderer off.
 */
using UnityEngine;

public class DugoutCardController : MonoBehaviour {

    public int cardId;
	public enum DisplayType { Back, Face, Outline };
	public GameObject dugout;
	public GameObject cardDictionary;
	public DisplayType display;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowFace() {
		gameObject.SetActive(true);
		gameObject.GetComponent<Renderer>().enabled = true;
		// The face texture is looked up by cardId, so cardId has to be set before this call, as
		// DugoutController.AddCard does.
		gameObject.GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);			
		display = DisplayType.Face;
	}

	public void ShowOutline() {
		gameObject.SetActive(true);
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		display = DisplayType.Outline;
	}
	
	public void HideCard() {
		gameObject.SetActive(false);
		gameObject.GetComponent<Renderer>().enabled = false;
	}
}
