/*
 * Lets a player drag one free-agent card onto a target deck during the free-agent phase. In a buy
 * state a drag starts only on an affordable hand card and is dropped on the purchased-players
 * deck. In a send-to-minors state a drag starts only on a buy-deck card and is dropped on the
 * sent-to-minors deck. OnFingerDown records the finger and lifts the card, LateUpdate moves it
 * with that finger, and OnFingerUp puts it back in its slot and applies the drop if it landed on
 * the right deck. The scene state, point total, counts and save are shared through the
 * gameController object.
 */
using UnityEngine;
using Lean;

public class FreeAgentCardDrag : MonoBehaviour {
	/// <summary>
	/// Set only while this card is being dragged; LateUpdate and OnFingerUp both key off it.
	/// </summary>
	private LeanFinger draggingFinger;
	/// <summary>
	/// Local position saved when the drag starts, so the card can return to its slot on release.
	/// </summary>
	private Vector3 origPosition;

	public GameObject gameController;
	public LayerMask layerMask = Physics.DefaultRaycastLayers;
	public GameObject purchasedPlayerDeck;
	public GameObject cardDictionary;
	public GameObject freeAgentDeck;
	public GameObject freeAgentSentToMinorsDeck;

	protected virtual void OnEnable()
	{
		LeanTouch.OnFingerDown += OnFingerDown;
		LeanTouch.OnFingerUp += OnFingerUp;
	}

	protected virtual void OnDisable()
	{
		LeanTouch.OnFingerDown -= OnFingerDown;
		LeanTouch.OnFingerUp -= OnFingerUp;
	}

	protected virtual void LateUpdate()
	{
		if (draggingFinger != null) {
			// Moves the card by the finger's screen movement since the last frame, so it follows
			// the finger.
			LeanTouch.MoveObject (transform, draggingFinger.DeltaScreenPosition, null);
		}
	}

	public void OnFingerDown(LeanFinger finger) {	
		// No drag starts while Player2 is the active team in a SoloAI game.
		if (gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2 &&
		    gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI) {
			return;
		}

		if (finger.StartedOverGui == false) {
			Ray ray = finger.GetRay ();
			RaycastHit hit = new RaycastHit ();
			// The ray only sees hand cards and buy-deck cards here, so a deck or another object in
			// front cannot block the pick.
			LayerMask layerMask = LayerMask.GetMask ("FreeAgentHandCardsLayer", "FreeAgentBuyDeckCardsLayer");

			if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)) {
				// Only the first finger starts a drag, and only on the card this script sits on;
				// every card's script receives the same finger event.
				if (finger.Index == 0 && hit.collider.gameObject == gameObject) {
					if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
					    gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
						if (gameObject.GetComponent<FreeAgentHandCardController>() != null) {
							// The card can be picked up only if the points left cover its cost,
							// e.g. 4 points left and a cost of 5 means no drag.
							if (gameController.GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend >=
							    cardDictionary.GetComponent<CardDictionaryController> ().GetCost (gameObject.GetComponent<FreeAgentHandCardController> ().cardId)) {
								draggingFinger = finger;
								origPosition = gameObject.transform.localPosition;
								// Raises the card to world height 90 while keeping its x and z, so
								// it sits above the other cards during the drag.
								gameObject.transform.position = new Vector3 (gameObject.transform.position.x, 90, gameObject.transform.position.z);
								// The target deck's collider is switched on so the release raycast
								// in OnFingerUp can hit it.
								purchasedPlayerDeck.gameObject.GetComponent<BoxCollider> ().enabled = true;
							}
						}
					} else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
					           gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2) {
						// In the send-to-minors states only cards carrying a
						// FreeAgentBuyDeckCardController can be dragged, with no cost check.
						if (gameObject.GetComponent<FreeAgentBuyDeckCardController> () != null) {
							draggingFinger = finger;
							origPosition = gameObject.transform.localPosition;
							gameObject.transform.position = new Vector3 (gameObject.transform.position.x, 90, gameObject.transform.position.z);
							freeAgentSentToMinorsDeck.gameObject.GetComponent<BoxCollider> ().enabled = true;
						}
					}
				}
			}
		}
	}

	public void OnFingerUp(LeanFinger finger) {	
		// Only the card this finger picked up can be dropped; every other card's script hears the
		// lift too.
		if (finger.StartedOverGui == false && finger == draggingFinger) {
			if (finger == draggingFinger) {
				draggingFinger = null;
				// The card goes back to its slot before the drop is checked; a successful drop
				// then hides it, and any other release leaves it where it started.
				gameObject.transform.localPosition = new Vector3 (origPosition.x, origPosition.y, origPosition.z);
			}

			Ray ray = finger.GetRay ();
			RaycastHit hit = new RaycastHit ();
			// Uses the default layers, unlike the pick in OnFingerDown, so the enabled deck
			// collider can be hit.
			LayerMask layerMask = Physics.DefaultRaycastLayers;

			if (Physics.Raycast (ray, out hit, Mathf.Infinity, layerMask)) {
				if (hit.collider.gameObject == purchasedPlayerDeck) {
					if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
					    gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2) { 
						if (gameObject.GetComponent<FreeAgentHandCardController>() != null) {
							purchasedPlayerDeck.gameObject.GetComponent<BoxCollider> ().enabled = false;

							FreeAgentHandCardController card = gameObject.GetComponent<FreeAgentHandCardController>();
							PurchasedPlayersDeckController purchasedPlayersDeck = purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>();
							// The id is handed to the deck before HideCard, so the card's data
							// moves to the deck while this slot is emptied.
							purchasedPlayersDeck.AddCard (card.cardId);
							card.HideCard ();
							// The hand count has to drop before DealToFreeAgentHand runs, because
							// the hand's AddCard refuses new cards while cardCount is at
							// maxHandSize.
							gameController.GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().cardCount--;
							// The cost is read from the card id again and subtracted from the
							// shared point total, which also drives the dimming in
							// FreeAgentHandCardController.
							gameController.GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend -=
								cardDictionary.GetComponent<CardDictionaryController> ().GetCost (card.cardId); 

							// Refills the emptied hand slot from the free-agent deck.
							freeAgentDeck.GetComponent<FreeAgentDeckController> ().DealToFreeAgentHand ();
							// The game is saved after each completed drop.
							gameController.GetComponent<SaveRestoreGame>().SaveGame();
						}
					}
				} else if (hit.collider.gameObject == freeAgentSentToMinorsDeck) {
					if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
					    gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2) { 
						if (gameObject.GetComponent<FreeAgentBuyDeckCardController> () != null) {
							freeAgentSentToMinorsDeck.gameObject.GetComponent<BoxCollider> ().enabled = false;

							FreeAgentBuyDeckCardController card = gameObject.GetComponent<FreeAgentBuyDeckCardController>();
							SentToMinorsDeckController freeAgentSentToMinorsDeckController = freeAgentSentToMinorsDeck.GetComponent<SentToMinorsDeckController> ();
							// The card id moves to the sent-to-minors deck, which
							// FreeAgentSendToMinorsPromptController compares with the purchased
							// deck's count.
							freeAgentSentToMinorsDeckController.AddCard (card.cardId, true);
							card.HideCard (true);
							gameController.GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ().cardCount--;
							// The small-screen layout is adjusted only when the buy deck carries
							// that extra component.
							if (gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<SmallScreenFreeAgentBuyDeckController>() != null) {
								gameController.GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<SmallScreenFreeAgentBuyDeckController>().AdjustAFterCardPlay();
							}
							gameController.GetComponent<SaveRestoreGame>().SaveGame();
						}
					}
				}
			}
		}
	}
}
