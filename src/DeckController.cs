/*
 * Keeps one player's draw deck as a fixed row of card slots: slots 0 to cardCount - 1 hold cards,
 * and the top card sits at cardCount - 1. Cards are added on top. A card leaves by having its id
 * swapped into the top slot, after which that slot is hidden and the count lowered, so the deck
 * stays packed from slot 0. An empty deck is refilled from the dugout, and DealToHand can also
 * cycle the discards through the dugout. Played cards go to GameControlScript. Awake must pick the
 * team before BuildDeck fills the slots.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class DeckController : MonoBehaviour {

	/// <summary>
	/// Slot objects, each carrying a DeckCardController; their number bounds how many cards the
	/// deck can hold.
	/// </summary>
	public GameObject[] cards;
	/// <summary>
	/// Number of occupied slots; cards[cardCount - 1] is the top card, and the next AddCard writes
	/// to cards[cardCount].
	/// </summary>
	public int cardCount = 0;
	public CardController.Teams team;
	public GameObject discards;
	public GameObject gameController;
	public GameObject dugout;
	public GameObject freeAgentDeck;
	public GameControlScript.Players player;
	public GameObject audioSource;
	public GameObject cardDictionary;
	public GameObject cameraController;
	public GameObject zoom;

	/// <summary>
	/// Slot count used when clearing the deck; each fixed team range in BuildDeck also holds this
	/// many ids.
	/// </summary>
	public static int deckSize = 15;

    /// <summary>
    /// Rebuilds the zoom panel from every active slot, scanning all deckSize slots rather than
    /// cardCount, and passes whether each slot currently shows its face.
    /// </summary>
    public void CopyToZoom () {
		zoom.GetComponent<ZoomPanel>().DeleteAllCards();
		for (int i = 0; i < deckSize; i++) {
			if (cards[i].GetComponent<DeckCardController>().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<DeckCardController>().cardId, cards[i].GetComponent<DeckCardController>().display == DeckCardController.DisplayType.Face);
			}
		}
	}


	/// <summary>
	/// Replaces the whole deck: clears every slot, not only the occupied ones, then appends the ids
	/// face down in the given order, so the last id ends on top.
	/// </summary>
	public void AddCards (int[] cardIds) {
		for (int i = deckSize - 1; i >= 0; i--) {
			cards[i].GetComponent<DeckCardController>().HideCard();
			cards[i].GetComponent<DeckCardController>().cardId = 0;
		}
		cardCount = 0;
		for (int i = 0; i < cardIds.Length; i++) {
			AddCard(cardIds[i], false);
		}
	}

	/// <summary>
	/// Appends on top, so cardCount must stay below cards.Length for the write to land in a slot.
	/// </summary>
	public void AddCard (int cardId, bool showFaceUp) {
		DeckCardController deckCard;
		deckCard = cards[cardCount].GetComponent<DeckCardController>();
		deckCard.cardId = cardId;
		if (showFaceUp) {
			deckCard.ShowFace();
		} else {
			deckCard.ShowBack();
		}
		cardCount += 1;
	}

	/// <summary>
	/// Removes one matching card per id: duplicate ids remove one copy each, and missing ids are
	/// skipped. The match's id is swapped with the top slot's id and the top slot is hidden. For
	/// example, ids [7,3,9] with 7 removed leave [9,3] and a count of 2.
	/// </summary>
	public void RemoveCards (int[] cardIds) {
		for (int i = 0; i < cardIds.Length; i++) {
			bool found = false;
			int index = -1;
			for (int j = 0; j < cardCount && !found; j++) {
				if (cards[j].GetComponent<DeckCardController>().cardId == cardIds[i]) {
					found = true;
					index = j;
				}
			}
			if (found) {
				int tempCardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
				cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cardIds[i];
				cards[index].GetComponent<DeckCardController>().cardId = tempCardId;
				cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
				cardCount -= 1;
			}
		}
	}

	/// <summary>
	/// Hides and zeroes only the occupied slots; AddCards is the variant that clears every slot.
	/// </summary>
	public void DeleteAllCards () {
		for (int i = cardCount - 1; i >= 0; i--) {
			cards[i].GetComponent<DeckCardController>().HideCard();
			cards[i].GetComponent<DeckCardController>().cardId = 0;
		}
		cardCount = 0;
	}

	/// <summary>
	/// Only plays the shuffle sound and leaves the slot order alone, because every draw picks its
	/// card by random index instead.
	/// </summary>
	public void Shuffle () {
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.Shuffle);
	}

	/// <summary>
	/// Deals cards one at a time to this player's hand, optionally animating each, then runs
	/// doAfter. A card the hand refuses stays on top of the deck but the loop still counts it, so
	/// fewer than numCardsToDeal may arrive.
	/// </summary>
	public IEnumerator DealToHand (int numCardsToDeal, bool showFaceUp, bool animate, Action doAfter) {
		HandController hand = gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>();
		SmallScreenHandController smallHand = hand as SmallScreenHandController;
		// Resets a small-screen hand's card positions before any hand slot is used as an animation
		// target below.
		if (smallHand != null) {
			smallHand.ReturnAllToOriginalPositions();
		}
		for (int i = 0; i < numCardsToDeal; i++) {
			// An empty deck is first refilled from the dugout.
			if (cardCount == 0) {
				dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
				Shuffle();
			}
			// If the dugout was empty too, the player is flagged for superlong extra innings, and
			// the discards are cycled through the dugout back into the deck.
			if (cardCount == 0) {
				if (player == GameControlScript.Players.Player1) {
					gameController.GetComponent<GameControlScript>().player1SuperlongExtraInnings = true;
				} else {
					gameController.GetComponent<GameControlScript>().player2SuperlongExtraInnings = true;
				}
				discards.GetComponent<DiscardsController>().SendAllCardsToDugout();
				dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
				Shuffle();
			}
			int selectedCard = 0;
			// Chooses the card to deal and swaps its id into the top slot. A face-up top card is
			// dealt as it is; otherwise Random.Range(0, cardCount) may pick any slot, the top
			// included. With one card, no swap is needed.
			if (cardCount > 1) {
				if (cards[cardCount - 1].GetComponent<DeckCardController>().isFaceUp) {
					selectedCard = cardCount - 1;
				} else {
					selectedCard = UnityEngine.Random.Range(0, cardCount);
				}
				int tempCardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
				cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cards[selectedCard].GetComponent<DeckCardController>().cardId;
				cards[selectedCard].GetComponent<DeckCardController>().cardId = tempCardId;
			}
			if (showFaceUp) {
				cards[cardCount - 1].GetComponent<DeckCardController>().ShowFace();
			}
			int destCardIdx = -1;
			// Animation runs only when the hand has room: the card is lifted to height 20 above
			// the deck, then flown to the chosen hand slot.
			if (animate && hand.cardCount < HandController.maxHandSize) {
				List<Vector3> destPositions = new List<Vector3>();
				Vector3 position = new Vector3(cards[cardCount - 1].GetComponent<DeckCardController>().gameObject.transform.position.x, 20, cards[cardCount - 1].GetComponent<DeckCardController>().gameObject.transform.position.z);
				destPositions.Add(position);
				// Small-screen hands outside the Tutorial scene fill their slots from the ends
				// toward the middle: 5, 0, 4, 1, 3, 2.
				int[] dealOrder = {0, 1, 2, 3, 4, 5};
				if (gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>() as SmallScreenHandController != null) {
					if (SceneManager.GetActiveScene().name != "Tutorial") {
						dealOrder = new int[] {5, 0, 4, 1, 3, 2};
					}
				}
				destCardIdx = -1;
				// Takes the first inactive hand slot in deal order; a full hand skips the move, so
				// the hand refuses the card below.
				for (int j = 0; j < HandController.maxHandSize && destCardIdx == -1; j++) {
					if (!hand.cards[dealOrder[j]].GetComponent<HandCardController>().isActiveAndEnabled) {
						destCardIdx = dealOrder[j];
					}
				}
				position = hand.cards[destCardIdx].transform.position;
				destPositions.Add(position);
				ObjectAnimator animator = cards[cardCount - 1].GetComponent<DeckCardController>().GetComponent<ObjectAnimator>();
				// The card moves four times faster while dealing; the speed is divided back
				// afterwards so later moves of this card use the normal speed.
				animator.positionSpeed = animator.positionSpeed * 4;
				yield return StartCoroutine(animator.MoveTo(destPositions, null));
				animator.positionSpeed = animator.positionSpeed / 4;
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
				// Waits 10% longer than the drop clip so the sound finishes before the next card
				// moves.
				yield return new WaitForSeconds(audioSource.GetComponent<Audio>().GetClip(Audio.Sounds.CardDrop).length * 1.1f);
				// The flown deck card returns to its start position and ends inactive; the card's
				// data moves to the hand only through hand.AddCard below.
				cards[cardCount - 1].gameObject.SetActive(true);
				cards[cardCount - 1].transform.position = cards[cardCount - 1].GetComponent<ObjectAnimator>().startPosition;
				cards[cardCount - 1].gameObject.SetActive(false);
			}
			// Only a card the hand accepts leaves the deck; a refused card stays on top.
			if (hand.AddCard(cards[cardCount - 1].GetComponent<DeckCardController>(), showFaceUp)) {
				cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
				cardCount -= 1;
			}
		}
		// Refills an emptied deck at once so the next draw finds cards.
		if (cardCount == 0) {
			dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			Shuffle();
		}
		if (doAfter != null) {
			doAfter();
		}
	}

	/// <summary>
	/// Deals cards into the shared free-agent buy deck and recomputes this player's buy points from
	/// zero as the summed value of the accepted cards. Unlike DealToHand, an empty deck is refilled
	/// only from the dugout.
	/// </summary>
	public void DealToFreeAgentBuyDeck (int numCardsToDeal) {
		FreeAgentBuyDeckController freeAgentBuyDeck = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
		if (player == GameControlScript.Players.Player1) {
			gameController.GetComponent<GameControlScript>().player1BuyPoints = 0;
		} else {
			gameController.GetComponent<GameControlScript>().player2BuyPoints = 0;
		}
		for (int i = 0; i < numCardsToDeal; i++) {
			if (cardCount == 0) {
				dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
				Shuffle();
			}
			int selectedCard = 0;
			// Same top-card choice as DealToHand: a face-up top card stays, otherwise a random
			// slot's id is swapped to the top.
			if (cardCount > 1) {
				if (cards[cardCount - 1].GetComponent<DeckCardController>().isFaceUp) {
					selectedCard = cardCount - 1;
				} else {
					selectedCard = UnityEngine.Random.Range(0, cardCount);
				}
				int tempCardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
				cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cards[selectedCard].GetComponent<DeckCardController>().cardId;
				cards[selectedCard].GetComponent<DeckCardController>().cardId = tempCardId;
			}
			int cardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
			// A refused card stays on top and adds no points.
			if (freeAgentBuyDeck.AddCard(cardId)) {
				if (player == GameControlScript.Players.Player1) {
					gameController.GetComponent<GameControlScript>().player1BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cardId);
				} else {
					gameController.GetComponent<GameControlScript>().player2BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cardId);
				}
				cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
				cardCount -= 1;
			}
		}
		if (cardCount == 0) {
			dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			Shuffle();
		}
	}

	/// <summary>
	/// Plays a random deck card with animation. The card is shown, held for one second, flown to
	/// the discard pile's last slot and removed from the deck. It is then handed to
	/// GameControlScript.PlayCard, and the coroutine waits for PlayCard before running doAfter.
	/// </summary>
	public IEnumerator MoveAndPlayTopCard (bool skipCameraMove = false, bool showFaceUp = true, Action doAfter = null) {
		if (cardCount == 0) {
			dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			Shuffle();
		}
		int selectedCard = 0;
		// Unlike dealing, a face-up top card is not kept; any slot may be chosen.
		if (cardCount > 1) {
			selectedCard = UnityEngine.Random.Range(0, cardCount);
			int tempCardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
			cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cards[selectedCard].GetComponent<DeckCardController>().cardId;
			cards[selectedCard].GetComponent<DeckCardController>().cardId = tempCardId;
		}
		DeckCardController cardToPlay = cards[cardCount - 1].GetComponent<DeckCardController>();
		if (showFaceUp) {
			cardToPlay.ShowFace();
		}
		yield return new WaitForSeconds(1.0f);
		List<Vector3> destPositions = new List<Vector3>();
		Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20, cardToPlay.gameObject.transform.position.z);
		destPositions.Add(position);
		// Targets discard slot 14, the last of the pile's 15 slots.
		position = discards.GetComponent<DiscardsController>()
			.cards[14].transform.position;
		destPositions.Add(position);
		yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
		// The slot goes back to its start position before it is hidden, and cardToPlay still holds
		// the id that PlayCard receives.
		cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
		cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
		cardCount -= 1;
		// The last argument tells PlayCard whether this player's hand uses the small-screen
		// layout.
		yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(cardToPlay.cardId, gameController.GetComponent<GameControlScript>().activeTeam, skipCameraMove, (gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>() as SmallScreenHandController != null)));
		if (doAfter != null) {
			doAfter();
		}
	}

	// Use this for initialization
	void Awake () {
		// Takes the team for this player from the GameSettings object. Without settings it falls
		// back to Boston for Player1 and LosAngeles otherwise. The deck is built only when there
		// are no settings or the launch type is StartNew; any other launch type leaves cardCount
		// at 0 here.
		GameObject gameSettings;
		gameSettings = GameObject.Find("GameSettings");
		if (gameSettings != null) {
			if (player == GameControlScript.Players.Player1) {
				team = gameSettings.GetComponent<GameSettings>().player1team;
			} else {
				team = gameSettings.GetComponent<GameSettings>().player2team;
			}
		} else {
			if (player == GameControlScript.Players.Player1) {
				team = CardController.Teams.Boston;
			} else {
				team = CardController.Teams.LosAngeles;
			}
		}
		if (gameSettings == null || gameSettings.GetComponent<GameSettings>().launchType == GameSettings.LaunchTypes.StartNew) {
			BuildDeck();
		}
	}

	void Start () {

	}

	/// <summary>
	/// Same draw as MoveAndPlayTopCard but with no animation or delay. PlayCard is started but not
	/// awaited, so this method returns before the card's play finishes.
	/// </summary>
	public void PlayTopCard () {
		if (cardCount == 0) {
			dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			Shuffle();
		}
		int selectedCard = 0;
		if (cardCount > 1) {
			selectedCard = UnityEngine.Random.Range(0, cardCount);
			int tempCardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
			cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cards[selectedCard].GetComponent<DeckCardController>().cardId;
			cards[selectedCard].GetComponent<DeckCardController>().cardId = tempCardId;
		}
		int cardIdToPlay = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
		cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
		cardCount -= 1;
		StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(cardIdToPlay, gameController.GetComponent<GameControlScript>().activeTeam, false, (gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>() as SmallScreenHandController != null)));
	}

	/// <summary>
	/// Draws a random card like PlayTopCard, then waits for PlayCardAsVisitorSave to finish with
	/// it.
	/// </summary>
	public IEnumerator PlayTopCardAsVisitorSave () {
		if (cardCount == 0) {
			dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			Shuffle();
		}
		int selectedCard = 0;
		if (cardCount > 1) {
			selectedCard = UnityEngine.Random.Range(0, cardCount);
			int tempCardId = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
			cards[cardCount - 1].GetComponent<DeckCardController>().cardId = cards[selectedCard].GetComponent<DeckCardController>().cardId;
			cards[selectedCard].GetComponent<DeckCardController>().cardId = tempCardId;
		}
		int cardIdToPlay = cards[cardCount - 1].GetComponent<DeckCardController>().cardId;
		cards[cardCount - 1].GetComponent<DeckCardController>().HideCard();
		cardCount -= 1;
		yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCardAsVisitorSave(cardIdToPlay, gameController.GetComponent<GameControlScript>().activeTeam));
	}

	/// <summary>
	/// Fills the deck face down from the team's fixed range of 15 consecutive ids; for example,
	/// LosAngeles gets 16 to 30, with 30 on top. FreeAgents instead receive deckSize cards from the
	/// free-agent deck, and a team with no case gets an empty deck.
	/// </summary>
	public void BuildDeck () {
		cardCount = 0;
		switch (team) {
		case CardController.Teams.SanFrancisco:
			for (int i = 1; i <= deckSize; i++) {
				AddCard(i, false);
			}
			break;
		case CardController.Teams.LosAngeles:
			for (int i = 16; i <= 30; i++) {
				AddCard(i, false);
			}
			break;
		case CardController.Teams.Boston:
			for (int i = 31; i <= 45; i++) {
				AddCard(i, false);
			}
			break;
		case CardController.Teams.NewYork:
			for (int i = 46; i <= 60; i++) {
				AddCard(i, false);
			}
			break;
		case CardController.Teams.FreeAgents:
			freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToPlayerDeck(deckSize, this);
			break;
		}
	}

	/// <summary>
	/// Moves every card whose id has appeared in the game into the buy deck. The ids are collected
	/// first and removed afterwards because RemoveCards reorders slots, which would upset this
	/// index loop.
	/// </summary>
	public void SendAllCardsToFreeAgentDisplay () {
		FreeAgentBuyDeckController freeAgentBuyDeck = gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
		List<int> cardIds = new List<int>();
		for (int i = 0; i < cardCount; i++) {
			int cardId = cards[i].GetComponent<DeckCardController>().cardId;
			if (cardDictionary.GetComponent<CardDictionaryController>().GetAppearedInGame(cardId)) {
				freeAgentBuyDeck.AddCard(cardId);
				cardIds.Add(cardId);
			}
		}
		RemoveCards(cardIds.ToArray());
	}
	
	/// <summary>
	/// Animates slot 0 up to height 20, placed using x from dugout slot 14 and z from dugout slot
	/// 0, then plays a random card through PlayTopCardAsVisitorSave. The animated slot need not be
	/// the card that is played. Does nothing on an empty deck.
	/// </summary>
	public IEnumerator AIPlayVisitorSave () {
		if (cardCount > 0) {
			DeckCardController deckCard = cards[0].GetComponent<DeckCardController>();
			if (deckCard != null) {
				Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x, 20, dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
				yield return StartCoroutine(deckCard.MoveTo(destPosition));
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
				deckCard.transform.position = deckCard.GetComponent<ObjectAnimator>().startPosition;
				yield return StartCoroutine(PlayTopCardAsVisitorSave());
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// The collider is switched off every frame and back on only while either side is in its
		// discard-on-deck state, so it always matches the current game state.
		GetComponent<BoxCollider>().enabled = false;
		if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck) {
			GetComponent<BoxCollider>().enabled = true;
		} else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck) {
			GetComponent<BoxCollider>().enabled = true;
		}
	}
}
