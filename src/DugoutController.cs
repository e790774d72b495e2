using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds set-aside cards in slots 0..cardCount-1; slots at or past cardCount are hidden. Capacity
/// is bounded by the cards array.
/// </summary>
public class DugoutController : MonoBehaviour
{
	public GameObject[] cards;
	public int cardCount;
	public static int maxDugoutSize = 15;

	public GameObject deck;
	public GameObject gameController;
	public GameObject audioSource;
	public GameObject cardDictionary;
	public GameObject zoom;
	
	// Use this for initialization
	void Awake () 
	{
        for (int i = 0; i < cards.Length; i++)
        {
		    cards[i].GetComponent<DugoutCardController>().HideCard();
        }

		// The collider stays off until Update sees one of the states that lets cards be dropped
		// here.
		gameObject.GetComponent<BoxCollider>().enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Once enabled here, the collider is never turned off again by this class.
		if(gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorSave
	   || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck
	   || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck
	   || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter
	   || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialVisitorSave)
		{
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}

	public void CopyToZoom() {
		zoom.GetComponent<ZoomPanel>().DeleteAllCards();

		// Scans maxDugoutSize slots rather than cards.Length, so the cards array must hold at least
		// 15 entries.
		for(int i=0; i < maxDugoutSize; i++) {
			if (cards[i].GetComponent<DugoutCardController>().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<DugoutCardController>().cardId, 
				                                           cards[i].GetComponent<DugoutCardController>().display == DugoutCardController.DisplayType.Face);
			}
		}
	}

	/// <summary>
	/// Fills the next free slot. Adding past the array length throws, since cardCount is not
	/// checked.
	/// </summary>
	public void AddCard(int cardId) {
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

		DugoutCardController dugoutCard = cards[cardCount].GetComponent<DugoutCardController>();
		dugoutCard.cardId = cardId;
		dugoutCard.ShowFace();
		cardCount++;
	}

	public void ReturnAllCardsToDeck()
	{
		DeckController deckController = deck.GetComponent<DeckController>();
		for(int i=0;i<cardCount;i++)
		{
			deckController.AddCard(cards[i].GetComponent<DugoutCardController>().cardId, false);
			cards[i].GetComponent<DugoutCardController>().HideCard();
		}
		cardCount = 0;
		// Shuffle after all ids are added, so returned cards are mixed into the deck instead of
		// sitting together.
		deckController.Shuffle();
	}

	/// <summary>
	/// Removes the cards from dugout. Note, this method doesn't place removed cards 
	/// anywhere and will cause memory leaks if you don't move the removed cards somewhere else.
	/// </summary>
	/// <param name="cardIds">Card identifiers.</param>
	public void RemoveCards(int[] cardIds)
	{
		// Ids not in the dugout are skipped. With a duplicate id, only the first match is removed
		// per entry.
		for(int i=0;i<cardIds.Length;i++)
		{
			bool foundCardInDugout = false;
			int indexFound = -1;
			for(int j=0;j<cardCount && !foundCardInDugout;j++)
			{
				if(cards[j].GetComponent<DugoutCardController>().cardId == cardIds[i])
				{
					foundCardInDugout = true;
					indexFound = j;
				}
			}
			//The card we are removing is swapped to the end of the hand so it is
			//simply removed by hiding it and decrementing the card count.
			if(foundCardInDugout)
			{
				// Swap ids with the last occupied slot and hide that slot, so occupied slots stay
				// contiguous. Order is not kept; for example, removing slot 1 of [A,B,C] leaves
				// [A,C].
				int lastCardId = cards[cardCount-1].GetComponent<DugoutCardController>().cardId;
				cards[cardCount-1].GetComponent<DugoutCardController>().cardId = cardIds[i];
				cards[indexFound].GetComponent<DugoutCardController>().cardId = lastCardId;
				cards[indexFound].GetComponent<DugoutCardController>().ShowFace();
				cards[cardCount-1].GetComponent<DugoutCardController>().HideCard();

				//Decrement the number of cards in the hand.
				cardCount--;
			}
		}
	}

	public void SendAllCardsToFreeAgentDisplay()
	{
		FreeAgentBuyDeckController cardDisplayController = 
			gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>();
		// Ids are gathered first and removed afterwards, because RemoveCards reorders slots and
		// would disturb this loop over cardCount.
		List<int> idsToSend = new List<int>();
		for(int i=0;i<cardCount;i++)
		{
			int cardId = cards[i].GetComponent<DugoutCardController>().cardId;
			if(cardDictionary.GetComponent<CardDictionaryController>().GetAppearedInGame(cardId))
			{
				cardDisplayController.AddCard(cardId);
				idsToSend.Add(cardId);
			}
		}

		RemoveCards(idsToSend.ToArray());
	}
}
