/*
 * Keeps a discard pile as a row of 15 slots packed from index 0, with the top card at cardCount -
 * 1. Cards enter by appending. They leave one at a time by swapping with the top slot, or all at
 * once to the dugout or the free-agent buy deck, and can be copied into the clone area. Readers
 * either walk the first cardCount slots or scan every slot for active ones, so emptied slots must
 * stay hidden. Update enables the collider only in the play states that use the pile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DiscardsController : MonoBehaviour {

	public static int maxDiscardsSize = 15;

	/// <summary>
	/// Slot objects with DiscardsCardController; slots at and above cardCount are kept hidden.
	/// </summary>
	public GameObject[] cards;
	public int cardCount = 0;
	public GameObject dugout;
	public GameObject gameController;
	public GameObject cardDictionary;
	public GameObject zoom;
	public GameObject clone;
	public GameObject freeAgentDeck;

	/// <summary>
	/// Returns the ids of active slots in slot order, bottom card first, by scanning every slot
	/// instead of relying on cardCount.
	/// </summary>
	public int[] GetCards () {
		ArrayList cardIds = new ArrayList();
		for (int i = 0; i < maxDiscardsSize; i++) {
			if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled) {
				cardIds.Add(cards[i].GetComponent<DiscardsCardController>().cardId);
			}
		}
		return (int[]) cardIds.ToArray(typeof(int));
	}

	/// <summary>
	/// Counts Cyborg cards among the first cardCount slots, leaving out the top card when
	/// checkTopCard is false. With cardCount 3 and false, only slots 0 and 1 are checked; an empty
	/// pile gives -1 cards to check and returns 0.
	/// </summary>
	public int GetCyborgCount (bool checkTopCard) {
		int cyborgCount = 0;
		int numCardsToCheck = cardCount;
		if (!checkTopCard) {
			numCardsToCheck = cardCount - 1;
		}
		if (numCardsToCheck > 0) {
			for (int i = 0; i < numCardsToCheck; i++) {
				if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cards[i].GetComponent<DiscardsCardController>().cardId) == CardController.PlayerTypes.Cyborg) {
					cyborgCount++;
				}
			}
		}
		return cyborgCount;
	}

	/// <summary>
	/// Same count as GetCyborgCount, for Natural cards.
	/// </summary>
	public int GetNaturalCount (bool checkTopCard) {
		int naturalCount = 0;
		int numCardsToCheck = cardCount;
		if (!checkTopCard) {
			numCardsToCheck = cardCount - 1;
		}
		if (numCardsToCheck > 0) {
			for (int i = 0; i < numCardsToCheck; i++) {
				if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cards[i].GetComponent<DiscardsCardController>().cardId) == CardController.PlayerTypes.Natural) {
					naturalCount++;
				}
			}
		}
		return naturalCount;
	}

	public void CopyToZoom () {
		zoom.GetComponent<ZoomPanel>().DeleteAllCards();
		for (int i = 0; i < maxDiscardsSize; i++) {
			if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<DiscardsCardController>().cardId, cards[i].GetComponent<DiscardsCardController>().display == DiscardsCardController.DisplayType.Face);
			}
		}
	}

	/// <summary>
	/// Redraws every active slot face up or face down without changing the pile.
	/// </summary>
	public void Show (bool showFaceUp) {
		for (int i = 0; i < maxDiscardsSize; i++) {
			if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled) {
				if (showFaceUp) {
					cards[i].GetComponent<DiscardsCardController>().ShowFace();
				} else {
					cards[i].GetComponent<DiscardsCardController>().ShowBack();
				}
			}
		}
	}

	/// <summary>
	/// Replaces the pile: clears every slot, then appends the ids face up, so the last id ends on
	/// top.
	/// </summary>
	public void AddCards (int[] cardIds) {
		for (int i = maxDiscardsSize - 1; i >= 0; i--) {
			cards[i].GetComponent<DiscardsCardController>().HideCard();
			cards[i].GetComponent<DiscardsCardController>().cardId = 0;
		}
		cardCount = 0;
		for (int i = 0; i < cardIds.Length; i++) {
			AddCard(cardIds[i], true);
		}
	}

	public void AddCard (int cardId, bool showFaceUp = true) {
		DiscardsCardController discardCard;
		discardCard = cards[cardCount].GetComponent<DiscardsCardController>();
		discardCard.cardId = cardId;
		if (showFaceUp) {
			discardCard.ShowFace();
		} else {
			discardCard.ShowBack();
		}
		cardCount += 1;
	}

	/// <summary>
	/// Passes every card to the dugout, bottom first, and empties the pile; the hidden slots keep
	/// their old ids.
	/// </summary>
	public void SendAllCardsToDugout () {
		DugoutController dugoutController;
		dugoutController = dugout.GetComponent<DugoutController>();
		for (int i = 0; i < cardCount; i++) {
			dugoutController.AddCard(cards[i].GetComponent<DiscardsCardController>().cardId);
			cards[i].GetComponent<DiscardsCardController>().HideCard();
		}
		cardCount = 0;
	}

	/// <summary>
	/// Moves every card into the buy deck with no filter; the buy deck's answer is not checked, so
	/// the pile empties either way.
	/// </summary>
	public void SendAllCardsToFreeAgentDisplay () {
		FreeAgentBuyDeckController freeAgentBuyDeck = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
		for (int i = 0; i < cardCount; i++) {
			freeAgentBuyDeck.AddCard(cards[i].GetComponent<DiscardsCardController>().cardId);
			cards[i].GetComponent<DiscardsCardController>().HideCard();
		}
		cardCount = 0;
	}

	/// <summary>
	/// Flies a discard to the clone's first slot and adds its id to the clone face up; the discard
	/// returns to its own slot and stays in the pile. Debug.Break pauses the editor if the id is
	/// not found.
	/// </summary>
	public IEnumerator MoveCardToClone (int cardId) {
		int cardToPlayIdx = -1;
		for (int i = 0; i < cardCount && cardToPlayIdx == -1; i++) {
			if (cards[i].GetComponent<DiscardsCardController>().cardId == cardId) {
				cardToPlayIdx = i;
			}
		}
		if (cardToPlayIdx == -1) {
			Debug.Break();
		}
		DiscardsCardController cardToPlay = cards[cardToPlayIdx].GetComponent<DiscardsCardController>();
		List<Vector3> destPositions = new List<Vector3>();
		Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20, cardToPlay.gameObject.transform.position.z);
		destPositions.Add(position);
		position = clone.GetComponent<CloneController>().cards[0].transform.position;
		destPositions.Add(position);
		yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
		clone.GetComponent<CloneController>().AddCard(cardToPlay.cardId, true);
		cardToPlay.gameObject.SetActive(true);
		cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
	}

	/// <summary>
	/// Same copy into the clone, without the animation.
	/// </summary>
	public void CopyCardToClone (int cardId) {
		int cardIdx = -1;
		for (int i = 0; i < cardCount && cardIdx == -1; i++) {
			if (cards[i].GetComponent<DiscardsCardController>().cardId == cardId) {
				cardIdx = i;
			}
		}
		if (cardIdx == -1) {
			Debug.Break();
		}
		DiscardsCardController card = cards[cardIdx].GetComponent<DiscardsCardController>();
		clone.GetComponent<CloneController>().AddCard(card.cardId, true);
	}

	/// <summary>
	/// Removes one card per id like DeckController.RemoveCards. It also copies the top slot's
	/// texture and display onto the slot that receives the top card's id, so the moved card is
	/// drawn correctly. For example, ids [4,8,2] with 4 deleted show [2,8].
	/// </summary>
	public void DeleteCards (int[] cardIds) {
		for (int i = 0; i < cardIds.Length; i++) {
			bool found = false;
			int index = -1;
			for (int j = 0; j < cardCount && !found; j++) {
				if (cards[j].GetComponent<DiscardsCardController>().cardId == cardIds[i]) {
					found = true;
					index = j;
				}
			}
			if (found) {
				int tempCardId = cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId;
				cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId = cardIds[i];
				cards[index].GetComponent<DiscardsCardController>().cardId = tempCardId;
				cards[index].GetComponent<Renderer>().material.mainTexture = cards[cardCount - 1].GetComponent<Renderer>().material.mainTexture;
				cards[index].GetComponent<DiscardsCardController>().display = cards[cardCount - 1].GetComponent<DiscardsCardController>().display;
				cards[cardCount - 1].GetComponent<DiscardsCardController>().HideCard();
				cardCount -= 1;
			}
		}
	}

	/// <summary>
	/// Flies the top card toward the free-agent deck's first slot, then hides it, zeroes its id and
	/// lowers the count; no other pile receives the id here. The slot is put back at its start
	/// position and left inactive.
	/// </summary>
	public IEnumerator DeleteTopCard () {
		if (cardCount == 0) {
			Debug.Break();
		}
		DiscardsCardController cardToPlay = cards[cardCount - 1].GetComponent<DiscardsCardController>();
		List<Vector3> destPositions = new List<Vector3>();
		Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20, cardToPlay.gameObject.transform.position.z);
		destPositions.Add(position);
		position = freeAgentDeck.GetComponent<FreeAgentDeckController>().cards[0].transform.position;
		destPositions.Add(position);
		yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
		cards[cardCount - 1].GetComponent<DiscardsCardController>().HideCard();
		cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId = 0;
		cardCount -= 1;
		cardToPlay.gameObject.SetActive(true);
		cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
		cardToPlay.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns 0 for an empty pile.
	/// </summary>
	public int GetTopCardId () {
		int cardId = 0;
		if (cardCount > 0) {
			cardId = cards[cardCount - 1].GetComponent<DiscardsCardController>().cardId;
		}
		return cardId;
	}

	/// <summary>
	/// Hides and zeroes only the occupied slots; AddCards is the variant that clears every slot.
	/// </summary>
	public void DeleteAllCards () {
		for (int i = cardCount - 1; i >= 0; i--) {
			cards[i].GetComponent<DiscardsCardController>().HideCard();
			cards[i].GetComponent<DiscardsCardController>().cardId = 0;
		}
		cardCount = 0;
	}

	// Use this for initialization
	void Awake () {
		// Every slot starts hidden and the collider off, so the pile begins empty whatever state
		// the scene was saved in.
		for (int i = 0; i < cards.Length; i++) {
			cards[i].GetComponent<DiscardsCardController>().HideCard();
		}
		GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// Sums the dictionary value of every active card.
	/// </summary>
	public int GetBuyPoints () {
		int buyPoints = 0;
		for (int i = 0; i < maxDiscardsSize; i++) {
			if (cards[i].GetComponent<DiscardsCardController>().isActiveAndEnabled) {
				buyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cards[i].GetComponent<DiscardsCardController>().cardId);
			}
		}
		return buyPoints;
	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// The collider is reset to off each frame, so it stays on only in NormalPlay,
		// SelectPinchHitter, the two extra-inning states and TutorialCardMove.
		GetComponent<BoxCollider>().enabled = false;
		if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.NormalPlay) {
			GetComponent<BoxCollider>().enabled = true;
		} else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.SelectPinchHitter) {
			GetComponent<BoxCollider>().enabled = true;
		} else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningHome) {
			GetComponent<BoxCollider>().enabled = true;
		} else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor) {
			GetComponent<BoxCollider>().enabled = true;
		} else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialCardMove) {
			GetComponent<BoxCollider>().enabled = true;
		}
	}
}
