/*
 * Keeps the free-agent draw pile as a fixed array of card slots, where the first cardCount entries
 * are live cards and the rest are hidden. Cards leave by being swapped to the last live slot,
 * hidden, and cut off by decrementing cardCount, so live cards always stay at the front. The pile
 * is filled in Awake unless a game is being resumed, and it then deals random cards to the
 * free-agent hand, a player's deck or the replace-gamble area. It also lets listed ids be removed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class FreeAgentDeckController : MonoBehaviour {
	public GameObject[] cards;
	public int cardCount;
	public GameObject gameController;

	/// <summary>
	/// Ids that are not among the live cards are skipped. The found slot and the last live slot
	/// swap ids, not objects: with live ids [5, 9, 7] and 9 removed, the ids become [5, 7, 9], slot
	/// 2 is hidden and cardCount becomes 2.
	/// </summary>
	public void RemoveCards(int[] cardIds) {
		for (int i = 0; i < cardIds.Length; i++) {
			bool foundIt = false;
			int foundCard = -1;
			for (int j = 0; j < cardCount && foundIt == false; j++) {
				if (cards [j].GetComponent<FreeAgentDeckCardController> ().cardId == cardIds [i]) {
					foundIt = true;
					foundCard = j;
				}
			}
			if (foundIt) {
				int temp = cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ().cardId;
				cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ().cardId = cardIds [i];
				cards [foundCard].GetComponent<FreeAgentDeckCardController> ().cardId = temp;
				cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ().HideCard ();
				cardCount--;
			}
		}
	}

	/*
	 * Adds a single card to the end of the list.
	 */
	public void AddCard(int cardId) {
		// Writes into slot cardCount, so cardCount has to be below cards.Length before each call.
		FreeAgentDeckCardController c = cards [cardCount].GetComponent<FreeAgentDeckCardController> ();
		c.cardId = cardId;
		c.ShowBack ();
		cardCount++;
	}

	private void Shuffle() {
	}

	/*
	 * Distribute the free cards to the free agent hand in the display.
	 */
	public void DealToFreeAgentHand() {
		FreeAgentHandController freeAgentHand = gameController.GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ();
		Debug.Log ("FreeAgentDeckController - DealToFreeAgentHand() - maxHandSize = " + freeAgentHand.maxHandSize);
		// Fills each hand slot that is not active with one random live card, stopping early when
		// the pile runs out.
		for (int i = 0; i < freeAgentHand.maxHandSize; i++) {
			if (cardCount == 0) {
				return;
			}
			if (!freeAgentHand.cards [i].GetComponent<FreeAgentHandCardController> ().isActiveAndEnabled) {
				int idx = 0;
				if (cardCount > 1) {
					// Random.Range with int bounds excludes the upper bound, so idx lies in
					// 0..cardCount-1; the chosen card is swapped to the last live slot so removal
					// is just a decrement.
					idx = Random.Range (0, cardCount);
					GameObject temp = cards [cardCount - 1];
					cards [cardCount - 1] = cards [idx];
					cards [idx] = temp;
				}
				// The card leaves the pile only if the hand accepts it; a full hand leaves the
				// pile unchanged.
				if (freeAgentHand.AddCard (cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ())) {
					cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ().HideCard ();
					cardCount--;
				}
			}
		}
	}

	/// <summary>
	/// Deals up to numCards random cards into deckController, leaving out a fixed list of eight
	/// card ids, and stops early when no eligible card is left.
	/// </summary>
	public void DealToPlayerDeck(int numCards, DeckController deckController) {
		ArrayList excludedCardIds = new ArrayList ();
		excludedCardIds.Add (163);
		excludedCardIds.Add (164);
		excludedCardIds.Add (168);
		excludedCardIds.Add (178);
		excludedCardIds.Add (175);
		excludedCardIds.Add (158);
		excludedCardIds.Add (155);
		excludedCardIds.Add (156);

		for (int i = 0; i < numCards; i++) {
			if (cardCount == 0) {
				return;
			}
			int idx = 0;
			// Dealing stops when every live card left is in the list; else idx is the first card
			// not in it, which is the one dealt when only one card is left.
			while (idx < cardCount && excludedCardIds.Contains(cards[idx].GetComponent<FreeAgentDeckCardController>().cardId)) {
				idx++;
			}
			if (idx == cardCount) {
				return;
			}
			if (cardCount > 1) {
				bool notDone = true;
				// Picks again until a card not in the list comes up; the check above makes sure one
				// is there.
				while (notDone) {
					idx = Random.Range (0, cardCount);
					if (excludedCardIds.Contains(cards[idx].GetComponent<FreeAgentDeckCardController>().cardId) == false) {
						notDone = false;
					}
				}
				GameObject temp = cards [cardCount - 1];
				cards [cardCount - 1] = cards [idx];
				cards [idx] = temp;
			}
			// Only the id moves to the target deck; the slot here is hidden and dropped from the
			// live range.
			deckController.AddCard (cards [cardCount-1].GetComponent<FreeAgentDeckCardController> ().cardId, false);
			cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ().HideCard ();
			cardCount--;
		}
	}

	/// <summary>
	/// Same random draw as DealToFreeAgentHand, but every drawn card goes to the replace-gamble
	/// area with no refusal and no exclusions.
	/// </summary>
	public void DealToReplaceGamble(int numCards, ReplaceGambleController replaceGambleController) {
		for (int i = 0; i < numCards; i++) {
			if (cardCount == 0) {
				return;
			}
			int idx = 0;
			if (cardCount > 1) {
				idx = Random.Range (0, cardCount);
				GameObject temp = cards [cardCount - 1];
				cards [cardCount - 1] = cards [idx];
				cards [idx] = temp;
			}
			replaceGambleController.AddCard (cards [cardCount-1].GetComponent<FreeAgentDeckCardController> ().cardId, true);
			cards [cardCount - 1].GetComponent<FreeAgentDeckCardController> ().HideCard ();
			cardCount--;
		}
	}

	// Use this for initialization
	void Awake () {
		Debug.Log ("FreeAgentDeckController() - Preparing free agent deck.");
		GameObject gameSettings = GameObject.Find ("GameSettings");

		// No cards are added when resuming. Otherwise ids 61..120 (60 cards) are always added,
		// then 151..180 (30) with the first expansion and 136..150 (15) with the second, but not
		// in the Tutorial scene or without a GameSettings object.
		if (gameSettings == null || gameSettings.GetComponent<GameSettings>().launchType != GameSettings.LaunchTypes.Resume) {
			for (int i = 61; i <= 120; i++) {
				AddCard (i);
			}
			if (gameSettings != null && SceneManager.GetActiveScene().name != "Tutorial") {
				if (gameSettings.GetComponent<GameSettings> ().expansion1Used) {
					for (int i = 151; i <= 180; i++) {
						AddCard (i);
					}
				}
				if (gameSettings.GetComponent<GameSettings> ().expansion2Used) {
					for (int i = 136; i <= 150; i++) {
						AddCard (i);
					}
				}
			}
		}
	}
	
	void Start () {
	}

	void Update () {
	
	}
}
