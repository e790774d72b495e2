/*
 * Lets the player drag a hand, on-deck or deck card with one finger and acts on where it is
 * dropped. OnFingerDown raycasts the card layer and claims the finger when this card is hit and
 * the game state allows that kind of card to move; LateUpdate then follows the finger each frame.
 * OnFingerUp snaps the card back, raycasts again, and picks an action from the object hit
 * (discards, dugout, deck or on-deck area) and the game state. DiscardPinchHitter carries the
 * visitor-then-home discard of on-deck pinch hitters across a change of active team.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeckCardDrag : MonoBehaviour {

    public GameObject discards;
    public GameObject onDeck;
    public GameObject deck;
    public GameObject mainCamera;
    public GameObject gameController;
    public GameObject cardDictionary;
    public GameObject dugout;
    public GameObject player1OnDeckCard;
    public GameObject player2OnDeckCard;
    /// <summary>
    /// The finger that owns the current drag, or null when none is in progress; LateUpdate moves
    /// the card only while it is set.
    /// </summary>
    private Lean.LeanFinger draggingFinger;
    /// <summary>
    /// Local position taken before the lift at drag start, restored on release whatever the drop
    /// target.
    /// </summary>
    Vector3 origPosition;
    /// <summary>
    /// In TutorialCardMove, only a card with this flag set completes the discard step.
    /// </summary>
    public bool tutorialStepTarget;
    /// <summary>
    /// Selects which hand LayoutManager returns, both for the drag limit and for play calls.
    /// </summary>
    public GameControlScript.Players player;

    // This script will simply make the current GameObject draggable
    protected virtual void OnEnable()
    {
        // Hook into the events we need
        Lean.LeanTouch.OnFingerDown += OnFingerDown;
        // The events are static, so every enabled card subscribes; the matching removal in
        // OnDisable stops disabled or destroyed cards from receiving touches.
        Lean.LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        // Unhook the events
        Lean.LeanTouch.OnFingerDown -= OnFingerDown;
        Lean.LeanTouch.OnFingerUp -= OnFingerUp;
    }

    protected virtual void LateUpdate()
    {
        // Make sure we have a reference
        if (draggingFinger != null)
        {
            // When the hand uses SmallScreenHandController and the card's x is at or below the
            // hand collider's center.x plus size.x, only the horizontal finger delta is applied,
            // so the card slides along the hand row; past that bound, or with another hand type,
            // it follows the finger freely.
            if (gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<SmallScreenHandController>() != null && 
                transform.position.x <= gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<BoxCollider>().center.x + gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<BoxCollider>().size.x)
            {              
                Vector2 moveValue = new Vector2(draggingFinger.DeltaScreenPosition.x, 0);
                Lean.LeanTouch.MoveObject(transform, moveValue);
            }
            else
            {
                Lean.LeanTouch.MoveObject(transform, draggingFinger.DeltaScreenPosition);
            }
        }
    }

    public void OnFingerDown(Lean.LeanFinger finger)
    {
        GameControlScript gameControl = gameController.GetComponent<GameControlScript>();
        if (!finger.StartedOverGui)
        {
            // Only the first finger starts a drag, and only while the camera shows the active team
            // and no card is already being played.
            if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam() && (!gameControl.cardBeingPlayed) && finger.Index == 0)
            {
                Ray ray = finger.GetRay();
                RaycastHit hit = new RaycastHit();
                // Limiting the ray to CardLayer makes the hit the nearest card along the ray, so
                // only that one card, not one behind it, claims the finger.
                int layerMask = LayerMask.GetMask("CardLayer");
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
                {
                    if (hit.collider.gameObject.Equals(this.gameObject))
                    {
                        // Hand cards may move in normal and extra-inning play, in an on-deck state
                        // only when that side is not the AI, and in the two card-move tutorial
                        // states.
                        if ((gameControl.gameState == GameControlScript.GameStates.NormalPlay ||
                            gameControl.gameState == GameControlScript.GameStates.ExtraInningHome ||
                            gameControl.gameState == GameControlScript.GameStates.ExtraInningVisitor ||
                            (gameControl.gameState == GameControlScript.GameStates.VisitorOnDeck && !gameControl.AIIsVisitor())
                            || (gameControl.gameState == GameControlScript.GameStates.HomeOnDeck && !gameControl.AIIsHome()) ||
                            gameControl.gameState == GameControlScript.GameStates.TutorialCardMove ||
                            gameControl.gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter) &&
                            GetComponent<HandCardController>() != null)
                        {
                            // Claiming the finger here is what makes LateUpdate start moving the
                            // card.
                            draggingFinger = finger;
                            origPosition = gameObject.transform.localPosition;
                            // Slightly bump card up so that it is seen on top of other cards and covering on deck card
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 20, gameObject.transform.position.z);
                            // If needed and a pinch hitter, turn on dugout collider so we can send to dugout
                            if (gameControl.gameState == GameControlScript.GameStates.NormalPlay
                                || gameControl.gameState == GameControlScript.GameStates.ExtraInningHome
                                || gameControl.gameState == GameControlScript.GameStates.ExtraInningVisitor
                                || gameControl.gameState == GameControlScript.GameStates.TutorialCardMove)
                            {
                                HandCardController handCardController = GetComponent<HandCardController>();
                                // Pinch-hitting hand cards enable the dugout collider so the
                                // release ray can hit the dugout; OnFingerUp turns it off again
                                // once its ray hits something.
                                if (cardDictionary.GetComponent<CardDictionaryController>().IsPinchHitter(handCardController.cardId))
                                {
                                    dugout.gameObject.GetComponent<BoxCollider>().enabled = true;
                                }
                            }
                        }
                        else if ((gameControl.gameState == GameControlScript.GameStates.SelectPinchHitter ||
                            gameControl.gameState == GameControlScript.GameStates.VisitorSave ||
                            gameControl.gameState == GameControlScript.GameStates.HomeDiscardOnDeck ||
                            gameControl.gameState == GameControlScript.GameStates.VisitorDiscardOnDeck ||
                            gameControl.gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter ||
                            gameControl.gameState == GameControlScript.GameStates.TutorialVisitorSave) &&
                            (GetComponent<OnDeckCardController>() != null || GetComponent<DeckCardController>() != null))
                        {
                            // This branch serves on-deck and deck cards during pinch-hitter
                            // selection, visitor saves, on-deck discards and their tutorial
                            // states; the dugout collider is left as it is.
                            draggingFinger = finger;
                            origPosition = gameObject.transform.localPosition;
                            // Slightly bump card up so that it is seen on top of other cards
                            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 20, gameObject.transform.position.z);
                        }
                    }
                }
            }
        }
    }

    public void OnFingerUp(Lean.LeanFinger finger)
    {
        GameControlScript gameControl = gameController.GetComponent<GameControlScript>();
        // A release counts only for the finger that started this card's drag; other fingers and
        // touches that began over UI are ignored.
        if (!finger.StartedOverGui && finger == draggingFinger)
        {
            // Clearing the finger first stops LateUpdate from moving the card after the snap-back.
            draggingFinger = null;
            // Put card back to where it was dragged from
            gameObject.transform.localPosition = new Vector3(origPosition.x, origPosition.y, origPosition.z);
            // Check for drop location
            if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam())
            {
                Ray ray = finger.GetRay();
                RaycastHit hit = new RaycastHit();
                // Everything except the "Ignore Raycast" layer
                int layerMask = Physics.DefaultRaycastLayers;
                // The release ray can hit the discard pile, dugout, deck or on-deck objects,
                // unlike the card-only ray that started the drag; if it hits nothing, no drop
                // action runs.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
                {
                    // Make sure to return to disabled state
                    dugout.gameObject.GetComponent<BoxCollider>().enabled = false;
                    // Each branch pairs one target object with a set of states and the first match
                    // wins; a drop matching none leaves the card at its snapped-back position.
                    if (hit.collider.gameObject.Equals(discards) &&
                        (gameControl.gameState == GameControlScript.GameStates.NormalPlay
                        || gameControl.gameState == GameControlScript.GameStates.ExtraInningVisitor
                        || gameControl.gameState == GameControlScript.GameStates.ExtraInningHome))
                    {
                        // Then, add this card to the discard pile and
                        // play another card from the deck
                        HandCardController handCardController = GetComponent<HandCardController>();
                        HandController hand = gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>();
                        // Starting the coroutine on GameControlScript ties its lifetime to the
                        // game controller rather than to this card.
                        gameController.GetComponent<GameControlScript>().StartCoroutine(hand.PlayCard(handCardController.cardId));
                    }
                    else if (hit.collider.gameObject.Equals(discards) &&
                        gameControl.gameState == GameControlScript.GameStates.TutorialCardMove &&
                        tutorialStepTarget)
                    {
                        // Then, add this card to the discard pile but
                        // don't play another card from the deck (to let tutorial handle that)
                        HandCardController handCardController = GetComponent<HandCardController>();
                        HandController hand = gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>();
                        handCardController.playedDuringTutorial = true;
                        // Unlike the normal branch, no coroutine starts: the card is only marked
                        // as played and removed from the hand.
                        hand.RemoveCard(handCardController.cardId);
                    }
                    else if (hit.collider.gameObject.Equals(discards) &&
                        gameControl.gameState == GameControlScript.GameStates.SelectPinchHitter)
                    {
                        // Simply don't discard this card and revert to
                        // whatever state we were in, if the user changes their mind
                        gameControl.RevertGameState();
                        // After RevertGameState the card is replayed through whichever controller
                        // it has: on-deck cards by their id, deck cards from the top of the deck.
                        if (GetComponent<OnDeckCardController>() != null)
                        {
                            OnDeckCardController onDeckCardController = GetComponent<OnDeckCardController>();
                            OnDeckController onDeck = this.onDeck.GetComponent<OnDeckController>();
                            gameController.GetComponent<GameControlScript>().StartCoroutine((onDeck.PlayCard(onDeckCardController.cardId)));
                        }
                        else if (GetComponent<DeckCardController>() != null)
                        {
                            DeckController deck = this.deck.GetComponent<DeckController>();
                            deck.PlayTopCard();
                        }
                        else
                        {
                            // A card in this state with neither controller ends the application.
                            print("Cannot find valid card controller class");
                            Application.Quit();
                        }
                    }
                    else if (hit.collider.gameObject.Equals(dugout) &&
                        (gameControl.gameState == GameControlScript.GameStates.VisitorDiscardOnDeck ||
                        gameControl.gameState == GameControlScript.GameStates.HomeDiscardOnDeck))
                    {
                        // Only on-deck cards start the discard, and DiscardPinchHitter gets the
                        // dugout as destination.
                        if (GetComponent<OnDeckCardController>() != null)
                        {
                            gameControl.StartCoroutine(DiscardPinchHitter(dugout));
                        }
                    }
                    else if (hit.collider.gameObject.Equals(deck) &&
                        (gameControl.gameState == GameControlScript.GameStates.VisitorDiscardOnDeck ||
                        gameControl.gameState == GameControlScript.GameStates.HomeDiscardOnDeck))
                    {
                        if (GetComponent<OnDeckCardController>() != null)
                        {
                            // Same as the dugout drop, but the on-deck cards are returned to the
                            // deck.
                            gameControl.StartCoroutine(DiscardPinchHitter(deck));
                        }
                    }
                    else if (hit.collider.gameObject.Equals(dugout) &&
                        (gameControl.gameState == GameControlScript.GameStates.VisitorSave))
                    {
                        // A visitor-save drop on the dugout plays the card through the save path
                        // of whichever controller it has, and ends the application if it has
                        // neither.
                        if (GetComponent<OnDeckCardController>() != null)
                        {
                            OnDeckCardController onDeckCardController = GetComponent<OnDeckCardController>();
                            OnDeckController onDeck = this.onDeck.GetComponent<OnDeckController>();
                            gameControl.StartCoroutine(onDeck.PlayCardAsVisitorSave(onDeckCardController.cardId));
                        }
                        else if (GetComponent<DeckCardController>() != null)
                        {
                            DeckController deck = this.deck.GetComponent<DeckController>();
                            gameControl.StartCoroutine(deck.PlayTopCardAsVisitorSave());
                        }
                        else
                        {
                            print("Cannot find valid card controller class");
                            Application.Quit();
                        }
                    }
                    else if (hit.collider.gameObject.Equals(onDeck) &&
                        (gameControl.gameState == GameControlScript.GameStates.VisitorOnDeck ||
                        gameControl.gameState == GameControlScript.GameStates.HomeOnDeck))
                    {
                        HandCardController handCardController = GetComponent<HandCardController>();
                        HandController hand = gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>();
                        // In the on-deck states only a drop on the on-deck area counts, and the
                        // hand saves the card by id.
                        hand.SaveOnDeckCard(handCardController.cardId);
                    }
                    else if (hit.collider.gameObject.Equals(dugout) &&
                        (gameControl.gameState == GameControlScript.GameStates.NormalPlay
                        || gameControl.gameState == GameControlScript.GameStates.ExtraInningVisitor
                        || gameControl.gameState == GameControlScript.GameStates.ExtraInningHome))
                    {
                        HandCardController handCardController = GetComponent<HandCardController>();
                        OnDeckController onDeckController = onDeck.GetComponent<OnDeckController>();
                        // If we are only discarding one card, it is easier to allow the
                        // pinch hit discard logic to do parameter handling for us
                        if (onDeckController.cardCount == 1)
                        {
                            // With one on-deck card, the card is added to the dugout and hidden,
                            // the hand's cardCount is lowered directly instead of through
                            // RemoveCard, and the game moves into pinch-hitter selection.
                            DugoutController dugoutController = dugout.GetComponent<DugoutController>();
                            dugoutController.AddCard(handCardController.cardId);
                            handCardController.HideCard();
                            gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>().cardCount--;
                            gameController.GetComponent<GameControlScript>().SetupForPinchHitterSelection();
                        }
                        else
                        {
                            // Otherwise the card leaves the hand through RemoveCard, and the top
                            // deck card is moved and played.
                            DugoutController dugoutController = dugout.GetComponent<DugoutController>();
                            dugoutController.AddCard(handCardController.cardId);
                            gameController.GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>().RemoveCard(handCardController.cardId);
                            gameController.GetComponent<GameControlScript>().StartCoroutine(deck.GetComponent<DeckController>().MoveAndPlayTopCard());
                        }
                    }
                    else if (hit.collider.gameObject.Equals(dugout) &&
                        (gameControl.gameState == GameControlScript.GameStates.TutorialCardMovePinchHitter
                        || gameControl.gameState == GameControlScript.GameStates.TutorialVisitorSave))
                    {
                        // In the two pinch-hitter tutorial states a dugout drop only marks the
                        // card as played, checking hand, on-deck and deck controllers in that
                        // order; no other game action starts here.
                        if (GetComponent<HandCardController>() != null)
                        {
                            HandCardController handCardController = GetComponent<HandCardController>();
                            handCardController.playedDuringTutorial = true;
                        }
                        else if (GetComponent<OnDeckCardController>() != null)
                        {
                            OnDeckCardController onDeckCardController = GetComponent<OnDeckCardController>();
                            onDeckCardController.playedDuringTutorial = true;
                        }
                        else if (GetComponent<DeckCardController>() != null)
                        {
                            DeckCardController deckCardController = GetComponent<DeckCardController>();
                            deckCardController.playedDuringTutorial = true;
                        }
                    }

                }
            }
        }
    }

    // Same pretty much for both visitor/home discard on deck states
    public IEnumerator DiscardPinchHitter(GameObject destination)
    {
        // Only VisitorDiscardOnDeck and HomeDiscardOnDeck do anything; in any other state the
        // coroutine ends at once.
        if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck)
        {
            if (destination == dugout)
            {
                // Every card in this card's on-deck area goes to the chosen destination, not only
                // the dragged one.
                onDeck.GetComponent<OnDeckController>().SendAllCardsToDugout();
            }
            else
            {
                onDeck.GetComponent<OnDeckController>().SendAllCardsToDeck();
            }
            GameObject homeOnDeckCard;
            // The home team's on-deck area is picked by which player is home.
            if (gameController.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1)
            {
                homeOnDeckCard = player1OnDeckCard;
            }
            else
            {
                homeOnDeckCard = player2OnDeckCard;
            }
            // If home team does not have any pinch hitters, don't give them chance to discard
            if (homeOnDeckCard.GetComponent<OnDeckController>().cardCount > 0)
            {
                // Go to home discard state and transfer to home player
                gameController.GetComponent<GameControlScript>().activeTeam = gameController.GetComponent<GameControlScript>().homeTeam;
                // Active team and state change before the device transfer yields, so code running
                // during the transfer already sees the home side as active.
                gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.HomeDiscardOnDeck;

                // Waits for the two-player hand-off to finish before cards are shown and the
                // camera moves.
                yield return gameController.GetComponent<GameControlScript>().StartCoroutine(gameController.GetComponent<GameControlScript>().DoTwoPlayerDeviceTransfer());

                // Show cards in case AI was facing them down
                if (gameController.GetComponent<GameControlScript>().numPlayers == 2)
                {
                    gameController.GetComponent<GameControlScript>().ShowActiveTeamCards();
                }

                yield return gameController.GetComponent<GameControlScript>().StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(gameController.GetComponent<GameControlScript>().homeTeam));

                OnDeckCardController onDeckCardController = this.GetComponent<OnDeckCardController>();
                // The dragged card is hidden only after the camera has reached the home team.
                onDeckCardController.HideCard(true);

                // If the AI is the opposing team
                if (gameController.GetComponent<GameControlScript>().numPlayers == 1 &&
                    gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI
                    && gameController.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player2)
                {
                    // In a solo AI game with Player2 at home, the AI's discard turn starts on the
                    // AI component; otherwise the home player discards by dragging.
                    gameController.GetComponent<AI>().StartCoroutine(gameController.GetComponent<AI>().DiscardOnDeck());
                }
            }
            else
            {
                // With no home on-deck cards, the sequence ends at Idle without changing the
                // active team.
                gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Idle;
                OnDeckCardController onDeckCardController = this.GetComponent<OnDeckCardController>();
                onDeckCardController.HideCard(true);
            }
        }
        else if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck)
        {
            if (destination == dugout)
            {
                // The home side passes true to both send methods and then goes to Idle, so no
                // further turn follows.
                onDeck.GetComponent<OnDeckController>().SendAllCardsToDugout(true);
            }
            else
            {
                onDeck.GetComponent<OnDeckController>().SendAllCardsToDeck(true);
            }
            gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Idle;
        }
    }

    // Use this for initialization
    void Start () {
		
	}
}
