/*
 * Coroutine steps of an interactive tutorial for a card-driven baseball game. Each step sets the
 * tutorial text, places the panel, can zoom the camera on the player 1 discard pile, and arranges
 * pawns and discard cards to stage one situation. Most staging steps are followed by a resolving
 * step that unzooms, disables Next, sets activeTeam to Player1 and runs game logic such as
 * ResolveHits before re-enabling Next. The steps share the Next button state, gameControl's
 * activeTeam and gameState, and the player 1 pawns and discards, so each step depends on what
 * earlier steps left behind. Steps that wait for the player to drag a card or open and close the
 * zoom window poll every frame, and two of them start Advance themselves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour {
	/// <summary>
	/// Waits for the player to drag a specific hand card onto the board, then records it in the
	/// discards and starts Advance itself, because Next stays disabled for the whole step.
	/// </summary>
	IEnumerator DoBasics13()
	{
		nextButton.GetComponent<Button>().interactable = false;
		// The HUD is adjusted before the camera moves, so it is already updated when player 1's
		// board comes into view.
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		tutorialText.GetComponentInChildren<Text>().text = "Now play your NELLIE MCGHEE card. To play a card, just drag it into the middle of the board and release it.";
		// With the anchors at the bottom-right corner, an offset of half the panel's size plus 5
		// on each axis places a centre-pivoted panel 5 units inside that corner; a 400 by 200
		// panel gets (-205, 105).
		tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, tutorialPanel.GetComponent<RectTransform>().rect.height / 2 + 5);
		tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0);
		tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));

		// Switches the game into the tutorial card-move state for the drag; it is set back to
		// Tutorial once the card has been played.
		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.TutorialCardMove;
		HandController handController = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
		// The card id and the drag target flag are both taken from hand index 4 before any
		// small-screen switch.
		HandCardController card = handController.cards[4].GetComponent<HandCardController>();
		int cardId = card.cardId;
		// Flags this card's drag component as the card this step expects to be played.
		card.GetComponent<DeckCardDrag>().tutorialStepTarget = true;
		// On a small-screen hand the wait loop and the cleanup below use index 2 instead, while
		// cardId still holds the index-4 card's id.
		if (handController is SmallScreenHandController)
		{
			card = handController.cards[2].GetComponent<HandCardController>();
		}
		// All three conditions must hold together: the field view, player 1's side, and the card
		// marked as played. If the player moves the camera away, the step keeps waiting even after
		// the card has been played.
		while (cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController>().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) // wait until card is played
		{
			yield return null;
		}

		card.GetComponent<DeckCardDrag>().tutorialStepTarget = false;
		// Resets the played flag so a later wait on this card does not see a value left over from
		// this step.
		card.playedDuringTutorial = false;
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		// Puts the played card's id on player 1's discard pile, which is where the following steps
		// zoom to.
		discardsController.AddCard(cardId, true);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;

		// Starts Advance directly, since this step ends with Next still disabled.
		StartCoroutine(Advance());
	}

	/// <summary>
	/// Highlights the immediate action on the played card and zooms to it. Next is enabled at the
	/// start, so the player can move on while the zoom is still running.
	/// </summary>
	IEnumerator DoBasics14()
	{
		nextButton.GetComponent<Button>().interactable = true;
		tutorialText.GetComponentInChildren<Text>().text = "The Immediate Action gets resolved first...";
		card2ImmediateActionHighlighter.gameObject.SetActive(true);
		if (!MainMenu.isTablet())
		{
			// The target takes x and z from discard slot 14 and keeps the camera's current height,
			// so only the horizontal position changes.
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
		// The panel is moved only after the zoom coroutine has finished.
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
	}

	/// <summary>
	/// Unzooms from the previous step, returns to the opponent's side and runs card 76's immediate
	/// action for player 1, keeping Next disabled until that action is done.
	/// </summary>
	IEnumerator DoBasics15()
	{
		// Unzoom runs here even on tablets, where the previous step did no zoom.
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "and it will cancel one of the Robot's threatened hits.";
		card2ImmediateActionHighlighter.gameObject.SetActive(false);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
		// Pauses one second after the camera arrives so the player sees the board before the
		// action plays.
		yield return new WaitForSeconds(1);
		// activeTeam must be Player1 before DoImmediateAction runs; the next step relies on it
		// still being set.
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().DoImmediateAction(76, GameControlScript.Players.Player1, false, -1, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Resolves the opponent's remaining threatened hit without setting activeTeam, so it relies on
	/// the Player1 value left by DoBasics15.
	/// </summary>
	IEnumerator DoBasics16()
	{
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Now your opponent's remaining threatened hit is resolved.";
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player1, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Returns to player 1's board and places card 76's threatened hits once the camera has
	/// arrived.
	/// </summary>
	IEnumerator DoBasics17()
	{
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "And finally, we return to your board and NELLIE's threatened hits are placed. We need to wait for the opponent to play his next card to see how many of these hits actually happen.";
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
		// Runs only after AnimateToPlayer has finished, so the hits are placed while player 1's
		// board is shown.
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlaceThreatenedHits(76, GameControlScript.Players.Player1, true, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	void DoBasics18()		// a step with no actions, simply text
	{
		tutorialText.GetComponentInChildren<Text>().text = "The game continues this way until each player has played all 6 cards in their hand. The team which has scored the most runs at the end wins.";
	}

	void DoBasics19()		// a step with no actions, simply text
	{
		tutorialText.GetComponentInChildren<Text>().text = "After each game, you have a chance to improve your team by acquiring one or more free agents. A future lesson looks at that in more detail.";
	}

	void DoBasics20()		// a step with no actions, simply text
	{
		tutorialText.GetComponentInChildren<Text>().text = "If you are adventurous, you should have enough information to try playing your first solo game now. Come back to the tutorial and do the other lessons when you are ready to learn more of the details. ";
	}

	/// <summary>
	/// Resets player 1's board for the hit-type lesson. The discards and base pawns are cleared, a
	/// Los Angeles deck is built, a fixed hand is dealt and card 116 is laid down as the current
	/// batter.
	/// </summary>
	public IEnumerator DoHitTypes1()
	{
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();

		player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		// The deck has to be rebuilt before RemoveCards so there are cards to take out.
		player1Deck.GetComponent<DeckController>().BuildDeck();

		// The hand gets 18, 21, 27 and 30 from this list plus 76, so card 20 leaves the deck
		// without reaching the hand.
		player1Deck.GetComponent<DeckController>().RemoveCards(new int[] { 18, 20, 21, 27, 30 });
		GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 18, 21, 27, 30, 76 });
		player1Discards.GetComponent<DiscardsController>().AddCard(116, true);

		// Stays on through the hit-type steps and is turned off in DoBaserunning1.
		player1BatterThreatenedHitsHighlighter.SetActive(true);

		// Starts with a slow runner on 2nd and a fast batter at home with a Single, as card 116 is
		// fast. This is the situation the next step resolves.
		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Fast, CardController.HitTypes.Single);

		// The zoom happens only off tablets; DoHitTypes2 calls Unzoom either way.
		if (!MainMenu.isTablet())
		{
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}

		// Hides the player-type highlighter on hand card 3 before the lesson text is shown.
		GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(false);

		tutorialText.GetComponentInChildren<Text>().text = "There are 4 types of hits that appear in threatened hit boxes. A single will move your batter to 1st base. Other runners will advance at least one base.";
		// With the anchors at the middle of the right edge, x is half the panel width plus 5 to
		// the left and y is 0, so the panel sits vertically centred against the right side; a
		// 400-wide panel gets x = -205.
		tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
		tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
		tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
	}

	/// <summary>
	/// Resolves the hits staged in DoHitTypes1. It unzooms, waits a second off tablets, then runs
	/// ResolveHits with Next disabled until the animation ends.
	/// </summary>
	IEnumerator DoHitTypes2()
	{
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		// The pause is only needed off tablets, where the previous step zoomed.
		if (!MainMenu.isTablet())
		{
			yield return new WaitForSeconds(1);
		}
		nextButton.GetComponent<Button>().interactable = false;
		// activeTeam is set again before each resolution, so this step does not depend on the
		// value an earlier step left.
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Stages the double lesson: an empty board, card 91 in the discards, a slow runner on 2nd and
	/// an average batter with a Double. The deck and hand from DoHitTypes1 stay as they are.
	/// </summary>
	IEnumerator DoHitTypes3()
	{
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		// Third base is hidden here as well, so a runner left there by the previous resolution
		// does not remain on the board.
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player1Discards.GetComponent<DiscardsController>().AddCard(91, true);

		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Double);


		// The text is set before the zoom, and the panel is positioned only after the zoom has
		// finished.
		tutorialText.GetComponentInChildren<Text>().text = "A double will move your batter to 2nd base. Other runners will advance at least 2 bases.";
		if (!MainMenu.isTablet())
		{
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}

		tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
		tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
		tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
	}

	/// <summary>
	/// Same flow as DoHitTypes2: it resolves the double staged in DoHitTypes3.
	/// </summary>
	IEnumerator DoHitTypes3_1()
	{
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		if (!MainMenu.isTablet())
		{
			yield return new WaitForSeconds(1);
		}
		nextButton.GetComponent<Button>().interactable = false;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}
	
	/// <summary>
	/// Stages the triple lesson with card 89. The pawns are placed after the zoom here, so they
	/// appear once the camera has reached the discard pile.
	/// </summary>
	IEnumerator DoHitTypes4()
	{
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		player1Discards.GetComponent<DiscardsController>().AddCard(89, true);
		if (!MainMenu.isTablet())
		{
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}

		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Triple);


		tutorialText.GetComponentInChildren<Text>().text = "A triple will move your batter to 3rd base. Other runners will score.";
		tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width / 2) - 5, 0);
		tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1, 0.5f);
		tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1, 0.5f);
	}

	/// <summary>
	/// Resolves the triple staged in DoHitTypes4, using the same unzoom, pause and ResolveHits flow
	/// as the other resolving steps.
	/// </summary>
	IEnumerator DoHitTypes4_1()
	{
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		if (!MainMenu.isTablet())
		{
			yield return new WaitForSeconds(1);
		}
		nextButton.GetComponent<Button>().interactable = false;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Stages the home run lesson. Card 80 is added after the zoom and the panel goes to
	/// CenterRight through the helper rather than by setting anchors directly.
	/// </summary>
	IEnumerator DoHitTypes5()
	{
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();

		if (!MainMenu.isTablet())
		{
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}

		player1Discards.GetComponent<DiscardsController>().AddCard(80, true);

		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);


		tutorialText.GetComponentInChildren<Text>().text = "A home run will allow your batter to score. Other runners will also score.";
		SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
	}

	/// <summary>
	/// Resolves the home run staged in DoHitTypes5 and puts the panel back at CenterLeft.
	/// </summary>
	IEnumerator DoHitTypes5_1()
	{
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		if (!MainMenu.isTablet())
		{
			yield return new WaitForSeconds(1);
		}
		nextButton.GetComponent<Button>().interactable = false;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Switches from the threatened-hits highlight to the speed highlight and zooms to the discard
	/// pile.
	/// </summary>
	IEnumerator DoBaserunning1()
	{
		player1BatterThreatenedHitsHighlighter.SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "Batters are rated for how quickly they can run around the bases. There are 3 speeds: Slow, Average and Fast. The player speed rating appears at the bottom left corner of the player card.";
		player1BatterPlayerSpeedHighlighter.SetActive(true);
		// The zoom here runs even on tablets, unlike in the hit-type steps, so DoBaserunning2's
		// unconditional Unzoom always has a zoom to undo.
		Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
	}

	/// <summary>
	/// Unzooms, removes the speed highlight and stages loaded bases with slow runners and an
	/// average batter with a Single, with card 85 as the batter.
	/// </summary>
	IEnumerator DoBaserunning2()
	{
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		player1BatterPlayerSpeedHighlighter.SetActive(false);

		// The discards are cleared before card 85 is added, so it is the only card on the pile.
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();

		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();

		player1Discards.GetComponent<DiscardsController>().AddCard(85, true);

		player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Slow, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

		tutorialText.GetComponentInChildren<Text>().text = "Slow runners appear on the board as white pawns and when they move around the bases, they will move the same amount that the batter does when he resolves his hits.";
	}

	/// <summary>
	/// Resolves DoBaserunning2's setup straight away, without the one-second pause, because the
	/// camera was already unzoomed in the previous step.
	/// </summary>
	IEnumerator DoBaserunning2_1()
	{
		nextButton.GetComponent<Button>().interactable = false;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Restages loaded bases with average runners and an average batter with a Single. The discards
	/// are not cleared, so card 85 from DoBaserunning2 is still shown as the batter.
	/// </summary>
	void DoBaserunning3()
	{
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();

		player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

		tutorialText.GetComponentInChildren<Text>().text = "Average runners appear on the board as blue pawns and when they move around the bases, they behave exactly as the slow runners do, with one exception.";
	}

	/// <summary>
	/// The one-second wait gives the player time to read the rule before the runners move.
	/// </summary>
	IEnumerator DoBaserunning4()
	{
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "If an average runner is on 2nd base, he will score on a single rather than just going to 3rd base like a slow runner.";
		yield return new WaitForSeconds(1);
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Restages the bases with fast runners while keeping the same average batter with a Single and
	/// the same discard card.
	/// </summary>
	void DoBaserunning5()
	{
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();

		player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
		player1SecondBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
		player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Fast, CardController.HitTypes.None);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);

		tutorialText.GetComponentInChildren<Text>().text = "Fast runners appear on the board as red pawns and when they move around the bases, they move one base farther than the batter does when he resolves his hits.";
	}

	/// <summary>
	/// Same flow as DoBaserunning4: it resolves the fast-runner setup after a one-second pause.
	/// </summary>
	IEnumerator DoBaserunning6()
	{
		nextButton.GetComponent<Button>().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "A fast runner on 1st base will go to 3rd base on a single, rather than 2nd base like a slow or average runner.";
		yield return new WaitForSeconds(1);
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Stages an average batter whose card has two threatened hits. Card 92 is added on top of the
	/// discards, which this step does not clear.
	/// </summary>
	IEnumerator DoBaserunning7()
	{
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();

		// The pawns are added Single first, then Double, matching the left-to-right order that the
		// text describes.
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Double);
		player1Discards.GetComponent<DiscardsController>().AddCard(92, true);

		tutorialText.GetComponentInChildren<Text>().text = "When there are more than one threatened hits present, they are resolved from left to right as they appear on the player card. This is a Single/Double.";

		if (!MainMenu.isTablet())
		{
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
		SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);
	}

	/// <summary>
	/// Unzooms and resolves the Single/Double setup, pausing a second off tablets, where a zoom
	/// took place.
	/// </summary>
	IEnumerator DoBaserunning7_1()
	{
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		if (!MainMenu.isTablet())
		{
			yield return new WaitForSeconds(1);
		}
		nextButton.GetComponent<Button>().interactable = false;
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Restages with the hits in reverse order and card 88. By the rules the tutorial states, the
	/// batter reaches 2nd on the Double and scores as an average runner on the Single; on the
	/// Single/Double he reaches 1st and then only goes to 3rd.
	/// </summary>
	IEnumerator DoBaserunning8()
	{
		if (!MainMenu.isTablet())
		{
			Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
			yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
		}
		SetTutorialPanelPosition(TutorialPanelPosition.CenterRight);

		tutorialText.GetComponentInChildren<Text>().text = "This means that a Double/Single can be worth more than a Single/Double for an average speed batter. We have just seen the Single/Double. Now let's look at a Double/Single.";

		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();

		// The Double pawn is added before the Single, the reverse of DoBaserunning7, so the same
		// two hits resolve in the other order.
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Double);
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
		player1Discards.GetComponent<DiscardsController>().AddCard(88, true);
	}

	/// <summary>
	/// Resolves the Double/Single setup. Off tablets the player waits one second after unzooming
	/// and another second after the new text, two seconds in all.
	/// </summary>
	IEnumerator DoBaserunning8_1()
	{
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		if (!MainMenu.isTablet())
		{
			yield return new WaitForSeconds(1);
		}
		nextButton.GetComponent<Button>().interactable = false;

		tutorialText.GetComponentInChildren<Text>().text = "Note that the Double/Single scored a run while the Single/Double did not.";
		yield return new WaitForSeconds(1);
		gameControl.GetComponent<GameControlScript>().activeTeam = GameControlScript.Players.Player1;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().ResolveHits(GameControlScript.Players.Player2, null));
		nextButton.GetComponent<Button>().interactable = true;
	}

	/// <summary>
	/// Enables the zoom tap on the top discard card and waits until the player opens the zoom
	/// window, then starts Advance itself because Next stays disabled.
	/// </summary>
	IEnumerator DoNavigation6()
	{
		tutorialText.GetComponentInChildren<Text>().text = "If you find that the text on a card is difficult to read, you can zoom in on the card by holding your finger on it for about a second, without moving it." +
			"Try it now. Hold your finger on the JUAN SPAHN card that has just been played.";
		DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
		// The last filled slot is cardCount - 1, so the discards need at least one card or this
		// index goes below zero.
		discardsController.cards[discardsController.cardCount - 1].GetComponent<CardTap>().enabled = true;
		nextButton.GetComponent<Button>().interactable = false;
		// Polls once per frame; the step cannot move on until the zoom panel becomes active in the
		// hierarchy.
		while (!zoomPanel.activeInHierarchy)
		{
			yield return null;
		}
		StartCoroutine(Advance());
	}

	/// <summary>
	/// Waits for the zoom window to close, then confirms with new text and gives the player back
	/// the Next button.
	/// </summary>
	IEnumerator DoNavigation7()
	{
		tutorialText.GetComponentInChildren<Text>().text = "Excellent! You can use this window to examine all of the other cards in the same stack and to see how many cards are in the stack. Close the Zoom window now.";
		nextButton.GetComponent<Button>().interactable = false;
		// Polls each frame while the zoom panel is still active.
		while (zoomPanel.activeInHierarchy)
		{
			yield return null;
		}
		tutorialText.GetComponentInChildren<Text>().text = "Excellent! You can zoom in like this on any grouping of cards, even those belonging to your opponent.";
		nextButton.GetComponent<Button>().interactable = true;
		// DisableAllCardTaps runs only after the zoom window has closed and Next is back on.
		DisableAllCardTaps();
	}
}
