/*
 * Shows one card slot of the free-agent deck, either as a card back or an outline, or hides it,
 * and holds the id of the card in that slot.
 */
using UnityEngine;

public class FreeAgentDeckCardController : MonoBehaviour {
	public GameObject deck;
	public int cardId;
	public GameObject cardDictionary;

	public void ShowBack() {
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
	}

	public void ShowOutline() {
		gameObject.SetActive (true);
		GetComponent<Renderer>().enabled = true;
		GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
	}

	/// <summary>
	/// Hiding also deactivates the object; ShowBack and ShowOutline turn it back on before drawing.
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
