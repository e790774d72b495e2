/*
 * Manages the free-agent hand as fixed card slots, where a slot holds a card when its object is
 * active and cardCount counts those slots. Cards arrive through AddCard from the free-agent deck
 * and leave through a drag-buy or AIBuyFreeAgent. Both leave paths decrement cardCount before
 * asking the deck for a refill. The hand can also be copied to the zoom panel, searched by id,
 * queried for its cheapest card and rotated by FreeAgentHandSwipe.
 */
using UnityEngine;
using System.Collections;

public class FreeAgentHandController : MonoBehaviour {
	public GameObject[] cards;
	public int cardCount;
	public GameObject cardDictionary;
	public GameObject zoom;
	public GameObject purchasedPlayersDeck;
	public GameObject audioSource;
	public GameObject gameController;
	public GameObject freeAgentDeck;
	/// <summary>
	/// Number of slots used by every loop here; cards must hold at least this many entries.
	/// </summary>
	public int maxHandSize = 6;

	public void CopyToZoom() {
		// The zoom panel is cleared first, so it ends up with exactly the active cards, in slot
		// order and face-up where the slot shows its face.
		zoom.GetComponent<ZoomPanel> ().DeleteAllCards ();
		for (int i = 0; i < maxHandSize; i++) {
			if (cards [i].GetComponent<FreeAgentHandCardController> ().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel> ().AddCard (cards [i].GetComponent<FreeAgentHandCardController> ().cardId, cards [i].GetComponent<FreeAgentHandCardController> ().display == FreeAgentHandCardController.DisplayType.Face);
			}
		}
	}

	public FreeAgentHandCardController GetCard(int cardId) {
		bool foundIt = false;
		FreeAgentHandCardController foundCard = null;
		// Returns the first of the maxHandSize slots with that id, or null when none has it.
		for (int i = 0; i < maxHandSize && foundIt == false; i++) {
			if (cards [i].GetComponent<FreeAgentHandCardController> ().cardId == cardId) {
				foundCard = cards[i].GetComponent<FreeAgentHandCardController>();
				foundIt = true;
			}
		}
		return foundCard;
	}

	public bool AddCard(FreeAgentDeckCardController card) {
		// Returns false with no change once cardCount reaches maxHandSize; callers use this to
		// keep the card in the deck.
		if (cardCount >= maxHandSize) {
			print ("Hand is full. Cannot add more cards");
			return false;
		}
		int foundCardIdx = -1;
		// Takes the first inactive slot, so new cards fill gaps left by bought cards.
		for (int i = 0; i < maxHandSize && foundCardIdx == -1; i++) {
			if (cards [i].GetComponent<FreeAgentHandCardController> ().isActiveAndEnabled == false) {
				foundCardIdx = i;
			}
		}
		FreeAgentHandCardController c = cards [foundCardIdx].GetComponent<FreeAgentHandCardController> ();
		c.cardId = card.cardId;
		cardCount++;
		c.ShowFace ();
		return true;
	}

	public int GetLowestCostFreeAgent() {
		// 999 is returned when no slot is active, so any real card cost replaces it.
		int lowCost = 999;
		for (int j = 0; j < maxHandSize; j++) {
			if (cards [j].GetComponent<FreeAgentHandCardController> ().isActiveAndEnabled) {
				if (cardDictionary.GetComponent<CardDictionaryController> ().GetCost(cards[j].GetComponent<FreeAgentHandCardController>().cardId) < lowCost) {
					lowCost = cardDictionary.GetComponent<CardDictionaryController> ().GetCost(cards[j].GetComponent<FreeAgentHandCardController>().cardId);
				}
			}
		}
		return lowCost;
	}

	// Use this for initialization
	void Awake () {
		// Every slot starts hidden and inactive, so the hand is empty until the deck deals to it.
		for (int i = 0; i < cards.Length; i++) {
			FreeAgentHandCardController c = cards [i].GetComponent<FreeAgentHandCardController> ();
			c.HideCard ();
			cards[i].SetActive(false);
		}
	}

	/*
	 * Shift to the right is postive offset, shift to the left is negative offset
	 */
	public void Shift(int offset) {
		// The ids are copied first, because the loop below overwrites slots that later slots still
		// read.
		int[] temp = new int[maxHandSize];
		for (int i = 0; i < maxHandSize; i++) {
			temp [i] = cards [i].GetComponent<FreeAgentHandCardController> ().cardId;
		}
		// Rotates the ids of the first cardCount slots by offset with wrap-around over
		// cardCount. With cardCount 6 and offset 1, slot 0 takes temp[5] and slot 1 takes
		// temp[0].
		for (int i = 0; i < cardCount; i++) {
			if (i - offset > cardCount - 1) {
				cards [i].GetComponent<FreeAgentHandCardController> ().cardId = temp [i - offset - cardCount];
			} else if (i - offset < 0) {
				cards [i].GetComponent<FreeAgentHandCardController> ().cardId = temp [cardCount - offset + i];
			} else {
				cards [i].GetComponent<FreeAgentHandCardController> ().cardId = temp [i - offset];
			}

			// Each rotated slot is redrawn face up with its new id.
			cards [i].GetComponent<FreeAgentHandCardController> ().ShowFace ();
		}
	}

	public IEnumerator AIBuyFreeAgent(FreeAgentHandCardController card) {
		if (card != null) {
			PurchasedPlayersDeckController purchasedPlayerDeckController = purchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController> ();
			// The card travels to height 20 above slot 14 of the purchased-players deck.
			Vector3 destPosition = new Vector3 (purchasedPlayerDeckController.cards [14].transform.position.x,
				20, purchasedPlayerDeckController.cards [14].transform.position.z);
			yield return StartCoroutine(card.MoveTo (destPosition));
			audioSource.GetComponent<Audio> ().Play (Audio.Sounds.CardDrop);
			// After the animation the card object returns to its animator's start position, so the
			// slot is back in place when it is reused.
			card.transform.position = card.GetComponent<ObjectAnimator> ().startPosition;
			purchasedPlayerDeckController.AddCard (card.cardId);
			card.HideCard ();
			// The count drops before the refill deal, as in the drag path, so a full hand can
			// accept the replacement.
			gameController.GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().cardCount--;
			gameController.GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend -=
				cardDictionary.GetComponent<CardDictionaryController> ().GetCost (card.cardId);
			freeAgentDeck.GetComponent<FreeAgentDeckController> ().DealToFreeAgentHand ();
			gameController.GetComponent<SaveRestoreGame>().SaveGame();
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
