/*
 * Scripted tutorial steps for the card game, covering the Stolen Base immediate action, pinch
 * hitting, the On Deck area and the Visitor Save. Setup steps clear both players' discards and
 * pawns, rebuild each deck from its team, take the scripted card ids out of it, and deal those ids
 * to hands, discards or the On Deck slot. Then they move the camera and only afterwards re-enable
 * nextButton. Interactive steps switch gameControl into a tutorial card-move state and poll every
 * frame until the camera shows Player1's field and the target card reports playedDuringTutorial.
 * They then clear that flag, file the card id, restore the Tutorial state and start Advance. The
 * steps share nextButton's interactable flag, gameControl's gameState and activeTeam, and the
 * tutorial panel's placement.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour
{
    /// <summary>
    /// Builds the Stolen Base board. Both sides are reset, Player1 gets a six-card hand and three
    /// Average runners, and Player2 gets a five-card hand and one discard. Next stays disabled
    /// until the camera has reached Player1.
    /// </summary>
    IEnumerator DoImmAction13()
    {
        // Disabled first so the player cannot advance while the board is being rebuilt and the
        // camera is still moving.
        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text =
            "Stolen Base: Advances all of your Fast and Average speed baserunners if they are not blocked by Slow runners. A runner on 3rd base will score.";

        // clear stuff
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

		// add in decks
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new [] {16, 18, 21, 26, 27, 30});

        // build hands
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new[] { 18, 21, 27, 30, 26, 100 });


        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        // The six removed ids are exactly the five dealt to Player2's hand below plus card 2 put
        // into Player2's discards, so none of them is also left in the deck.
        player2Deck.GetComponent<DeckController>().RemoveCards(new[] {1, 2, 3, 4, 8, 14});

        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new [] { 1, 4, 3, 8, 14 });

        // add discards
        player2Discards.GetComponent<DiscardsController>().AddCard(2);

        // put in bases
        player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);

        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();

        // Non-tablet screens use a SmallScreenHandController for the hand, and its cards are put
        // back in their resting places after the new hand is dealt.
        if (!MainMenu.isTablet())
        {
            // small screen stuff
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
        }
        // Waiting for the camera coroutine means Next only becomes usable once Player1's side is
        // on screen.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));

        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Waits for the player to play card 30 from Player1's hand, then puts that id into Player1's
    /// discards and hands control to Advance.
    /// </summary>
    IEnumerator DoImmAction13_1()
    {
        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text =
            "Play your VETERAN Robot with the Stolen Base Immediate Action.";

	    if(!MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);

        // TutorialCardMove is set together with activeTeam Player1 before the wait, so the card
        // move the loop below watches for can happen on Player1's side.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;

        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        int cardId = 30;
        var card = handController.GetCard(cardId);
        // Only the card looked up by id 30 is marked as this step's drag target.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
        // On small screens the card whose played flag is polled is replaced by hand slot 2, while
        // the target mark stays on the card found by id.
        if (handController is SmallScreenHandController)
            card = handController.cards[2].GetComponent<HandCardController>();

        // All three conditions must hold in the same frame: the field display, Player1 on screen,
        // and the card flagged as played. A card played while the camera is elsewhere does not end
        // the wait until the view returns to Player1's field.
        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field ||
            cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 ||
            !card.playedDuringTutorial)
        {
            yield return null;
        }

        // Both flags are reset so a later step using this card starts with it neither targeted nor
        // already played.
        card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
        card.playedDuringTutorial = false;

        DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
        // The discard entry is added by this step once the play is detected, using the id fixed
        // above (30), not the slot-2 card's id.
        discardsController.AddCard(cardId);

        // Switching back to Tutorial before Advance ends card-move handling for this step.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;

        // Advance is started, not yielded, so this coroutine ends at once and the next step runs
        // in its own coroutine.
        StartCoroutine(Advance());
    }

    /// <summary>
    /// Resolves card 30 through GameControlScript.PlayCard under NormalPlay, so the runners move by
    /// the game's own rules. Next stays disabled until that coroutine has finished.
    /// </summary>
    IEnumerator DoImmAction13_2()
    {
        nextButton.GetComponent<Button>().interactable = false;

        tutorialText.GetComponentInChildren<Text>().text =
            "All the base runners advance and one run scores. It is worth noting that if the runner on 3rd base was Slow, with a white pawn, then none of the stolen bases would have happened since he would have blocked everyone else.";

		if(!MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;

        yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(30, GameControlScript.Players.Player1, true));

        nextButton.GetComponent<Button>().interactable = true;
    }

	/// <summary>
	/// Builds the pinch-hit scenario. Player1 holds the single card 20, card 100 is added to
	/// Player1's deck, and the score is set to 0 for Player1 and 1 for Player2. The first hand card
	/// is highlighted and the camera zooms in on it.
	/// </summary>
	public IEnumerator DoPinchHit1()
    {
        nextButton.GetComponent<Button>().interactable = false;

		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
        else
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        tutorialText.GetComponentInChildren<Text>().text =
            "The next section covers pinch-hitting. Some players can be removed during a game to be replaced by a new player. This is called pinch hitting and players which allow this have a PH indicator at the bottom of their cards.";

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;

        // clear stuff
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        // Unlike the Stolen Base setup, this reset also empties both On Deck slots.
        player1OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		player2OnDeck.GetComponent<OnDeckController>().DeleteAllCards();

        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();

		// add in decks
        player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        player1Deck.GetComponent<DeckController>().RemoveCards(new[] {30, 27, 21, 18, 26, 20});

        // build hands
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new[] { 20 });
		// Card 100 is added to Player1's deck after the removals; DoPinchHit1_4 later moves and
		// plays the deck's top card.
		player1Deck.GetComponent<DeckController>().AddCards(new[] { 100 });

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new[] {1, 2, 3, 8, 9, 14});

        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new[] { 9 });

        // add discards
        player2Discards.GetComponent<DiscardsController>().AddCard(2);

        // Player1 trails 0 to 1, the one-run deficit the next step's text refers to.
        player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(0);
		player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(1);

		GetComponent<LayoutManager>().GetPlayer1Card1PinchHitterHighlighter().SetActive(true);

		// Unlike the other hand-size checks here, this one tests the HandController's actual type
		// rather than MainMenu.isTablet, and relays out the small-screen hand for its single card.
		if (GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>() is SmallScreenHandController) {
			GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
		}

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));

        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();

        // Only x and z come from the first hand card; y keeps the camera's current height. For
        // example, a card at (2, 0, -3) with the camera at height 10 gives a zoom target of (2,
        // 10, -3).
        Vector3 zoomTarget = new Vector3(GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[0].transform.position.x,
            cameraController.GetComponent<CameraController>().mainCamera.transform.position.y,
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().cards[0].transform.position.z);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));

        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Undoes DoPinchHit1's zoom and highlight before showing the next text. The unzoom is awaited
    /// first, so the highlight goes off only after the camera is back.
    /// </summary>
    IEnumerator DoPinchHit1_2()
    {
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

		GetComponent<LayoutManager>().GetPlayer1Card1PinchHitterHighlighter().SetActive(false);

        tutorialText.GetComponentInChildren<Text>().text =
            "You are losing the game by 1 run and only have one card left to play and it is not enough to score. You know that your deck has some cards left in it with home runs, so you decide to play a pinch hitter here.";

		if(!MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.Center);
    }

    /// <summary>
    /// Waits for the player to drop Player1's first hand card into the Dugout under the
    /// TutorialCardMovePinchHitter state, then records its id in the Dugout and hands control to
    /// Advance.
    /// </summary>
    IEnumerator DoPinchHit1_3()
    {
        nextButton.GetComponent<Button>().interactable = false;

		// Both anchors at (0.5, 0.5) with a zero anchored position put the panel's pivot at the
		// centre of its parent, on every screen size.
		tutorialPanel.GetComponent<RectTransform> ().anchorMax = new Vector2 (0.5f, 0.5f);
		tutorialPanel.GetComponent<RectTransform> ().anchorMin = new Vector2 (0.5f, 0.5f);
		tutorialPanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0.0f, 0.0f);

        tutorialText.GetComponentInChildren<Text>().text =
            "Your last card has a PH symbol, so you can drop it into the Dugout to play a new card instead. Do that now.";

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMovePinchHitter;
        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;

        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        var card = handController.cards[0].GetComponent<HandCardController>();
        // The id is captured before waiting, so the Dugout receives the card that was in slot 0
        // when this step began.
        int cardId = card.cardId;

        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field ||
            cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 ||
            !card.playedDuringTutorial)
        {
            yield return null;
        }

        card.playedDuringTutorial = false;

        DugoutController dugoutController = player1Dugout.GetComponent<DugoutController>();
        dugoutController.AddCard(cardId);

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;

        StartCoroutine(Advance());
    }

    /// <summary>
    /// Shows the pinch-hit draw. The pinch-hit card left in hand is hidden, and Player1's deck
    /// moves and plays its top card under NormalPlay.
    /// </summary>
    IEnumerator DoPinchHit1_4()
    {
        nextButton.GetComponent<Button>().interactable = false;

		// Anchoring to the bottom-right corner and offsetting by half the panel size plus 5 keeps
		// a centre-pivoted panel 5 units inside the right and bottom edges. A 400 by 200 panel
		// gets an anchored position of (-205, 105).
		tutorialPanel.GetComponent<RectTransform> ().anchorMax = new Vector2 (1.0f, 0.0f);
		tutorialPanel.GetComponent<RectTransform> ().anchorMin = new Vector2 (1.0f, 0.0f);
		tutorialPanel.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-tutorialPanel.GetComponent<RectTransform> ().rect.width/2.0f-5.0f, tutorialPanel.GetComponent<RectTransform> ().rect.height/2.0f+5.0f);

		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        else
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        tutorialText.GetComponentInChildren<Text>().text =
            "BIG MO gets drawn and the last card played by the Home team happened to be a Cyborg. A Quick Eye Home Run ties the game! You can never be sure which card will be drawn when you play a pinch hitter this way.";

        HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
        var card = handController.cards[0].GetComponent<HandCardController>();

        // The hand card's renderer is switched off and its id set to -1 before the deck's card is
        // played; HideCard is called only after that play has finished.
        card.GetComponent<Renderer>().enabled = false;
        card.cardId = -1;

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.NormalPlay;

        yield return StartCoroutine(player1Deck.GetComponent<DeckController>().MoveAndPlayTopCard(true, true));

        card.HideCard();

        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Starts the On Deck highlight; DoOnDeck2 stops it and deactivates the highlighter again.
    /// </summary>
    void DoOnDeck1()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "There is another way to pinch hit by using the On Deck area.";

        ondeckHighlighter.gameObject.SetActive(true);
        ondeckHighlighter.GetComponent<Highlighter>().HighlightStart();
    }

    /// <summary>
    /// Rebuilds the Stolen Base hands, but with card 16 in place of card 100. Card 100 goes to
    /// Player1's On Deck slot, and both sides are left with no pawns.
    /// </summary>
    IEnumerator DoOnDeck2()
    {
        nextButton.GetComponent<Button>().interactable = false;

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;

        ondeckHighlighter.GetComponent<Highlighter>().HighlightStop();
        ondeckHighlighter.gameObject.SetActive(false);

        tutorialText.GetComponentInChildren<Text>().text =
            "At the beginning of a game, you may place one player from your hand to your On Deck Area and draw a new card to your hand.";

		if(!MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);

        // clear stuff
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

		// add in decks
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        // The removed ids match the six dealt to Player1's hand below one for one.
        player1Deck.GetComponent<DeckController>().RemoveCards(new[] {16, 18, 21, 26, 27, 30});

        // build hands
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new[] { 18, 21, 27, 30, 26, 16 });
		// This On Deck card is not taken from the deck's removal list; it is the card the On Deck
		// steps talk about.
		player1OnDeck.GetComponent<OnDeckController>().AddCard(100);

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new[] {1, 2, 3, 4, 8, 14});

        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new[] { 1, 4, 3, 8, 14 });

        // add discards
        player2Discards.GetComponent<DiscardsController>().AddCard(2);

        // On small screens the hand is reset to its resting positions and then relaid out, in that
        // order.
        if (GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>() is SmallScreenHandController)
        {
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().ReturnAllToOriginalPositions();
            // small screen stuff
            GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
        }
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));

        nextButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Text-only step; board, camera and nextButton are left as the previous step set them.
    /// </summary>
    void DoOnDeck3()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "The card in the On Deck area is face-down in a two player game so your opponent doesn't know what it is. But you will be able to see it.";
    }

    void DoOnDeck4()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "If, during the game, you move a card having a PH indicator from your hand to the Dugout, you can then play the card in your On Deck area rather than pulling a face-down card from your deck.";
    }

    void DoOnDeck5()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "At the end of a game, if a card is still in the On Deck slot you must empty it to either the top of your deck, or to the Dugout.";
    }

	/// <summary>
	/// Builds the end-of-game Visitor Save board. Both hands are emptied, with Player1 leading 3 to
	/// 2 and neither side credited with a game won. Player1's remaining cards sit in its discards,
	/// apart from card 16 in the On Deck slot. Player2 gets loaded bases plus a pawn at home plate
	/// carrying a Single.
	/// </summary>
	public IEnumerator DoVisitorSave1()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "In a game, the visiting team will always play first and the home team will play last.";

		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.Center);
        else
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        nextButton.GetComponent<Button>().interactable = false;

        // clear stuff
        player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
        player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
        // Whatever the On Deck section left in Player1's On Deck slot goes to the Dugout before
        // card 16 is placed there below.
        player1OnDeck.GetComponent<OnDeckController>().SendAllCardsToDugout(true);

        player1FirstBasePawn.GetComponent<PawnController>().Hide();
        player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player1SecondBasePawn.GetComponent<PawnController>().Hide();
        player1ThirdBasePawn.GetComponent<PawnController>().Hide();

        player2FirstBasePawn.GetComponent<PawnController>().Hide();
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
        player2SecondBasePawn.GetComponent<PawnController>().Hide();
        player2ThirdBasePawn.GetComponent<PawnController>().Hide();

		// add in decks
		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
        player1Deck.GetComponent<DeckController>().BuildDeck();
        // Seven ids are removed. The first six go to Player1's discards below and the seventh, 16,
        // goes to the On Deck slot, so each removed card ends up in exactly one place.
        player1Deck.GetComponent<DeckController>().RemoveCards(new[] {30, 27, 21, 18, 26, 20, 16});

        player1Discards.GetComponent<DiscardsController>().AddCards(new[] {30, 27, 21, 18, 26, 20});

        // build hands
        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
        player1OnDeck.GetComponent<OnDeckController>().AddCard(16, true);

        player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
        player2Deck.GetComponent<DeckController>().BuildDeck();
        player2Deck.GetComponent<DeckController>().RemoveCards(new[] {1, 2, 3, 8, 9, 14});

        // The same six ids removed from Player2's deck, in a different order, so Player2's deck no
        // longer holds any card shown in the discards.
        player2Discards.GetComponent<DiscardsController>().AddCards(new[] {1, 2, 14, 8, 9, 3});

        GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();

        player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(3);
		player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(2);

        player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 0;
        player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 0;

        // Three runners on base and a Single waiting at home plate form the threatened hit the
        // DoVisitorSave3_1 text describes.
        player2FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
        player2HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);


        // The camera starts on Player2, the home side, and Next is re-enabled once it arrives.
        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2));

        nextButton.GetComponent<Button>().interactable = true;

        player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
    }

    void DoVisitorSave2()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "Normally, you have to wait until the other player plays his next card to see if your threatened hits will happen.";
    }

    void DoVisitorSave3()
    {
        tutorialText.GetComponentInChildren<Text>().text =
            "But, when the home team plays his last card, those threatened hits automatically happen unless the visiting team decides to use a Visitor Save.";
    }

	void DoVisitorSave3_1()
	{
		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);		
		else
			SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);

        tutorialText.GetComponentInChildren<Text>().text =
            "Here, the visiting team is leading by a score of 3-2. The Home team is threatening a single, with the bases loaded which will score 2 runs and should win the game.";
    }

	/// <summary>
	/// Moves the camera back to Player1 before showing the text about the visitors having no cards
	/// left, and blocks Next until the camera has arrived.
	/// </summary>
	IEnumerator DoVisitorSave3_2()
	{
        nextButton.GetComponent<Button>().interactable = false;

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1));

        tutorialText.GetComponentInChildren<Text>().text =
			"The Visiting team has played all of their cards and can't prevent the loss by normal means.";

        nextButton.GetComponent<Button>().interactable = true;

        player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
	}

	/// <summary>
	/// Zooms onto the card placed in Player1's On Deck slot by DoVisitorSave1, which cards[0]
	/// relies on being there, using the same height-preserving target as the pinch-hit zoom. The
	/// zoom stays on until DoVisitorSave3_4 undoes it.
	/// </summary>
	IEnumerator DoVisitorSave3_3()
	{
		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);

        tutorialText.GetComponentInChildren<Text>().text =
			"But he has a card saved in his On Deck area, which he can play for a Visitor save which will cancel the hit and win the game.";

        GameObject player1OnDeckCard = player1OnDeck.GetComponent<OnDeckController>().cards[0];
        Vector3 zoomTarget = new Vector3(player1OnDeckCard.transform.position.x,
            cameraController.GetComponent<CameraController>().mainCamera.transform.position.y,
            player1OnDeckCard.transform.position.z);

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
	}

    /// <summary>
    /// Unzooms first, then enters TutorialVisitorSave with the No Thanks button disabled, so the
    /// tutorial leaves moving the On Deck card as the only response it offers.
    /// </summary>
    IEnumerator DoVisitorSave3_4()
	{
		nextButton.GetComponent<Button>().interactable = false;

        yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());

		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        else
			SetTutorialPanelPosition(TutorialPanelPosition.Center);

        tutorialText.GetComponentInChildren<Text>().text =
			"When the game detects that all cards have been played, it will prompt you for the Visitor Save.";

		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialVisitorSave;
		visitorSaveNoThanksBtn.GetComponent<Button> ().interactable = false;

		nextButton.GetComponent<Button> ().interactable = true;
	}

	void DoVisitorSave3_5()
	{
        tutorialText.GetComponentInChildren<Text>().text =
			"If you tap on the No Thanks button, the Home team's threatened hits will resolve normally. You may also drag a face-down card from your deck to the Dugout, but when you do this you don't know what card you will get.";
	}

    /// <summary>
    /// Waits for the player to move Player1's On Deck card, then adds its id to the Dugout and
    /// hands control to Advance. No gameState is set here; the last one set in these steps is
    /// TutorialVisitorSave from DoVisitorSave3_4.
    /// </summary>
    IEnumerator DoVisitorSave3_6()
    {
        nextButton.GetComponent<Button>().interactable = false;

		SetTutorialPanelPosition(TutorialPanelPosition.Center);

        tutorialText.GetComponentInChildren<Text>().text =
            "In this example, we have a card in our On Deck area which is guaranteed to win the game, so we don't need to take any chances. Move the ROOKIE from the On Deck area to the Dugout.";

        gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		
		OnDeckController onDeckController = player1OnDeck.GetComponent<OnDeckController>();
		OnDeckCardController card = onDeckController.cards[0].GetComponent<OnDeckCardController>();
		int cardId = card.cardId;

        while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field ||
			cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 ||
            !card.playedDuringTutorial)
        {
            yield return null;
        }
		
        card.playedDuringTutorial = false;

        DugoutController dugoutController = player1Dugout.GetComponent<DugoutController>();
        // DoVisitorSave3_7 reads the On Deck slot's cards[0] again to play the save, so the slot
        // must still hold this card after it is added to the Dugout.
        dugoutController.AddCard(cardId);

        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;

        StartCoroutine(Advance());
    }

    /// <summary>
    /// Resolves the save through OnDeckController.PlayCardAsVisitorSave, using the id of the first
    /// On Deck card. Next is re-enabled only after that coroutine ends.
    /// </summary>
    IEnumerator DoVisitorSave3_7()
    {
		if (MainMenu.isTablet())
			SetTutorialPanelPosition(TutorialPanelPosition.BottomRight);
        else
			SetTutorialPanelPosition(TutorialPanelPosition.BottomLeft);

        tutorialText.GetComponentInChildren<Text>().text =
			"The ROOKIE's Glove cancels the game winning hit and the visitors win 3-2!";

		OnDeckController onDeckController = player1OnDeck.GetComponent<OnDeckController>();
		OnDeckCardController card = onDeckController.cards[0].GetComponent<OnDeckCardController>();
		yield return StartCoroutine(onDeckController.PlayCardAsVisitorSave (card.cardId));

        nextButton.GetComponent<Button>().interactable = true;
    }

	/// <summary>
	/// Text-only closing step of the Visitor Save section; it changes neither the board nor the
	/// controls.
	/// </summary>
	void DoVisitorSave4()
	{
        tutorialText.GetComponentInChildren<Text>().text =
			"Performing a Visitor Save is very similar to using a pinch hitter. The only part of the card that is used is the Immediate Action box, and only if it is a Defensive Immediate Action. You can't score when playing a Visitor Save.";
	}
}
