/*
 * Fills a fixed set of card slots in turn: AddCard activates the next slot and gives it the card's
 * face or the dictionary's shared back, DeleteAllCards hides every slot and restarts at slot 0,
 * and Close hides the panel.
 */
using UnityEngine;

/// <summary>
/// Shows the cards of one pile in full.
/// </summary>
public class ZoomPanel : MonoBehaviour {
	public GameObject[] cards;
	public int cardCount;
	public GameObject cardDictionary;

	public void AddCard(int cardId, bool faceUp) {
		cards[cardCount].SetActive(true);
		if (faceUp) {
			cards[cardCount].GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
		} else {
			cards[cardCount].GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		}
		cardCount++;
	}

	public void DeleteAllCards() {
		for (int i = 0; i < cards.Length; i++) {
			cards[i].SetActive(false);
		}
		cardCount = 0;
	}

	public void Close() {
		gameObject.SetActive(false);
	}
}
