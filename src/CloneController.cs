/*
 * Keeps a fixed set of card slots as a stack: AddCard fills the next slot face up or down,
 * DeleteTopCard hides and clears the top one, and Awake hides every slot first.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The pile of cards that a Cloning card has cloned.
/// </summary>
public class CloneController : MonoBehaviour {

	public GameObject[] cards;
	public int cardCount = 0;

	public void AddCard (int cardId, bool faceUp) {
		// cardCount is the next free slot, so it must stay below cards.Length.
		DiscardsCardController cloneCard = cards[cardCount].GetComponent<DiscardsCardController>();
		cloneCard.cardId = cardId;
		if (faceUp) {
			cloneCard.ShowFace();
		} else {
			cloneCard.ShowBack();
		}
		cardCount += 1;
	}

	public IEnumerator DeleteTopCard () {
		cards[cardCount - 1].GetComponent<DiscardsCardController>().HideCard();
		cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId = 0;
		cardCount -= 1;
		yield return null;
	}

	// Use this for initialization
	void Awake () {
		for (int i = 0; i < cards.Length; i++) {
			cards[i].GetComponent<DiscardsCardController>().HideCard();
		}
	}
}
