/*
 * Small-screen free-agent buy deck. It compacts cards after a play and rotates them as a circular
 * list, working on the cardId of the base class's card objects.
 */
using UnityEngine;

public class SmallScreenFreeAgentBuyDeckController : FreeAgentBuyDeckController {

	public void AdjustAFterCardPlay() {
		int[] cardIds = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardIds [i] = cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId;
		}

		int realIndex = 0;
		for (int i = 0; i < maxHandSize; i++) {
			// Ids of 0 or below count as empty and the rest keep their order, so ids [5,0,7,0,0]
			// become [5,7] and the other slots are hidden.
			if (cardIds [i] > 0) {
				cards [realIndex].GetComponent<FreeAgentBuyDeckCardController> ().cardId = cardIds [i];
				cards [realIndex].GetComponent<FreeAgentBuyDeckCardController> ().ShowFace ();
				realIndex++;
			} 
		}
		for (int i = realIndex; i < maxHandSize; i++) {
			cards [i].GetComponent<FreeAgentBuyDeckCardController> ().HideCard (true);
		}
	}

	public void Shift (int offset) {
		int[] cardIds = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardIds [i] = cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId;
		}

		// Rotates the first cardCount ids by offset and wraps at both ends; offsets of magnitude
		// up to cardCount keep the indices in range. Example: cardCount 4 and offset 1 turn
		// [a,b,c,d] into [d,a,b,c].
		for (int i = 0; i < cardCount; i++) {
			if (i-offset > cardCount - 1) {
				cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId = cardIds [i - offset - cardCount];
			} else if (i-offset < 0) {
				cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId = cardIds [cardCount - offset + i];
			} else {
				cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId = cardIds [i - offset];
			}
			cards [i].GetComponent<FreeAgentBuyDeckCardController> ().ShowFace ();
		}
	}

	public void MaskCards() {
		
	}

	void Awake () {
		for (int i = 0; i < cards.Length; i++) {
	        FreeAgentBuyDeckCardController card = cards[i].GetComponent<FreeAgentBuyDeckCardController>();
            card.HideCard(false);
			cards [i].SetActive (false);
		}
	}

	void Start () {
	}

	void Update () {
	}
}
