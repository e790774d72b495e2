/*
 * Manages one player's hand of up to maxHandSize card slots. A slot counts as holding a card only
 * while its HandCardController is active and enabled, and cardCount is kept in step by hand rather
 * than recounted. Cards enter through AddCard, which fills the first free slot in a fill order.
 * They leave through RemoveCard, SaveOnDeckCard, SendAllCardsToDugout or DeleteAllCards. The AI
 * coroutines pick a card, scroll to it when this is a SmallScreenHandController, animate it to the
 * discards, dugout or on-deck area, and then pass control to GameControlScript.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.Collections;

public class HandController : MonoBehaviour {
    public GameObject gameController;
    /// <summary>
    /// Slot objects indexed from 0; most loops read exactly maxHandSize entries, so the array must
    /// hold at least that many.
    /// </summary>
    public GameObject[] cards;
    public GameObject onDeck;
    public GameObject discards;
    public GameObject deck;
    public GameObject player1OnDeckCard;
    public GameObject player2OnDeckCard;
    /// <summary>
    /// Raised by AddCard(int, bool) and lowered or zeroed by the removal methods;
    /// AddCard(DeckCardController, bool) compares it with maxHandSize to refuse a full hand.
    /// </summary>
    public int cardCount;
    public GameObject cameraController;
    public GameObject dugout;
    public GameObject audioSource;
    public GameObject zoom;
    public GameObject cardDictionary;

    /// <summary>
    /// Static, so every hand shares one limit; the fill orders in AddCard list six indices,
    /// matching its value of 6.
    /// </summary>
    public static int maxHandSize = 6;

    /// <summary>
    /// Counts enabled slots whose card the dictionary reports as a Natural player type; when
    /// cardCount is 0 it returns 0 without looking at any slot.
    /// </summary>
    public int GetNaturalCount () {
        int ctr = 0;

        if (cardCount > 0) {
            for (int idx = 0; idx < maxHandSize; idx++) {
                if (cards[idx].GetComponent<HandCardController>().isActiveAndEnabled) {
                    if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cards[idx].GetComponent<HandCardController>().cardId) == CardController.PlayerTypes.Natural) {
                        ctr++;
                    }
                }
            }
        }

        return ctr;
    }

    /// <summary>
    /// Reassigns the ids in use to the slots in use, from maxHandSize-1 down to 0, each picked at
    /// random from the remaining ids; slots not in use are left alone.
    /// </summary>
    public void HiddenShuffle () {
        // GetCards collects ids from enabled slots only, so the pool holds exactly one id for each
        // slot the loop below refills.
        int[] cardsIds = GetCards();
        ArrayList cardList = new ArrayList(cardsIds);

        // Walking down from the top slot, each enabled slot takes a random id out of the pool. For
        // example, with slots 0, 2 and 5 enabled, slot 5 draws from 3 ids, slot 2 from the
        // remaining 2, and slot 0 gets the last one.
        for (int i = maxHandSize - 1; i >= 0; i--) {
            if (!cards[i].GetComponent<HandCardController>().isActiveAndEnabled) {
                continue;
            }
            int randomNum = 0;
            // With one id left, index 0 is taken directly; the int overload of Random.Range
            // excludes its upper bound, so randomNum always indexes the list.
            if (cardList.Count > 1) {
                randomNum = UnityEngine.Random.Range(0, cardList.Count);
            }

            cards[i].GetComponent<HandCardController>().cardId = (int)cardList[randomNum];
            cardList.RemoveAt(randomNum);
        }

        // Only slots in use that are already face up are redrawn, so each shows its new id.
        for (int idx = 0; idx < maxHandSize; idx++) {
            if (cards[idx].GetComponent<HandCardController>().isActiveAndEnabled && cards[idx].GetComponent<HandCardController>().display == HandCardController.DisplayType.Face) {
                cards[idx].GetComponent<HandCardController>().ShowFace();
            }
        }
    }

    /// <summary>
    /// Only enabled slots are refreshed; disabled slots are not touched.
    /// </summary>
    public void UpdateImmActionIndicators () {
        for (int i = 0; i < maxHandSize; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled) {
                cards[i].GetComponent<HandCardController>().UpdateImmActionIndicator();
            }
        }
    }

    /// <summary>
    /// Ids come back in slot index order, one for each enabled slot.
    /// </summary>
    public int[] GetCards () {
        ArrayList cardsList = new ArrayList();

        for (int i = 0; i < maxHandSize; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled) {
                cardsList.Add(cards[i].GetComponent<HandCardController>().cardId);
            }
        }

        return (int[])cardsList.ToArray(typeof(int));
    }

    /// <summary>
    /// The panel is cleared first so repeated calls don't stack copies; each card is passed face up
    /// only if its slot currently shows its face, so face-down cards stay face down in the zoom
    /// view.
    /// </summary>
    public void CopyToZoom () {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();

        for (int i = 0; i < maxHandSize; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled) {
                zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<HandCardController>().cardId, (cards[i].GetComponent<HandCardController>().display == HandCardController.DisplayType.Face));
            }
        }
    }

    /// <summary>
    /// Returns the first slot whose cardId matches, or null if none does; disabled slots are
    /// checked too.
    /// </summary>
    public HandCardController GetCard (int cardId) {
        bool found = false;
        HandCardController foundCard = null;

        for (int i = 0; i < maxHandSize && !found; i++) {
            if (cards[i].GetComponent<HandCardController>().cardId == cardId) {
                foundCard = cards[i].GetComponent<HandCardController>();
                found = true;
            }
        }

        return foundCard;
    }

    /// <summary>
    /// Hides every slot, enabled or not, zeroes its id and resets cardCount.
    /// </summary>
    public void DeleteAllCards () {
        for (int i = maxHandSize - 1; i >= 0 ; i--) {
            cards[i].GetComponent<HandCardController>().HideCard();
            cards[i].GetComponent<HandCardController>().cardId = 0;
        }

        cardCount = 0;
    }

    /// <summary>
    /// Replaces the whole hand: after clearing, each id is added face up in array order, so
    /// placement follows AddCard's fill order.
    /// </summary>
    public void AddCards (int[] cardIds) {
        DeleteAllCards();

        for (int i = 0; i < cardIds.Length; i++) {
            AddCard(cardIds[i], true);
        }
    }

    public void ShowHand (bool showFaceUp) {
        for (int i = 0; i < maxHandSize; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled) {
                if (showFaceUp) {
                    cards[i].GetComponent<HandCardController>().ShowFace();
                } else {
                    cards[i].GetComponent<HandCardController>().ShowBack();
                }
            }
        }
    }

    public void AddCard (int cardId, bool showFaceUp) {
        //Make the arrays get filled from the middle out
        int[] fillOrder = new int[] { 0, 1, 2, 3, 4, 5};

        // Small-screen hands outside the Tutorial scene fill slots 5, 0, 4, 1, 3, 2, so three
        // cards land in slots 5, 0 and 4; every other hand fills slots 0 to 5 in order.
        if (this is SmallScreenHandController) {
            if (SceneManager.GetActiveScene().name != "Tutorial") {
                fillOrder = new int[] { 5, 0, 4, 1, 3, 2 };
            }
        }

        //Find the index of an empty card
        int firstEmpty = -1;
        // Takes the first slot in fill order whose controller is not active and enabled.
        for (int i = 0; i < maxHandSize && firstEmpty == -1; i++) {
            if (!cards[fillOrder[i]].GetComponent<HandCardController>().isActiveAndEnabled) {
                firstEmpty = fillOrder[i];
            }
        }

        HandCardController cardContr = cards[firstEmpty].GetComponent<HandCardController>();

        //Setup the card
        cardContr.cardId = cardId;
        // The count rises here rather than in the DeckCardController overload, so ids added
        // directly through this method are counted as well.
        cardCount++;

        if (showFaceUp) {
            cardContr.ShowFace();
        } else {
            cardContr.ShowBack();
        }

        print("Card " + cardContr.cardId + " added to hand at position " + firstEmpty);
    }

    /// <summary>
    /// Only this overload checks capacity: it returns false and adds nothing when cardCount has
    /// reached maxHandSize.
    /// </summary>
    public bool AddCard (DeckCardController card, bool showFaceUp) {
        if (cardCount >= HandController.maxHandSize) {
            print("Hand is full. Cannot add more cards");
            return false;
        }

        AddCard(card.cardId, showFaceUp);
        return true;
    }

    /// <summary>
    /// Hides only the first enabled slot holding the id, so with duplicate ids each call removes
    /// one copy. If no enabled slot matches, it logs and calls Application.Quit.
    /// </summary>
    public void RemoveCard (int cardId) {
        bool found = false;
        for (int i = 0; i < maxHandSize && !found; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled && cards[i].GetComponent<HandCardController>().cardId == cardId) {
                found = true;
                cards[i].GetComponent<HandCardController>().HideCard();
            }
        }

        if (!found) {
            print("Unable to find played card in hand");
            Application.Quit();
        }

        cardCount--;
    }

    /// <summary>
    /// The sound plays and the card leaves the hand before the game controller's PlayCard starts,
    /// and the caller resumes only after that coroutine finishes.
    /// </summary>
    public IEnumerator PlayCard (int cardId) {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
        RemoveCard(cardId);
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(cardId, gameController.GetComponent<GameControlScript>().activeTeam, false, false));
    }

    public void SaveOnDeckCard (int cardId) {
        bool showFaceUp = true;

        // In solo standard play, while the visiting team is active, both the saved on-deck card
        // and the replacement dealt below are shown face down.
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard && 
            gameController.GetComponent<GameControlScript>().activeTeam == gameController.GetComponent<GameControlScript>().visitingTeam) {
            showFaceUp = false;
        }

        audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
                                              
        OnDeckController ondeckContr = onDeck.GetComponent<OnDeckController>();
        ondeckContr.AddCard(cardId, showFaceUp);

        bool found = false;

        // Hides the first enabled slot holding the saved id and then lowers cardCount.
        for (int i = 0; i < maxHandSize && !found; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled && cards[i].GetComponent<HandCardController>().cardId == cardId) {
                found = true;
                cards[i].GetComponent<HandCardController>().HideCard();
            }
        }

        cardCount--;

        DeckController deckContr = deck.GetComponent<DeckController>();

        // Deals one replacement card. The callback chooses the next phase only after the deal
        // completes: a one-player solo standard game goes straight to the start of play, and any
        // other game first checks whether the home team still needs a pinch hitter card.
        StartCoroutine(deckContr.DealToHand(1, showFaceUp, true, () => {
            if (gameController.GetComponent<GameControlScript>().numPlayers == 1 && gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard) {
                StartCoroutine(gameController.GetComponent<GameControlScript>().SetupForStartOfPlay());
            } else {
                OnDeckController homeOnDeckContr;

                // The home team's on-deck holder is one of the two per-player holders, chosen by
                // which player is home.
                if (gameController.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1) {
                    homeOnDeckContr = player1OnDeckCard.GetComponent<OnDeckController>();
                } else {
                    homeOnDeckContr = player2OnDeckCard.GetComponent<OnDeckController>();
                }

                //If the visiting is not deciding on a card for home's card, first check if they need to save a card for the home team's pinch hitter
                if ((cameraController.GetComponent<CameraController>().playerShown == gameController.GetComponent<GameControlScript>().visitingTeam) && 
                    homeOnDeckContr.cardCount == 0) {
                    StartCoroutine(gameController.GetComponent<GameControlScript>().SetupForHomePinchHitterPlacement());
                } else {
                    StartCoroutine(gameController.GetComponent<GameControlScript>().SetupForStartOfPlay());
                }
            }
        }));
    }

    /// <summary>
    /// Sends each enabled card's id to the dugout in slot order, hides the slot and then sets
    /// cardCount to 0.
    /// </summary>
    public void SendAllCardsToDugout () {
        DugoutController dugoutScript = dugout.GetComponent<DugoutController>();

        for (int i = 0; i < maxHandSize; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled) {
                dugoutScript.AddCard(cards[i].GetComponent<HandCardController>().cardId);
                cards[i].GetComponent<HandCardController>().HideCard();
            }
        }

        cardCount = 0;
    }

    /// <summary>
    /// Picks the lowest-index enabled slot with a positive id; if there is none, the coroutine ends
    /// without playing anything.
    /// </summary>
    public IEnumerator AIPlayFirstCard () {
        bool cardFound = false;
        HandCardController card = null;

        for (int i = 0; i < maxHandSize && !cardFound; i++) {
            if (cards[i].GetComponent<HandCardController>().isActiveAndEnabled && cards[i].GetComponent<HandCardController>().cardId > 0) {
                cardFound = true;
                card = cards[i].GetComponent<HandCardController>();
            }
        }

        if (cardFound) {
            yield return StartCoroutine(AIPlayCard(card));
        }
    }

    public IEnumerator AIPlayCard (HandCardController card) {
        int cardId = -1;
        // This local shadows the field of the same name, so the field is reached through
        // this.gameController.
        GameControlScript gameController = this.gameController.GetComponent<GameControlScript>();

        // The card is turned face up except in the ExtraInningVisitor state.
        if (gameController.gameState != GameControlScript.GameStates.ExtraInningVisitor) {
            card.ShowFace();
        }

        if (card != null) {
            if (this is SmallScreenHandController) {
                cardId = card.cardId;
                yield return StartCoroutine(((SmallScreenHandController)this).ScrollToCard(card));
                // After scrolling, the card holding this id may sit in a different slot object, so
                // it is looked up again by id through GetCardIdx.
                card = cards[((SmallScreenHandController)this).GetCardIdx(cardId)].GetComponent<HandCardController>();
            }

            yield return new WaitForSeconds(1.0f);

            // The target is the x and z of discard slot 14 at a fixed height of 20, so the card
            // travels above the table.
            Vector3 destPosition = new Vector3(discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20.0f, discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(card.MoveTo(destPosition));

            audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

            // The id is read before RemoveCard hides the slot, and that saved id is what the game
            // controller then plays.
            cardId = card.cardId;
            RemoveCard(card.cardId);

            // The slot object goes back to the start position its ObjectAnimator recorded, since
            // the slot stays part of the hand layout for later cards.
            card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;

            yield return StartCoroutine(gameController.PlayCard(cardId, gameController.activeTeam, false, false));
        }
    }

    /// <summary>
    /// Like AIPlayCard, but the card goes to dugout slot 14 instead of the discards. Player2's hand
    /// count, fetched through LayoutManager, is lowered rather than this hand's own count.
    /// </summary>
    public IEnumerator AIPlayCardForPinchHitter (HandCardController card, bool fromOnDeck) {
        int cardId = -1;
        card.ShowFace();
        
        if (card != null) {
            if (this is SmallScreenHandController) {
                cardId = card.cardId;
                yield return StartCoroutine(((SmallScreenHandController)this).ScrollToCard(card));
                card = cards[((SmallScreenHandController)this).GetCardIdx(cardId)].GetComponent<HandCardController>();
            }

            yield return new WaitForSeconds(1.0f);

            Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x, 20.0f, dugout.GetComponent<DugoutController>().cards[14].transform.position.z);
            yield return StartCoroutine(card.MoveTo(destPosition));

             DugoutController dugoutContr = dugout.GetComponent<DugoutController>();
            dugoutContr.AddCard(card.cardId);
            card.HideCard();
            gameController.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().cardCount--;

            card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;

            // Prepares pinch-hitter selection and then reverts the game state before the
            // replacement play below.
            gameController.GetComponent<GameControlScript>().SetupForPinchHitterSelection();
            gameController.GetComponent<GameControlScript>().RevertGameState();

            // A card taken from the hand is replaced by playing the deck's top card, face down in
            // ExtraInningVisitor; otherwise Player2's on-deck card is played.
            if (!fromOnDeck) {
                bool showFaceUp = true;

                if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor) {
                    showFaceUp = false;
                }

                yield return StartCoroutine(deck.GetComponent<DeckController>().MoveAndPlayTopCard(false, showFaceUp, null));
            } else {
                yield return player2OnDeckCard.GetComponent<OnDeckController>().AIPlayCard();
            }
        }
    }

    /// <summary>
    /// Flies the card over on-deck slot 0 and puts the slot object back at its start position.
    /// SaveOnDeckCard then stores the card, hides the slot and deals a replacement.
    /// </summary>
    public IEnumerator AISaveOnDeckCard (HandCardController card) {
        int cardId = -1;

        print("Entering AISaveOnDeckCard()");
        
        if (card != null) {
            if (this is SmallScreenHandController) {
                cardId = card.cardId;
                yield return StartCoroutine(((SmallScreenHandController)this).ScrollToCard(card));
                card = cards[((SmallScreenHandController)this).GetCardIdx(cardId)].GetComponent<HandCardController>();
            }

            Vector3 destPosition = new Vector3(onDeck.GetComponent<OnDeckController>().cards[0].transform.position.x, 20.0f, onDeck.GetComponent<OnDeckController>().cards[0].transform.position.z);
            yield return StartCoroutine(card.MoveTo(destPosition));

            audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

            cardId = card.cardId;
            card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;

            SaveOnDeckCard(cardId);
        }

        print("Leaving AISaveOnDeckCard()");
    }

    private void Awake () {
        print("HandController.Start()");

        // On non-tablet devices, the hand whose deck belongs to Player1 deactivates its own
        // GameObject.
        if ((!MainMenu.isTablet()) && deck.GetComponent<DeckController>().player == GameControlScript.Players.Player1) {
            print("disabling HandController");
            gameObject.SetActive(false);
        }

        // Every slot is hidden and deactivated, so each hand starts empty and AddCard sees all
        // slots as free.
        for (int i = 0; i < cards.Length; i++) {
            HandCardController card = cards[i].GetComponent<HandCardController>();
            card.HideCard();

            cards[i].SetActive(false);
        }
    }

    private void Start () {
    }

    private void Update () {
    }
}
