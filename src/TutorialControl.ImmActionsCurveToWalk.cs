/*
 * Runs the tutorial section on Immediate Actions (Curve, Glove, Knuckleball, Walk), one method per
 * step, each started by the tutorial's step sequence. Setup steps clear both boards and decks,
 * deal fixed card ids into each hand, and stage the Home team's threat as a discard plus pawns at
 * home plate. Interactive steps switch the game to TutorialCardMove, wait frame by frame until the
 * player has dragged the chosen card while viewing their own field, then return to Tutorial state
 * and call Advance. Resolve steps switch to NormalPlay and run GameControlScript.PlayCard with
 * that same id. Steps share the Next button's interactable flag, the game state, and tablet versus
 * small-screen layout choices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class TutorialControl : MonoBehaviour {

    /// <summary>
    /// Opening step of the section: wipes the board left by earlier sections and deals fresh hands
    /// for both teams, with no animation or waiting.
    /// </summary>
    public void DoImmAction1()
    {
        // Screen text goes through the Text component found under tutorialText, as in every step
        // of this file.
        tutorialText.GetComponentInChildren<Text>().text = "This section explains the types of Immediate Actions in the game. There are a lot of them, so be patient. You will be in control of the Visitor's team for this entire section.";
        SetTutorialPanelPosition(TutorialPanelPosition.Center);

        // get rid of all those tutorial actions!

        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        // Every base pawn for both players is hidden and both home plates are emptied, so no
        // runner from an earlier section is still on a base.
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();



        // Each deck is given its team before BuildDeck. Every setup step in this file keeps that
        // order. RemoveCards then takes ids out of the rebuilt deck, and AddCards places a given
        // id list into the hand.
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 18, 20, 21, 26, 27, 30 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 76, 26 });



        // The Home team is rebuilt the same way with its own team and ids.
        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 9, 14 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 1, 2, 3, 8, 14 });
    }



    /// <summary>
    /// Highlights the Immediate Action area of the card in hand slot index 2 and zooms the camera
    /// onto that card. The panel goes center-right on tablets and top-right elsewhere.
    /// </summary>
    public IEnumerator DoPlayerTypes1()
    {
        if (MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
        }
        else
        {
            SetTutorialPanelPosition(TutorialPanelPosition.TopRight);
        }
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 18, 20, 21, 27, 30});
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 76});
        tutorialText.GetComponentInChildren<Text>().text = "Many Immediate Actions are linked to specific types of players. An example is 'Cancel All Hits Against a Robot.'";
        GetComponent<LayoutManager>().GetHandCard3ImmediateActionHighlighter().SetActive(true);
        // Slot index 2 is the third card. The highlighter used here is the one the layout manager
        // ties to that slot.
        GameObject card = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[2];
        // The zoom target takes the card's x and z and the camera's current y, so the camera moves
        // over the card without changing height. For example, a card at (3, 0, -2) under a camera
        // at height 10 gives target (3, 10, -2).
        var zoomTarget = new Vector3(card.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, card.transform.position.z);
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
    }

    /// <summary>
    /// Moves the highlight on the same slot-2 card from its Immediate Action area to its
    /// player-type area.
    /// </summary>
    private void DoPlayerTypes2()
    {
        // Turned off before the next highlighter is turned on, so only one region of the card is
        // marked at a time.
        GetComponent<LayoutManager>().GetHandCard3ImmediateActionHighlighter().SetActive(false);
        tutorialText.GetComponentInChildren<Text>().text = "In the year 2045, baseball teams contain 3 types of players: Robots, Cyborgs and Naturals. The type of player is shown directly below the portrait.";
        GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(true);
    }

    private void DoPlayerTypes3()
    {
        // Text only. Highlighter and camera stay as DoPlayerTypes2 left them.
        tutorialText.GetComponentInChildren<Text>().text = "In general, Robots are good at hitting, Cyborgs are good at pitching and Naturals are good at fielding. Now, let's look at our first immediate action. ";
    }

    /// <summary>
    /// Sets up the Curve example: three fast singles threatened by the Home team, then the camera
    /// moves to the Home team's side.
    /// </summary>
    private IEnumerator DoImmAction2() {

        // Tablets undo the DoPlayerTypes1 zoom here. Small screens stay zoomed until
        // DoImmAction2_1, which checks the opposite condition.
        if (MainMenu.isTablet())
        {
            // unzoom
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        }


        if (MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        else
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }

        GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(false);


        // Next stays disabled until the camera animation to Player2 has finished.
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Curve: Cancels all hits threatened by a Robot batter. The Home team has a very powerful Robot at bat who is threatening 3 hits and a run.";
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        // Card id 109 is placed on the Home team's discard pile. The three Fast singles at home
        // plate are the threatened hits the text describes.
        player2Discards.GetComponent<DiscardsController>().AddCard(109);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);
        // Yielding here means control returns only after the camera has reached Player2.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        nextButton.GetComponent<Button>().interactable = true;

    }

    /// <summary>
    /// Interactive Curve step: the player must drag the slot-2 card from hand onto their own field
    /// before the tutorial moves on.
    /// </summary>
    private IEnumerator DoImmAction2_1()
    {
        // On small screens only, this unzoom and the bottom-right panel position complete the
        // layout that DoImmAction2 set on tablets.
        if (!MainMenu.isTablet())
        {
            // unzoom
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        }

        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }

        nextButton.GetComponent<Button>().interactable = false;
        // The Player1 HUD is adjusted before the camera moves to Player1.
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();

   


        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
            tutorialText.GetComponentInChildren<Text>().text = "To deal with the threat, play your VETERAN Cyborg who has a Curve Immediate Action.";
        // TutorialCardMove and activeTeam Player1 are set before the card is marked, so the drag
        // is handled as Player1's tutorial move.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        // The card is taken by hand position (index 2), not by id. Its id is saved first so the
        // discard entry below uses it after the flags are reset.
        HandCardController card = handController.cards[2].GetComponent<HandCardController>();
        int cardId = card.cardId;
        // tutorialStepTarget marks this card as the one the drag handler is waiting for.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        // Polls once per frame. The loop ends only when all three hold: the field display is
        // shown, the camera shows Player1, and the card reports playedDuringTutorial. If any one
        // is false, it keeps waiting.
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
        {
            yield return null;
        }
        // Both flags are cleared so the card object is not taken as already played or still
        // targeted in a later step.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;
        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        // The played card's id is added to Player1's discard pile.
        discardsController.AddCard(cardId);
        card.playedDuringTutorial = false;
        // Returning to Tutorial state ends card moves before the next step starts.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        // Advance is started as its own coroutine, not yielded, so this coroutine ends while the
        // next step runs.
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Resolve step for Curve: runs the real card play for id 27 as Player1 so the game itself
    /// cancels the staged hits.
    /// </summary>
    private IEnumerator DoImmAction2_2()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "The hits all get cancelled.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }
        // NormalPlay is set before PlayCard, and Next is re-enabled only after PlayCard has
        // finished.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(27, GameControlScript.Players.Player1));
        nextButton.GetComponent<Button>().interactable = true;
    }

    private void DoImmAction2_3()
    {
        // Text only. No board or camera change.
        tutorialText.GetComponentInChildren<Text>().text = "Spitball cancels all hits against Cyborgs and Fastball cancels all hits against Naturals in exactly the same way.";
    }

    /// <summary>
    /// Sets up the Glove example. It repeats the DoImmAction1 reset but deals id 16 into Player1's
    /// hand, then stages one Average single and one Average home run with discard 67.
    /// </summary>
    private IEnumerator DoImmAction5()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Glove: Cancels the most valuable threatened hit from the opponent's board. The Home team has just played MICKEY MARIS who threatens a single and then a home run. That will score 2 runs.";
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 16, 18, 21, 26, 27, 30 });
        // Id 16 is listed last in the hand. DoImmAction5_1 finds it by id, not by position.
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 26, 16 });

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 14 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 1, 2, 3, 8, 14 });

        // Discard 67 plus two home-plate pawns give the single-then-home-run threat the text
        // describes.
        player2Discards.GetComponent<DiscardsController>().AddCard(67);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);
        // Next is enabled once the camera reaches Player2, before the small-screen hand reset and
        // zoom below.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        nextButton.GetComponent<Button>().interactable = true;

        // Small screens only: the SmallScreenHandController component on Player1's hand is asked
        // to put every card back in its original position.
        if (!MainMenu.isTablet())
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
        }

        if (!MainMenu.isTablet())
        {
            // Zooms to the entry at index 14 of Player2's discard list, using the same
            // keep-camera-height target as DoPlayerTypes1. This coroutine does not end until that
            // zoom has finished.
            var card = player2Discards.GetComponent<DiscardsController>().cards[14];
            var zoomTarget = new Vector3(card.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, card.transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }
    }

    /// <summary>
    /// Interactive Glove step. It follows the DoImmAction2_1 pattern, but finds the card by id 16
    /// and unzooms only on small screens.
    /// </summary>
    private IEnumerator DoImmAction5_1()
    {
        if (!MainMenu.isTablet())
        {
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        }
        nextButton.GetComponent<Button>().interactable = false;
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
        tutorialText.GetComponentInChildren<Text>().text = "To make MARIS' at bats a little less painful, play your ROOKIE Natural with the Glove ability. The ROOKIE can only cancel one hit, not both. ";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        // The id is fixed here, not read from a hand slot, and the same id goes to the discard
        // pile below.
        int cardId = 16;
        HandCardController card = handController.GetCard(cardId); 
        // The target flag is set on the card found by id before the small-screen swap below.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        if (handController is SmallScreenHandController)
        {
            // On small screens the watched card becomes the one in hand slot index 2. The loop
            // below then waits on that card's playedDuringTutorial.
            card = handController.cards[2].GetComponent<HandCardController>();
        }
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
        {
            yield return null;
        }
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;
        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        // The discard entry uses the fixed id 16, whichever card object the loop waited on.
        discardsController.AddCard(cardId);
        card.playedDuringTutorial = false;
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Resolve step for Glove: NormalPlay, then PlayCard with id 16 as Player1. Next is re-enabled
    /// only after the play finishes.
    /// </summary>
    private IEnumerator DoImmAction5_2()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "The ROOKIE's glove cancels the home run, but MARIS still gets a single. The camera goes back to your team to place your ROOKIE's threatened single.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(16, GameControlScript.Players.Player1));
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Sets up the Knuckleball example: id 85 joins Player1's hand, and discard 97 with Slow
    /// single, double and double pawns forms the threat.
    /// </summary>
    private IEnumerator DoImmAction6()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Knuckleball: Reduces the value of all the opponent's threatened hits by one base. Singles are eliminated completely. Your opponent has a MODEL T Robot at bat who is threatening to score 2 runs.";
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        // Id 85 is added to the hand here but is not in this RemoveCards list.
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 18, 21, 26, 27, 30 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 26, 85 });

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 14 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 1, 2, 3, 8, 14 });

        // Slow pawns match the text's claim that this threat scores 2 runs and drops to two
        // singles once reduced by one base.
        player2Discards.GetComponent<DiscardsController>().AddCard(97);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Slow, CardController.HitTypes.Single);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Slow, CardController.HitTypes.Double);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Slow, CardController.HitTypes.Double);
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        nextButton.GetComponent<Button>().interactable = true;

        // The small-screen hand reset and the zoom to discard index 14 match DoImmAction5.
        if (!MainMenu.isTablet())
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
        }

        if (!MainMenu.isTablet())
        {
            var card = player2Discards.GetComponent<DiscardsController>().cards[14];
            var zoomTarget = new Vector3(card.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, card.transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }
    }

    /// <summary>
    /// Interactive Knuckleball step, the same as DoImmAction5_1 with card id 85.
    /// </summary>
    private IEnumerator DoImmAction6_1()
    {
        if (!MainMenu.isTablet())
        {
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        }
        nextButton.GetComponent<Button>().interactable = false;
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
        tutorialText.GetComponentInChildren<Text>().text = "To counter MODEL T, play your HOYT NIEKRO card for his Knuckle Ball. Knuckle Ball is sometimes a weak skill, but used correctly can often win games. ";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        int cardId = 85;
        HandCardController card = handController.GetCard(cardId);
        // As in DoImmAction5_1, the flag goes on the card found by id, and the wait may then watch
        // the slot-2 card instead.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        if (handController is SmallScreenHandController)
        {
            card = handController.cards[2].GetComponent<HandCardController>(); //we only play cards in 3rd position with the SmallScreenHand
        }
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
        {
            yield return null;
        }
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;
        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        // Id 85 is recorded in Player1's discards after the flags are cleared.
        discardsController.AddCard(cardId);
        card.playedDuringTutorial = false;
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Resolve step for Knuckleball: plays id 85 as Player1 under NormalPlay, then re-enables Next.
    /// </summary>
    private IEnumerator DoImmAction6_2()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "The single is eliminated and the two doubles turn into two singles with no runs scored. The camera goes back to your team to place NIEKRO's threatened single.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(85, GameControlScript.Players.Player1));
        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Sets up the Walk example with the same hands as DoImmAction5 and the same three Fast singles
    /// and discard 109 as DoImmAction2. Unlike DoImmAction5 and DoImmAction6, it does not zoom
    /// here.
    /// </summary>
    private IEnumerator DoImmAction7()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "Walk: Changes all of the opponent's threatened hits to walks. A walk is like a single, but other runners will only advance if they are being forced by runners behind them. ";
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();
        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();

        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 16, 18, 21, 26, 27, 30 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 26, 16 });

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new int[] { 1, 2, 3, 8, 14 });
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 1, 2, 3, 8, 14 });

        // Same threat as the Curve example, so the text can compare the two answers.
        player2Discards.GetComponent<DiscardsController>().AddCard(109);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));
        nextButton.GetComponent<Button>().interactable = true;

        // Only the small-screen hand reset happens here. The zoom waits for DoImmAction7_1, after
        // more explanation.
        if (!MainMenu.isTablet())
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
        }
    }

    /// <summary>
    /// Continues the Walk explanation. On small screens it zooms to Player2's discard entry at
    /// index 14 and finishes only after the zoom.
    /// </summary>
    private IEnumerator DoImmAction7_1()
    {
        tutorialText.GetComponentInChildren<Text>().text = "They will only advance one base regardless of their speed. The Home team has 5 TOOL MODEL hitting again, threatening to score a run.";
        if (!MainMenu.isTablet())
        {
            var card = player2Discards.GetComponent<DiscardsController>().cards[14];
            var zoomTarget = new Vector3(card.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, card.transform.position.z);
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
        }
    }

    /// <summary>
    /// Interactive Walk step, the same pattern as DoImmAction5_1, with card id 21.
    /// </summary>
    private IEnumerator DoImmAction7_2()
    {
        if (!MainMenu.isTablet())
        {
            yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
        }
        nextButton.GetComponent<Button>().interactable = false;
        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));
        tutorialText.GetComponentInChildren<Text>().text = "Last time we countered it with our VETERAN Cyborg with the good Curve Ball. This time let's play our ROOKIE Cyborg with the Walk skill.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        }
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        // Id 21 is found in hand by id and also used for the discard entry.
        int cardId = 21;
        HandCardController card = handController.GetCard(cardId);
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        if (handController is SmallScreenHandController)
        {
            card = handController.cards[2].GetComponent<HandCardController>(); //we only play cards in 3rd position with the SmallScreenHand
        }
        // Waits each frame for the field view, Player1 on camera, and the watched card marked as
        // played.
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial)
        {
            yield return null;
        }
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;
        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        discardsController.AddCard(cardId);
        card.playedDuringTutorial = false;
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        // Advance runs separately, as in the other interactive steps.
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Resolve step for Walk: plays id 21 as Player1 under NormalPlay so the staged singles are
    /// turned into walks, then re-enables Next.
    /// </summary>
    private IEnumerator DoImmAction7_3()
    {
        nextButton.GetComponent<Button>().interactable = false;
        tutorialText.GetComponentInChildren<Text>().text = "The three singles all turn into walks, but because 5 TOOL MODEL cannot take advantage of his Fast speed this way, he is not able to score a run. Walk is often weak, but if played at the right moment, can win a game.";
        if (!MainMenu.isTablet())
        {
            SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);
        }
        // This is the last step in this file, and it leaves the game in NormalPlay.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;
        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(21, GameControlScript.Players.Player1));
        nextButton.GetComponent<Button>().interactable = true;
    }
}
