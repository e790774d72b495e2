/*
 * Lays out a hand of cards on small screens as a carousel. Card ids are compacted into the first
 * slots, then the hand or single cards are moved by fixed offsets chosen by cardCount. Shift
 * rotates ids, face or back display, tutorial targets and action indicators together, and
 * ScrollToCard calls it over time to bring a chosen card to a middle slot. Awake records the
 * starting world positions of the hand and of each card. ReturnAllToOriginalPositions and several
 * layout cases rely on those recorded positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmallScreenHandController : HandController {
	/// <summary>
	/// World position of the hand, captured in Awake; case 3 of AdjustAFterCardPlay and
	/// ReturnAllToOriginalPositions restore it.
	/// </summary>
	Vector3 orginalPosition;
	/// <summary>
	/// World positions of the first maxHandSize cards, captured in Awake; index 4 also serves as
	/// the resting place for card 2 in several layouts.
	/// </summary>
	Vector3[] cardOriginalPosition;

	/// <summary>
	/// Returns the first active slot whose cardId matches, or -1 when none does; the loop stops at
	/// the first match.
	/// </summary>
	public int GetCardIdx (int cardId) {
		int idx = -1;
		bool foundTarget = false;
		for (int i = 0; i < maxHandSize && !foundTarget; i++) {
			if (cards [i].GetComponent<HandCardController> ().isActiveAndEnabled && cards [i].GetComponent<HandCardController> ().cardId == cardId) {
				foundTarget = true;
				idx = i;
			}
		}
		return idx;
	}

	/// <summary>
	/// Coroutine that waits a quarter second, then calls Shift one step per quarter second until
	/// the card reaches slot 2 (4 or more cards) or slot 1 (exactly 3). Example: with 5 cards and
	/// the card at index 4, it calls Shift(-1) twice. With fewer than 3 cards, or a card that isn't
	/// found, nothing moves.
	/// </summary>
	public IEnumerator ScrollToCard(HandCardController card) {
		int cardIdx = GetCardIdx (card.cardId);
		if (cardIdx != -1) {
			if (cardCount >= 4) {
				yield return new WaitForSeconds (0.25f);
				if (cardIdx < 2) {
					for(int counter=0; counter<(2-cardIdx) ; counter++) {
						Shift (1);
						yield return new WaitForSeconds (0.25f);
					}
				} else if (cardIdx > 2) {
					for(int counter=0; counter<(cardIdx-2) ; counter++) {
						Shift (-1);
						yield return new WaitForSeconds (0.25f);
					}
				}
			} else if (cardCount == 3) {
				yield return new WaitForSeconds (0.25f);
				if (cardIdx < 1) {
					Shift (1);
					yield return new WaitForSeconds (0.25f);
				} else if (cardIdx > 1) {
					Shift (-1);
					yield return new WaitForSeconds (0.25f);
				}
			}
		}
	}

	/// <summary>
	/// Runs only in the GamePlay scene; it compares every pair among the first cardCount slots and
	/// only prints when two ids are equal, changing nothing.
	/// </summary>
	public void SanityCheck () {
		if (SceneManager.GetActiveScene ().name == "GamePlay") {
			for (int i = 0; i < (cardCount - 1); i++) {
				for (int j = i + 1; j < cardCount; j++) {
					if (cards [i].GetComponent<HandCardController> ().cardId == cards [j].GetComponent<HandCardController> ().cardId) {
						print ("Card duplicated in SmallScreenHandController");
					}
				}
			}
		}
	}

	/// <summary>
	/// Compacts ids to the front, then picks a layout from cardCount, which this method reads but
	/// does not update.
	/// </summary>
	public void AdjustAFterCardPlay() {
		int[] cardIds = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardIds [i] = cards [i].GetComponent<HandCardController> ().cardId;
		}

		int realIndex = 0;
		for (int i = 0; i < maxHandSize; i++) {
			// Ids of 0 or below count as empty; the rest keep their order in the first slots.
			if (cardIds [i] > 0) {
				cards [realIndex].GetComponent<HandCardController> ().cardId = cardIds [i];
				// Faces show when numPlayers is 2 or the deck belongs to Player1; otherwise cards
				// show their backs.
				if (gameController.GetComponent<GameControlScript> ().numPlayers == 2 || deck.GetComponent<DeckController> ().player == GameControlScript.Players.Player1) {
					cards [realIndex].GetComponent<HandCardController> ().ShowFace ();
				} else {
					cards [realIndex].GetComponent<HandCardController> ().ShowBack ();
				}
				realIndex++;
			} 
		}
		for (int i = realIndex; i < maxHandSize; i++) {
			cards [i].GetComponent<HandCardController> ().HideCard ();
		}

		Vector3 newPosition = Vector3.zero;
		// Cases 5, 4, 2 and 1 add offsets to current positions, so the result depends on where
		// earlier calls left things; only case 3 first resets the hand to orginalPosition.
		switch (cardCount) {
		case 5:
			newPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.9f);
			transform.localPosition = newPosition;
			break;
		case 4:
			newPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 3.4f);
			transform.localPosition = newPosition;
			break;
		// Card 1 takes card 2's local spot and gets its DeckCardDrag enabled. Card 2 moves to card
		// 4's recorded world position with its drag disabled. Card 0 is set to local z -5.
		case 3:
			transform.position = orginalPosition;
			cards [1].GetComponent<DeckCardDrag> ().enabled = true;
			cards [2].GetComponent<DeckCardDrag> ().enabled = false;
			newPosition = new Vector3 (cards [2].transform.localPosition.x, cards [2].transform.localPosition.y, cards [2].transform.localPosition.z);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (cardOriginalPosition [4].x, cardOriginalPosition [4].y, cardOriginalPosition [4].z);
			cards [2].transform.position = newPosition;
			newPosition = new Vector3 (cards [0].transform.localPosition.x, cards [0].transform.localPosition.y, -5f);
			cards [0].transform.localPosition = newPosition;
			break;
		case 2:
			cards [0].GetComponent <DeckCardDrag>().enabled = true;

			newPosition = new Vector3 (cards [1].transform.localPosition.x - 0.9f, cards [1].transform.localPosition.y, cards [1].transform.localPosition.z - 2.6f);
			cards [1].transform.localPosition = newPosition;
			break;
		case 1:
			cards [0].GetComponent <DeckCardDrag>().enabled = true;
			newPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 11.8f);
			transform.localPosition = newPosition;
			break;
		// With no cards left, only card 2's drag stays enabled, the same drag state
		// ReturnAllToOriginalPositions sets.
		case 0:
			cards [0].GetComponent <DeckCardDrag> ().enabled = false;
			cards [1].GetComponent <DeckCardDrag> ().enabled = false;
			cards [2].GetComponent <DeckCardDrag> ().enabled = true;
			break;
		}
	}

	/// <summary>
	/// Uses the same compaction as AdjustAFterCardPlay, but case 3 does not reset the hand, case 4
	/// moves by 4.3 instead of 3.4, and cases 2, 1 and 0 repeat the whole case-3 rearrangement
	/// before their own offsets.
	/// </summary>
	public void AdjustAFterSetup() {
		int[] cardIds = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardIds [i] = cards [i].GetComponent<HandCardController> ().cardId;
		}

		int realIndex = 0;
		for (int i = 0; i < maxHandSize; i++) {
			if (cardIds [i] > 0) {
				cards [realIndex].GetComponent<HandCardController> ().cardId = cardIds [i];
				if (gameController.GetComponent<GameControlScript> ().numPlayers == 2 || deck.GetComponent<DeckController> ().player == GameControlScript.Players.Player1) {
					cards [realIndex].GetComponent<HandCardController> ().ShowFace ();
				} else {
					cards [realIndex].GetComponent<HandCardController> ().ShowBack ();
				}
				realIndex++;
			} 
		}
		for (int i = realIndex; i < maxHandSize; i++) {
			cards [i].GetComponent<HandCardController> ().HideCard ();
		}

		Vector3 newPosition = Vector3.zero;
		switch (cardCount) {
		case 5:
			newPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 0.9f);
			transform.localPosition = newPosition;
			break;
		case 4:
			newPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 4.3f);
			transform.localPosition = newPosition;
			break;
		case 3:
			cards [1].GetComponent<DeckCardDrag> ().enabled = true;
			cards [2].GetComponent<DeckCardDrag> ().enabled = false;
			newPosition = new Vector3 (cards [2].transform.localPosition.x, cards [2].transform.localPosition.y, cards [2].transform.localPosition.z);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (cardOriginalPosition [4].x, cardOriginalPosition [4].y, cardOriginalPosition [4].z);
			cards [2].transform.position = newPosition;
			newPosition = new Vector3 (cards [0].transform.localPosition.x, cards [0].transform.localPosition.y, -5f);
			cards [0].transform.localPosition = newPosition;
			break;
		case 2:
			cards [1].GetComponent<DeckCardDrag> ().enabled = true;
			cards [2].GetComponent<DeckCardDrag> ().enabled = false;
			cards [0].GetComponent<DeckCardDrag> ().enabled = true;
			newPosition = new Vector3 (cards [2].transform.localPosition.x, cards [2].transform.localPosition.y, cards [2].transform.localPosition.z);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (cardOriginalPosition [4].x, cardOriginalPosition [4].y, cardOriginalPosition [4].z);
			cards [2].transform.position = newPosition;
			newPosition = new Vector3 (cards [0].transform.localPosition.x, cards [0].transform.localPosition.y, -5f);
			cards [0].transform.localPosition = newPosition;
			// Reads card 1's local position as set just above, so card 1 ends at card 2's old
			// local x minus 0.9 and z minus 2.6.
			newPosition = new Vector3 (cards [1].transform.localPosition.x - 0.9f, cards [1].transform.localPosition.y, cards [1].transform.localPosition.z - 2.6f);
			cards [1].transform.localPosition = newPosition;
			break;
		case 1:
			cards [1].GetComponent<DeckCardDrag> ().enabled = true;
			cards [2].GetComponent<DeckCardDrag> ().enabled = false;
			cards [0].GetComponent<DeckCardDrag> ().enabled = true;
			newPosition = new Vector3 (cards [2].transform.localPosition.x, cards [2].transform.localPosition.y, cards [2].transform.localPosition.z);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (cardOriginalPosition [4].x, cardOriginalPosition [4].y, cardOriginalPosition [4].z);
			cards [2].transform.position = newPosition;
			newPosition = new Vector3 (cards [0].transform.localPosition.x, cards [0].transform.localPosition.y, -5f);
			cards [0].transform.localPosition = newPosition;
			newPosition = new Vector3 (cards [1].transform.localPosition.x - 0.9f, cards [1].transform.localPosition.y, cards [1].transform.localPosition.z - 2.6f);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 11.8f);
			transform.localPosition = newPosition;
			break;
		case 0:
			newPosition = new Vector3 (cards [2].transform.localPosition.x, cards [2].transform.localPosition.y, cards [2].transform.localPosition.z);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (cardOriginalPosition [4].x, cardOriginalPosition [4].y, cardOriginalPosition [4].z);
			cards [2].transform.position = newPosition;
			newPosition = new Vector3 (cards [0].transform.localPosition.x, cards [0].transform.localPosition.y, -5f);
			cards [0].transform.localPosition = newPosition;
			newPosition = new Vector3 (cards [1].transform.localPosition.x - 0.9f, cards [1].transform.localPosition.y, cards [1].transform.localPosition.z - 2.6f);
			cards [1].transform.localPosition = newPosition;
			newPosition = new Vector3 (transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - 11.8f);
			transform.localPosition = newPosition;
			cards [0].GetComponent <DeckCardDrag> ().enabled = false;
			cards [1].GetComponent <DeckCardDrag> ().enabled = false;
			cards [2].GetComponent <DeckCardDrag> ().enabled = true;
			break;
		}
	}


	/// <summary>
	/// Rotates the first cardCount slots as a circular list, carrying each card's id, display,
	/// tutorial target and indicator state together, then redraws every slot. A positive offset
	/// moves cards to higher slots; with cardCount 4 and offset 1, slot 0 takes slot 3's data and
	/// slot 1 takes slot 0's. Offsets of magnitude up to cardCount keep the indices in range.
	/// </summary>
	public void Shift (int offset) {
		int[] cardIds = new int[maxHandSize];
		bool[] cardTargets = new bool[maxHandSize];
		HandCardController.DisplayType[] cardDisplays = new HandCardController.DisplayType[maxHandSize];
		bool[] hasActionIndicators = new bool[maxHandSize];
		// Everything is snapshotted first, because the loop below overwrites slots it still needs
		// to read from.
		for (int i = 0; i < maxHandSize; i++) {
			cardIds [i] = cards [i].GetComponent<HandCardController> ().cardId;
			cardDisplays [i] = cards [i].GetComponent<HandCardController> ().display;
			// A card without DeckCardDrag records false as its target.
			if (cards [i].GetComponent<DeckCardDrag> () != null) {
				cardTargets [i] = cards [i].GetComponent<DeckCardDrag> ().tutorialStepTarget;
			}

			// An indicator counts only when it exists and is active in the hierarchy.
			if (cards [i].GetComponent<HandCardController> ().immActionIndicator != null && cards [i].GetComponent<HandCardController> ().immActionIndicator.activeInHierarchy) {
				hasActionIndicators [i] = true;
			} else {
				hasActionIndicators [i] = false;
			}
		}

		for (int i = 0; i < cardCount; i++) {
			// A source index past the end wraps to the front: with cardCount 5, offset -2 and i =
			// 4, it reads index 6 - 5 = 1.
			if (i-offset > cardCount - 1) {
				cards [i].GetComponent<HandCardController> ().cardId = cardIds [i - offset - cardCount];
				cards [i].GetComponent<HandCardController> ().display = cardDisplays [i - offset - cardCount];
				if (cards [i].GetComponent<DeckCardDrag> () != null) {
					cards [i].GetComponent<DeckCardDrag> ().tutorialStepTarget = cardTargets [i - offset - cardCount];
				}
				if (cards [i].GetComponent<HandCardController> ().immActionIndicator != null) {
					if (hasActionIndicators [i - offset - cardCount]) {
						cards [i].GetComponent<HandCardController> ().immActionIndicator.gameObject.SetActive (true);
					} else {
						cards [i].GetComponent<HandCardController> ().immActionIndicator.gameObject.SetActive (false);
					}
				}
			} else if (i-offset < 0) {
				// A negative source index wraps to the back: with cardCount 5, offset 2 and i = 0,
				// it reads index 5 - 2 + 0 = 3.
				cards [i].GetComponent<HandCardController> ().cardId = cardIds [cardCount - offset + i];
				cards [i].GetComponent<HandCardController> ().display = cardDisplays [cardCount - offset + i];
				if (cards [i].GetComponent<DeckCardDrag> () != null) {
					cards [i].GetComponent<DeckCardDrag> ().tutorialStepTarget = cardTargets [cardCount - offset + i];
				}
				if (cards [i].GetComponent<HandCardController> ().immActionIndicator != null) {
					if (hasActionIndicators [cardCount - offset + i]) {
						cards [i].GetComponent<HandCardController> ().immActionIndicator.gameObject.SetActive (true);
					} else {
						cards [i].GetComponent<HandCardController> ().immActionIndicator.gameObject.SetActive (false);
					}
				}
			} else {
				cards [i].GetComponent<HandCardController> ().cardId = cardIds [i - offset];
				cards [i].GetComponent<HandCardController> ().display = cardDisplays [i - offset];
				if (cards [i].GetComponent<DeckCardDrag> () != null) {
					cards [i].GetComponent<DeckCardDrag> ().tutorialStepTarget = cardTargets [i - offset];
				}
				if (cards [i].GetComponent<HandCardController> ().immActionIndicator != null) {
					if (hasActionIndicators [i - offset]) {
						cards [i].GetComponent<HandCardController> ().immActionIndicator.gameObject.SetActive (true);
					} else {
						cards [i].GetComponent<HandCardController> ().immActionIndicator.gameObject.SetActive (false);
					}
				}
			}
			// Redraws from the carried display, so each card keeps the face or back it showed
			// before the rotation.
			if (cards [i].GetComponent<HandCardController> ().display == HandCardController.DisplayType.Face) {
				cards [i].GetComponent<HandCardController> ().ShowFace ();
			} else {
				cards [i].GetComponent<HandCardController> ().ShowBack ();
			}
		}
	}

	/// <summary>
	/// Restores the positions recorded in Awake and the default drag state, in which only card 2's
	/// DeckCardDrag is enabled.
	/// </summary>
	public void ReturnAllToOriginalPositions() {
		transform.position = orginalPosition;
		for (int i=0; i<maxHandSize; i++) {
			cards [i].transform.position = cardOriginalPosition [i];
		}
		cards [0].GetComponent <DeckCardDrag> ().enabled = false;
		cards [1].GetComponent <DeckCardDrag> ().enabled = false;
		cards [2].GetComponent <DeckCardDrag> ().enabled = true;
	}

	/// <summary>
	/// On tablets the object is deactivated, but the rest of Awake still runs, so positions are
	/// recorded and cards are hidden in both cases.
	/// </summary>
	void Awake () {
		print ("SmallScreenHandController.Start()");
		if (MainMenu.isTablet ()) {
			print ("Disabling SmallScreenHandController.Start");
			gameObject.SetActive (false);
		}

		// Recorded before any card is hidden or moved; every method that restores positions
		// depends on these values.
		orginalPosition = transform.position;
		cardOriginalPosition = new Vector3[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			cardOriginalPosition [i] = cards [i].transform.position;
		}
		// Hides every card in the array, including any past maxHandSize, and deactivates its
		// object.
		for (int i = 0; i < cards.Length; i++) {
			HandCardController card = cards[i].GetComponent<HandCardController>();
			card.HideCard();
			cards [i].SetActive (false);
		}
	}

	void Update () {
	}
}
