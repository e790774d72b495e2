/*
 * Runs the extra-innings part of the tutorial and the start of the free agent phase as a chain of
 * step methods on TutorialControl. Steps set the tutorial text and panel position and often move
 * the camera. Coroutine steps turn the Next button off while animations run and back on at the
 * end, so the player cannot advance mid-step. The board is set up directly rather than played out:
 * decks are rebuilt, fixed card ids are moved into discards or hands, and pawns and scores are
 * placed. Steps that wait for the player poll every frame for a played card and then start Advance
 * themselves. Later steps read the hands, ids and slot indexes that earlier steps set up, so the
 * steps must run in order.
 */
using System.Collections;
using UnityEngine;
public partial class TutorialControl : MonoBehaviour {

    /// <summary>
    /// Resets the board to a scripted late-game position. Player1 leads 3-2, Player2 has pawns on
    /// all three bases plus one at home plate marked as a Single, and neither side has won a game.
    /// The Next button stays off until the camera has reached Player2, and Player2's HUD is
    /// adjusted only after that move.
    /// </summary>
    public IEnumerator DoExtraInning1()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-479.0f, -32.4f);
        // Puts the game controller in the plain Tutorial state; the waiting steps below switch it
        // to other tutorial states and then back to this one.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        if (MainMenu.isTablet())
        {
            // Ipad
            SetTutorialPanelPosition(TutorialPanelPosition.Center);
        }
        else
        {
            // iphone
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        }
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Games are normally 6 innings long, but if the score is tied after both players have played all their cards and maybe used a Visitor Save, then the game goes to extra innings.";
        // Clears both discard piles, sends Player1's On Deck cards to the Dugout, and hides or
        // clears every pawn before the new position is built, so nothing from earlier steps stays
        // visible.
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1OnDeck.GetComponent<OnDeckController>().SendAllCardsToDugout(true);
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();
        // Rebuilds Player1's deck for its team and removes seven ids. Six of them go to the
        // discard pile; 16 is removed without being discarded.
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 30, 27, 21, 18, 26, 20, 16 });
        player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 30, 27, 21, 18, 26, 20 });
        // After the hand is emptied, five ids are added to the deck. DoExtraInning2_1 draws
        // whatever sits at index cardCount - 1, so what these calls leave at the end of the deck
        // decides which card the Visitor Save reveals.
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
        player1Deck.GetComponent<DeckController>().AddCards(new int[] { 16, 17, 19, 20, 21 });
        // Player2's deck gets the same treatment: six ids are removed, the same six go to its
        // discards in a different order, and its hand is emptied.
        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 9, 14 });
        player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 1, 2, 14, 8, 9, 3 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();
        // Scores and pawns match the tutorial text: 3-2, with Player2's runners on first, second
        // and third and a Single pawn waiting at home plate.
        player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(3);
        player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(2);
        player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 0;
        player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 0;
        player2FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;

        player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
    }

    /// <summary>
    /// Only tablets move the panel here; on phones it stays where DoExtraInning1 put it.
    /// </summary>
    void DoExtraInning2()
    {
        if (MainMenu.isTablet())
        {
            // Ipad
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The score is 3-2, but the Home team is threatening to score 2 runs on his last card.";
    }

    /// <summary>
    /// Visitor Save step. After the camera reaches Player1, the game enters TutorialVisitorSave
    /// with the No Thanks button disabled, so moving the top deck card is the only way forward. The
    /// step then waits, adds the card to the Dugout, zooms in on phones, and starts Advance itself
    /// instead of enabling Next.
    /// </summary>
    IEnumerator DoExtraInning2_1()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));

        if (MainMenu.isTablet())
        {
            // Ipad
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
        }
        else
        {
            //iPhone
            SetTutorialPanelPosition(TutorialPanelPosition.Center);
        }
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "We get the Visitor Save prompt. This time we don't have a player in the On Deck slot that we know will win the game. We will have to take a chance on a face down card. Move the top card of your Deck to the Dugout.";
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialVisitorSave;
        visitorSaveNoThanksBtn.GetComponent<UnityEngine.UI.Button>().interactable = false;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        DeckController deckController = player1Deck.GetComponent<DeckController>();
        // The top card is the one at index cardCount - 1. cardCount is not lowered in this step,
        // and DoExtraInning2_2 relies on that.
        DeckCardController card = deckController.cards[deckController.cardCount - 1].GetComponent<DeckCardController>();
        int cardId = card.cardId;
        // Polls once per frame until three conditions hold together: the camera shows the Field,
        // it shows Player1, and the card has set playedDuringTutorial. A card played while the
        // camera is elsewhere keeps the loop running until the view returns.
        while ((cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field) || (cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1) || !(card.playedDuringTutorial))
        {
            yield return null;
        }
        // Clearing the flag lets the next wait on this card object start from false.
        card.playedDuringTutorial = false;
        DugoutController dugoutController = player1Dugout.GetComponent<DugoutController>();
        dugoutController.AddCard(cardId);

        // Leaves the Visitor Save state once the card is in the Dugout.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;

        if (!MainMenu.isTablet())
        {
            // iphone only - zoom in to read more clearly
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
            // The zoom target keeps the camera's current height and takes x and z from the first
            // card in Player1's Dugout.
            var zoomTarget = new Vector3(player1Dugout.GetComponent<DugoutController>().cards[0].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
            // On phones the zoomed view is held for three seconds before moving on; tablets skip
            // both the zoom and the pause.
            yield return new WaitForSeconds(3.0f);
        }

        // Advance is started instead of enabling Next, so the tutorial moves on as soon as this
        // step ends.
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Unzoom is called on every device, including tablets where no zoom happened. The drawn card
    /// is then taken out of the deck, and its Immediate Action and hits are resolved for Player1.
    /// </summary>
    IEnumerator DoExtraInning2_2()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Interesting! The card we drew changes the single to a walk and the game is deadlocked at 3-3.";
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        yield return new WaitForSeconds(1.0f);

        // cardCount still counts the card drawn in DoExtraInning2_1, so index cardCount - 1 is
        // that same card. Hiding it and lowering the count removes it from the deck. For example,
        // a count of 5 points at index 4 and then drops to 4.
        DeckController deckController = player1Deck.GetComponent<DeckController>();
        DeckCardController card = deckController.cards[deckController.cardCount - 1].GetComponent<DeckCardController>();
        card.HideCard();
        deckController.cardCount--;
        // The Immediate Action finishes before ResolveHits starts. The state becomes
        // TutorialExtraInningStart only after both are done.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(card.cardId, GameControlScript.Players.Player1, false));

        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player1));

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialExtraInningStart;
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Deals the extra-inning hands. Both decks and discards are rebuilt exactly as in
    /// DoExtraInning1. Player1 then gets ids 22, 61 and 80 with ShowHand(true), and Player2 gets 4,
    /// 5 and 12 with ShowHand(false).
    /// </summary>
    IEnumerator DoExtraInning2_3()
    {
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        if (MainMenu.isTablet())
        {
            // Ipad
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        else
        {
            SetTutorialPanelPosition(TutorialPanelPosition.Center);
        }
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Baseball games can never end in a tie, so the game now goes to extra innings. Each team gets 3 new cards.";
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 30, 27, 21, 18, 26, 20, 16 });
        player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 30, 27, 21, 18, 26, 20 });
        // Later steps read fixed slots and ids from these hands. DoExtraInning5_3 takes Player1's
        // slot 1, 5_5 and 5_11 reveal Player2's slots 0 and 1, 5_6 places hits for 61 and 4, 5_9
        // looks up 80, and 5_12 and 5_13 use 80 and 5. Changing these arrays means changing those
        // steps too.
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 22, 61, 80 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().ShowHand(true);
        // Small-screen hands have their cards returned to their original positions and are laid
        // out again; other hand controllers skip this.
        if (GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>() is SmallScreenHandController)
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
        }
        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 9, 14 });
        player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 1, 2, 14, 8, 9, 3 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 4, 5, 12 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().ShowHand(false);
        if (GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>() is SmallScreenHandController)
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
        }
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Text-only steps from here through DoExtraInning5_0 leave the board, camera and Next button
    /// as the previous step left them.
    /// </summary>
    void DoExtraInning3()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Players play their cards one at a time as before. ";
    }

    void DoExtraInning4()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The cards are resolved simultaneously with one exception - the Home team's Immediate Action is resolved before the Visiting team's Immediate Action.";
    }

    void DoExtraInning5()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "If one team is ahead after each team plays and completely resolves a card, the game ends immediately.";
    }

    void DoExtraInning5_0()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "If teams use all of their cards and the score is still tied, each team receives three more cards. This pattern continues until a winner is decided.";
    }

    IEnumerator DoExtraInning5_1()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The Visiting team is in big trouble. The Home team is going into extra innings with the bases loaded...";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }
        // Next stays off until the camera has reached Player2.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    IEnumerator DoExtraInning5_2()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "...but the Visiting team has no one on base. Any hit by the Home team on their next card will score at least 2 runs.";
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Waits for the player to play the card in Player1's hand slot 1. That card is marked as the
    /// drag target and the game enters TutorialCardMove. Once the same three-part condition as in
    /// DoExtraInning2_1 holds, the card goes to Player1's discards and Advance starts.
    /// </summary>
    IEnumerator DoExtraInning5_3()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "It does not look good, but there might be a way to win with this hand if we have a little luck. Play the BUCKY CANO card. This will remove two of the Home team's baserunners and will get some baserunners for our team.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        HandCardController card = handController.cards[1].GetComponent<HandCardController>();
        int cardId = card.cardId;
        // tutorialStepTarget is set only for the duration of the wait and is cleared afterwards,
        // so later steps can mark a different card.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        while ((cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field) || (cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1) || !(card.playedDuringTutorial))
        {
            yield return null;
        }
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;
        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        discardsController.AddCard(cardId, true);
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Enables Next directly, because this step has no animation to wait for.
    /// </summary>
    void DoExtraInning5_4()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Excellent. Unlike normal play, when you play a card in extra innings nothing happens right away. Resolution only starts after both players have chosen their card. Let's see what the Home team selected.";
    }

    /// <summary>
    /// Reveals Player2's first hand card. Its face is shown for one second, then it slides to the
    /// position of the discard slot at index 14 at height 20. It is then added to Player2's
    /// discards and hidden.
    /// </summary>
    IEnumerator DoExtraInning5_5()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        HandController player2HandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
        GameObject player2Card = player2HandController.cards[0];
        HandCardController player2Card1Controller = player2Card.GetComponent<HandCardController>();
        player2Card1Controller.ShowFace();
        yield return new WaitForSeconds(1.0f);
        Vector3 destPosition = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20f, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
        yield return StartCoroutine(player2Card1Controller.MoveTo(destPosition));
        DiscardsController discardsController = player2Discards.GetComponent<DiscardsController>();
        discardsController.AddCard(player2Card1Controller.cardId, true);
        player2Card1Controller.HideCard();
        // The card object is enabled, moved back to its ObjectAnimator start position and disabled
        // again, so the slot ends up hidden at its start position.
        player2Card.SetActive(true);
        player2Card.transform.position = player2Card.GetComponent<ObjectAnimator>().startPosition;
        player2Card.SetActive(false);

        if (!MainMenu.isTablet())
        {
            // iphone only - zoom in to read more clearly
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
            // Same zoom rule as in DoExtraInning2_1: keep the camera height and take x and z from
            // discard slot 14 on Player2's side.
            var zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }

        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Great news! The Home team has only played a single with no Immediate Action and that is not enough to score a run. Next, the threatened hits for both teams are placed...";
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Unzoom runs first because the previous step may have zoomed on phones. Threatened hits are
    /// then placed for Player1's card 61 and Player2's card 4, in that order, and each finishes
    /// before the next starts.
    /// </summary>
    IEnumerator DoExtraInning5_6()
    {

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlaceThreatenedHits(61, GameControlScript.Players.Player1, true));
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlaceThreatenedHits(4, GameControlScript.Players.Player2, true));
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Then the Immediate Action for the Home team is performed, but there is none. After that, the Immediate Action for the Visiting team is performed...";
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Only Player1's Immediate Action, for card 61, is run here. No Immediate Action is run for
    /// Player2's card 4, which matches the text of the previous step.
    /// </summary>
    IEnumerator DoExtraInning5_7()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(61, GameControlScript.Players.Player1, false));
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The Home team loses two base runners and now the Single won't score any runs.";
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Player1's hits are resolved completely before Player2's begin.
    /// </summary>
    IEnumerator DoExtraInning5_8()
    {
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Lastly, the threatened hits for both teams are resolved.";
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player1));
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2));
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    void DoExtraInning5_8_1()
    {
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The Visiting team is in very good shape now! ";
    }

    /// <summary>
    /// Last choice for the player. Both players' small-screen hands are laid out again first. Card
    /// 80 is then marked as the drag target, the step waits as in DoExtraInning5_3, id 80 is
    /// discarded, and Advance starts.
    /// </summary>
    IEnumerator DoExtraInning5_9()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        if (GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>() is SmallScreenHandController)
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
        }
        if (GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>() is SmallScreenHandController)
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
        }
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Play your TY TERRY card to hopefully win the game.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        int cardId = 80;
        HandCardController card = handController.GetCard(cardId);
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        // On small screens the wait polls the card in hand slot 1 instead, and the
        // SmallScreenHandSwipe component is disabled.
        if (handController is SmallScreenHandController)
        {
            card = handController.cards[1].GetComponent<HandCardController>();
            handController.GetComponent<SmallScreenHandSwipe>().enabled = false;
        }
        while ((cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field) || (cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1) || !(card.playedDuringTutorial))
        {
            yield return null;
        }
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;
        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        // Discards the fixed id 80 rather than reading the id from the polled card.
        discardsController.AddCard(cardId, true);
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        StartCoroutine(Advance());
    }

    void DoExtraInning5_10()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Excellent. Let's see what card the Home team selected...";
    }

    /// <summary>
    /// Same reveal as DoExtraInning5_5, but for Player2's slot 1, done after adjusting Player1's
    /// HUD and moving the camera to Player2.
    /// </summary>
    IEnumerator DoExtraInning5_11()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        HandController player2HandController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
        GameObject player2Card = player2HandController.cards[1];
        HandCardController player2Card1Controller = player2Card.GetComponent<HandCardController>();
        player2Card1Controller.ShowFace();
        yield return new WaitForSeconds(1.0f);
        Vector3 destPosition = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20f, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
        yield return StartCoroutine(player2Card1Controller.MoveTo(destPosition));
        DiscardsController discardsController = player2Discards.GetComponent<DiscardsController>();
        discardsController.AddCard(player2Card1Controller.cardId, true);
        player2Card1Controller.HideCard();
        player2Card.SetActive(true);
        player2Card.transform.position = player2Card.GetComponent<ObjectAnimator>().startPosition;
        player2Card.SetActive(false);

        if (!MainMenu.isTablet())
        {
            // iphone only - zoom in to read more clearly
            SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
            var zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }

        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "It looks like the Visiting team will win. Let's resolve it. First the threatened hits are placed. ";
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    IEnumerator DoExtraInning5_12()
    {

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        // Places hits for card 80 for Player1 and card 5 for Player2, each finishing before the
        // next starts.
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlaceThreatenedHits(80, GameControlScript.Players.Player1, true));
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlaceThreatenedHits(5, GameControlScript.Players.Player2, true));
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Next the Immediate Action for the Home team is performed. He is able to cancel the Home Run!";
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Player2's Immediate Action for card 5 runs in this step, before Player1's runs in the next
    /// one.
    /// </summary>
    IEnumerator DoExtraInning5_13()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(5, GameControlScript.Players.Player2, false));
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Next we resolve the Immediate Action for the Visiting team...";
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    IEnumerator DoExtraInning5_14()
    {
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(80, GameControlScript.Players.Player1, false));
        // Idle is set after the final action, so the game no longer sits in a tutorial state.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Idle;
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "TY TERRY doesn't hit his Home Run but he manages to hit a very nice clutch single which scores the runner from 2nd base. Lastly, we would normally resolve the threatened hits but there are none left. ";
        // Player1's win count goes from 0, set in DoExtraInning1, to 1. DoFreeAgent1 also sets it
        // to 1 directly.
        player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon++;
        nextButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
    }

    /// <summary>
    /// Both hands send their remaining cards to the Dugout.
    /// </summary>
    void DoExtraInning6()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The Visiting team has won a thrilling 4-3 victory in extra innings. Any unused cards in the players' hands after the game ends are discarded to the Dugout.";
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().SendAllCardsToDugout();
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().SendAllCardsToDugout();
    }

    /// <summary>
    /// Sets up the free agent phase after the extra-innings game. Player1's deck and discards are
    /// rebuilt with 61 and 80 now among the discards, the hand is emptied, and the game is switched
    /// to a one-player SoloAI setup with two buy rounds and 12 buy points. SetupForFreeAgentBuy is
    /// then called for Player1. Finally, the first free agent hand card is swapped to id 99 and the
    /// camera shows the free agent board.
    /// </summary>
    public void DoFreeAgent1()
    {

        // Both highlighters are hidden before the setup starts.
        GetComponent<LayoutManager>().GetRevenueHighlighter().SetActive(false);
        GetComponent<LayoutManager>().GetCostHighlighter().SetActive(false);
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 30, 27, 21, 18, 26, 20, 16 });
        player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 30, 27, 21, 18, 26, 20, 61, 80 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
        player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 1;
        SetTutorialPanelPosition(TutorialPanelPosition.Center);
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "After a game ends, teams get a chance to buy free agents.";
        gameControl.GetComponent<GameControlScript>().gameType = GameTypeButton.GameTypes.SoloAI;
        gameControl.GetComponent<GameControlScript>().numPlayers = 1;
        gameControl.GetComponent<GameControlScript>().maxBuyRounds = 2;
        FreeAgentDeckController freeAgentDeckController = freeAgentDeck.GetComponent<FreeAgentDeckController>();
        // 61 and 80 are taken out of the free agent deck, because they are now in Player1's
        // discards.
        freeAgentDeckController.RemoveCards(new int[] { 61, 80 });
        // Buy points, rounds, player count and game type are all assigned before
        // SetupForFreeAgentBuy is called for Player1.
        gameControl.GetComponent<GameControlScript>().player1BuyPoints = 12;
        gameControl.GetComponent<GameControlScript>().SetupForFreeAgentBuy(GameControlScript.Players.Player1);
        FreeAgentHandController freeAgentHandController = GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>();
        // Forces id 99 into slot 0. The loop checks slots 1 to maxHandSize - 1 for a card already
        // holding 99; the first match takes slot 0's original id and the loop stops, so the two
        // ids swap. For example, if slot 0 holds 7 and slot 3 holds 99, afterwards slot 0 holds 99
        // and slot 3 holds 7. If no slot holds 99, slot 0 still becomes 99 and its original id is
        // not placed anywhere.
        FreeAgentHandCardController card1ToSwap = freeAgentHandController.cards[0].GetComponent<FreeAgentHandCardController>();
        int originalCardId = card1ToSwap.cardId;
        card1ToSwap.cardId = 99;
        card1ToSwap.ShowFace();
        bool swapped = false;
        for (int i = 1; ((i < freeAgentHandController.maxHandSize) && !swapped); i++)
        {
            FreeAgentHandCardController card = freeAgentHandController.cards[i].GetComponent<FreeAgentHandCardController>();
            if (card.cardId == 99)
            {
                card.cardId = originalCardId;
                swapped = true;
            }
        }
        cameraController.GetComponent<CameraController>().ShowFreeAgent();
    }

    /// <summary>
    /// Text-only steps; the board and camera stay as DoFreeAgent1 left them.
    /// </summary>
    void DoFreeAgent2()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "The players that played in the previous game appear along the bottom of the free agent board. Normally there are only 6 players here, but if the last game went to extra innings there may be more. ";
    }
    void DoFreeAgent3()
    {
        tutorialText.GetComponentInChildren<UnityEngine.UI.Text>().text = "Players you sent to the Dugout to bring in a pinch hitter, cards you drew for a Visitor Save and unused extra inning cards from your hand will not appear here.";
    }
}
