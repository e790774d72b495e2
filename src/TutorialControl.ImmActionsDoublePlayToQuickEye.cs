/*
 * Runs the tutorial lessons for five Immediate Action skills as coroutines on the shared
 * TutorialControl component. Lessons 8, 9, 10 and 12 each have three steps. A setup step wipes
 * both boards, rebuilds both decks and hands, and stages the board. A wait step flags one card,
 * polls until the learner plays it, logs it to Player1's discards and starts Advance. A resolution
 * step switches to NormalPlay and runs GameControlScript.PlayCard on that card. Lesson 11 merges
 * setup and wait into one coroutine, and the small-screen setups for 8 and 9 zoom the camera, so
 * their wait steps unzoom first.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class TutorialControl : MonoBehaviour
{
	/// <summary>
	/// Sets up the Double Play lesson, with Player2's bases loaded and a threatened home run, and
	/// leaves the camera on Player2's board. The next button is disabled while the board is rebuilt
	/// and turned back on only after the camera arrives, so the learner can't reach DoImmAction8_1
	/// mid-setup.
	/// </summary>
	IEnumerator DoImmAction8 () {

		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Double Play:  Removes 1 or 2 slow or average runners on opponent's board. The Home team has MOOSE GIAMBI threatening to hit a home run with the bases loaded. This grand slam would score 4 runs. ";


		#region Setup the Scenario

		// Clears both discard piles, hides all six base pawns and empties both home-plate rows so
		// nothing from the previous lesson stays on the board; every setup in this class opens
		// with this same reset.
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		// BuildDeck runs before RemoveCards so the removals act on the deck just built for Los
		// Angeles. The hand then receives 18, 21, 27, 30 and 26 from the removed ids, plus 61, the
		// card this lesson teaches.
		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 61 });

		// Player2 gets the San Francisco deck, and here the removed ids and the dealt ids are the
		// same five cards.
		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 14 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3,8, 14 });

		// Puts card 78 on Player2's discard pile; on small screens the zoom at the end of this
		// setup centres on that pile.
		player2Discards.GetComponent<DiscardsController> ().AddCard (78, true);

		// Stages the bases-loaded threat: an average batter threatening a home run, with a fast
		// runner on first, average on second and slow on third. Worked numbers for the text: the
		// home run brings in three runners plus the batter, 4 runs. Double Play clears the slow
		// and average runners and leaves the fast one on first, so the home run scores 2.
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.HomeRun);
		player2FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		player2SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		player2ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);
		// Yielding on AnimateToPlayer keeps the next button disabled until the camera has finished
		// moving to Player2's board.
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player2));

		#endregion


		nextButton.GetComponent<Button> ().interactable = true;

		// On non-tablet layouts the hand object must carry a SmallScreenHandController, or this
		// call fails; it puts the hand's cards back in place before the zoom.
		if (!MainMenu.isTablet ()) {
			GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> ().ReturnAllToOriginalPositions ();
		}
		if (!MainMenu.isTablet ()) {
			// The zoom target takes x and z from the card in discard slot 14 and keeps the
			// camera's current y, so the camera slides over the pile without changing height. Slot
			// 14 must exist in the cards collection or the indexing throws. The zoom is left on,
			// and DoImmAction8_1 undoes it.
			Vector3 zoomTarget = new Vector3 (player2Discards.GetComponent<DiscardsController> ().cards [14].transform.position.x, cameraController.GetComponent<CameraController> ().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController> ().cards [14].transform.position.z);
			yield return StartCoroutine (cameraController.GetComponent<CameraController> ().Zoom (zoomTarget));
		}

	}


	/// <summary>
	/// Waits for the learner to play card 61 on Player1's board. It runs after DoImmAction8 and
	/// hands off to Advance once the card is played.
	/// </summary>
	IEnumerator DoImmAction8_1 () {
		if (!MainMenu.isTablet ()) {
			// Undoes the zoom left by the previous step before the camera is moved to Player1.
			// Otherwise the wait loop below never sees displayShown return to Field.
			yield return StartCoroutine(cameraController.GetComponent<CameraController> ().Unzoom ());
		}

		// The next button is disabled for the whole wait and stays off through DoImmAction8_2
		// until PlayCard completes, so the learner moves on by playing the card, not by pressing
		// the button.
		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player1));



		tutorialText.GetComponentInChildren<Text>().text = "Walk: Changes all of the opponent's threatened hits to walks. A walk is like a single, but other runners will only advance if they are being forced by runners behind them. ";
		tutorialText.GetComponentInChildren<Text> ().text = "Let's play BUCKY CANO for his Double Play skill to see what would happen.";
		if (!MainMenu.isTablet ()) {
			// The panel sits bottom right during each card-drag wait and bottom left during each
			// resolution step.
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomRight);
		}
		// TutorialCardMove with Player1 active holds only while the loop below waits. After the
		// play, gameState returns to Tutorial, and the resolution step later sets NormalPlay for
		// PlayCard.
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;


		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		int cardId = 61;
		// GetCard looks the card up by id, and the drag target flag is set on it. On a
		// SmallScreenHandController, card is then replaced by the card in hand slot 2. The loop
		// and the cleanup then use that slot's playedDuringTutorial and DeckCardDrag, while the
		// flag just set stays on the card found by id.
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;
		if (handController is SmallScreenHandController) {
			card = handController.cards [2].GetComponent<HandCardController> ();
		}

		// Blocks until three things hold: the camera is back at Field, it shows Player1, and the
		// tracked card reports a tutorial play. A card dropped while the camera is still moving or
		// zoomed is not taken until the camera settles.
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null;
		}

		// Clears the target flag and the played flag so the card object carries neither into later
		// steps. It then adds the id to Player1's discards, so the board shows the card as played
		// before the next step's PlayCard resolves it.
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		DiscardsController ds = player1Discards.GetComponent<DiscardsController> ();
		ds.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		// gameState goes back to Tutorial before Advance starts. Advance is started but not
		// awaited, so this coroutine ends while Advance runs on its own.
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}


	/// <summary>
	/// Resolves the Double Play by switching to NormalPlay and letting GameControlScript.PlayCard
	/// carry out card 61 for Player1. The next button stays off until PlayCard's coroutine has
	/// finished.
	/// </summary>
	IEnumerator DoImmAction8_2 () {


		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "The slow and average baserunners are removed due to the double play. The home run then only scores 2 runs. CANO threatens two singles. ";

		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomLeft);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(61, GameControlScript.Players.Player1, true, false));

		nextButton.GetComponent<Button> ().interactable = true;
	}






	/// <summary>
	/// Sets up the Pick Off lesson on Player2's board with the same reset, deal, camera and
	/// small-screen zoom sequence as DoImmAction8, but a different staged board.
	/// </summary>
	IEnumerator DoImmAction9 () {

		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Pick Off: Removes one base runner on opponent's board. A pickoff can remove Fast runners. The Home team has a fast runner at third and is threatening a single, which would score a run.";


		#region Setup the Scenario

		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 });
		// Player1's dealt cards end with 17, the Pick Off card that DoImmAction9_1 targets.
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 17  });

		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 14 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3,8, 14 });

		// Card 4 goes on Player2's discard pile; the small-screen zoom below centres on that pile.
		player2Discards.GetComponent<DiscardsController> ().AddCard (4, true);

		// Worked numbers for the text: a single brings the fast runner on third home for 1 run.
		// Pick Off can remove a Fast runner, so after it the single scores 0. Only one runner is
		// on base, which fits Pick Off's one-runner limit.
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		player2ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player2));
		// As in DoImmAction8, the button becomes live before the small-screen hand reset and zoom,
		// so the learner can press it while the zoom is still running.
		nextButton.GetComponent<Button> ().interactable = true;

		#endregion
		if (!MainMenu.isTablet ()) {
			GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> ().ReturnAllToOriginalPositions ();
		}

		if (!MainMenu.isTablet ()) {
			// Same zoom onto Player2's discard slot 14 as in DoImmAction8, left in place for
			// DoImmAction9_1 to undo.
			Vector3 zoomTarget = new Vector3 (player2Discards.GetComponent<DiscardsController> ().cards [14].transform.position.x, cameraController.GetComponent<CameraController> ().mainCamera.transform.position.y, player2Discards.GetComponent<DiscardsController> ().cards [14].transform.position.z);
			yield return StartCoroutine (cameraController.GetComponent<CameraController> ().Zoom (zoomTarget));
		}

	}

	/// <summary>
	/// Waits for the learner to play card 17 on Player1's board. The Unzoom comes first for the
	/// same reason as in DoImmAction8_1.
	/// </summary>
	IEnumerator DoImmAction9_1 () {
		if (!MainMenu.isTablet ()) {
			yield return StartCoroutine(cameraController.GetComponent<CameraController> ().Unzoom ());
		}

		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player1));



		tutorialText.GetComponentInChildren<Text> ().text = "Play your ROOKIE Cyborg with the Pick Off Immediate Action.";
		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomRight);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;


		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// cardId 17 is used both to find the card and, after the play, to add it to Player1's
		// discards.
		int cardId = 17;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;
		// The same slot-2 substitution applies here, so on a small-screen layout the loop ends
		// only when the card in slot 2 reports playedDuringTutorial.
		if (handController is SmallScreenHandController) {
			card = handController.cards [2].GetComponent<HandCardController> ();
		}

		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null;
		}

		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		DiscardsController ds = player1Discards.GetComponent<DiscardsController> ();
		ds.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}


	/// <summary>
	/// Resolves the Pick Off by running PlayCard on card 17 for Player1 under NormalPlay, with the
	/// next button off until it finishes.
	/// </summary>
	IEnumerator DoImmAction9_2 () {


		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "The fast runner on third base is removed and the single does not score a run. It's worth noting that a Double Play Immediate Action would not have been able to remove that fast runner. ";

		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomLeft);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(17, GameControlScript.Players.Player1, true, false));

		nextButton.GetComponent<Button> ().interactable = true;
	}





	/// <summary>
	/// Sets up the Clutch lesson on Player1's own board: slow runners on all three bases, and two
	/// slow Player2 batters each threatening a single. Unlike DoImmAction8 and 9, the camera ends
	/// on Player1 and no zoom is applied.
	/// </summary>
	IEnumerator DoImmAction10 () {

		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Clutch: This is a hit that occurs automatically if you have a runner on 2nd or 3rd base. All base runners behave like fast runners and advance one base more than the value of the hit.";


		#region Setup the Scenario

		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 80 });

		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 14 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3,8, 14 });

		// Card 9 is the only card on Player2's discard pile, and nothing in this lesson zooms to
		// it.
		player2Discards.GetComponent<DiscardsController> ().AddCard (9, true);

		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Slow, CardController.HitTypes.Single);
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Slow, CardController.HitTypes.Single);

		// Worked numbers for the Clutch text: a single plus one extra base moves each runner two
		// bases. The runners on second and third score, 2 runs, and the runner on first reaches
		// third. The runner on second meets the Clutch condition of a runner on 2nd or 3rd.
		player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);
		player1SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);
		player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Slow, CardController.HitTypes.None);
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player1));
		// The button is re-enabled once the camera is on Player1; DoImmAction10_1 disables it
		// again.
		nextButton.GetComponent<Button> ().interactable = true;

		#endregion
		if (!MainMenu.isTablet ()) {
			GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> ().ReturnAllToOriginalPositions ();
		}

	}


	/// <summary>
	/// The camera is already on Player1 from the setup, so this phase skips AnimateToPlayer. The
	/// wait loop still requires the Field display and Player1 view.
	/// </summary>
	IEnumerator DoImmAction10_1 () {


		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		tutorialText.GetComponentInChildren<Text>().text = "The Home team is not threatening to do very much and you have a great opportunity to score a lot of runs here. Play TY TERRY to use his Clutch Immediate Action."  ;
		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomRight);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;


		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// Targets card 80, dealt as the sixth card in DoImmAction10's setup.
		int cardId = 80;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;
		if (handController is SmallScreenHandController) {
			card = handController.cards [2].GetComponent<HandCardController> ();
		}

		// Even without a camera move in this step, a camera left on another display or player
		// holds this loop until it returns to Field and Player1.
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null;
		}

		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		DiscardsController ds = player1Discards.GetComponent<DiscardsController> ();
		ds.AddCard (cardId, true);
		card.playedDuringTutorial = false;


		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}


	/// <summary>
	/// Resolves Clutch by running PlayCard on card 80 for Player1 under NormalPlay, with the next
	/// button off until it finishes.
	/// </summary>
	IEnumerator DoImmAction10_2 () {


		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "The Clutch single results in all base-runners advancing 2 bases, scoring 2 runs. Then the Home team will resolve a pair of singles, and finally TERRY threatens a Home Run which may score 3 more runs!";

		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomLeft);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(80, GameControlScript.Players.Player1, true, false));

		nextButton.GetComponent<Button> ().interactable = true;
	}



	/// <summary>
	/// Sets up and waits for the Leadoff lesson in one coroutine. Both boards are left with no
	/// discards or pawns, so card 26 is the first card played. The next button is disabled here and
	/// never re-enabled in this coroutine, so the learner can only move on by playing the card;
	/// DoImmAction11_1 turns it back on.
	/// </summary>
	IEnumerator DoImmAction11 () {

		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Leadoff: Provides an automatic hit if the player is the first card played for your team in the current game. Play your VETERAN Natural with the Leadoff ability.";

		// The panel moves to bottom right before setup, since this coroutine goes straight into
		// the card-drag wait.
		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomRight);
		}

		#region Setup the Scenario

		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 16 });

		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		// Player2's removal and deal lists both include 9 here and match each other.
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 8, 9,14 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 2, 3,8, 9, 14 });



		// The HUD adjust and the small-screen hand reset run inside setup, before the camera move,
		// because there is no separate wait step to do them.
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		if (!MainMenu.isTablet ()) {
			GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> ().ReturnAllToOriginalPositions ();
		}
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player1));


		#endregion
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;


		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// Targets card 26 from the deal above; cardId is reused after the loop for the discard
		// entry and again in DoImmAction11_1.
		int cardId = 26;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;
		if (handController is SmallScreenHandController) {
			card = handController.cards [2].GetComponent<HandCardController> ();
		}

		// Same three-part wait as the other lessons. The camera was just animated to Player1
		// without a zoom, so normally only the card play holds it here.
		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null;
		}

		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		DiscardsController ds = player1Discards.GetComponent<DiscardsController> ();
		ds.AddCard (cardId, true);
		card.playedDuringTutorial = false;

		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}


	/// <summary>
	/// Resolves Leadoff by running PlayCard on card 26 for Player1 under NormalPlay; no unzoom or
	/// camera move comes first.
	/// </summary>
	IEnumerator DoImmAction11_1 () {


		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Your first batter gets a single to start off the game. There is no defense against a Leadoff hit, but each team only gets one opportunity to get one - on their first card played.";

		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomLeft);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(26, GameControlScript.Players.Player1, true, false));

		nextButton.GetComponent<Button> ().interactable = true;
	}


	/// <summary>
	/// Sets up the Quick Eye lesson with no pawns on either board and card 2 alone on Player2's
	/// discard pile, making it Player2's last played card.
	/// </summary>
	IEnumerator DoImmAction12 () {

		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "Quick Eye: Provides an automatic hit if the last card the opponent played was a Cyborg. The Home team has just played a ROOKIE Cyborg.";


		#region Setup the Scenario

		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player1FirstBasePawn.GetComponent<PawnController>().Hide ();
		player1HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player1SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player1ThirdBasePawn.GetComponent<PawnController> ().Hide ();
		player2FirstBasePawn.GetComponent<PawnController> ().Hide ();
		player2HomePlatePawns.GetComponent<HomePlatePawnController> ().ClearAllPawns ();
		player2SecondBasePawn.GetComponent<PawnController> ().Hide ();
		player2ThirdBasePawn.GetComponent<PawnController> ().Hide ();

		player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		player1Deck.GetComponent<DeckController> ().BuildDeck ();
		player1Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 16, 18, 21, 26, 27, 30 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[] { 18, 21, 27, 30, 26, 100 });

		player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		player2Deck.GetComponent<DeckController> ().BuildDeck ();
		// Card 2 is removed from Player2's deck but not dealt to the hand, while 4 is dealt; card
		// 2 goes to the discard pile below instead.
		player2Deck.GetComponent<DeckController> ().RemoveCards (new int[] { 1, 2, 3, 4, 8,14 });
		GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[] { 1, 4, 3,8, 14 });

		player2Discards.GetComponent<DiscardsController> ().AddCard (2, true);


		// The camera ends on Player2 with no zoom, so DoImmAction12_1 moves it back to Player1 but
		// has nothing to unzoom.
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player2));
		nextButton.GetComponent<Button> ().interactable = true;


		#endregion
		if (!MainMenu.isTablet ()) {
			GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> ().ReturnAllToOriginalPositions ();
		}
	}


	/// <summary>
	/// Waits for card 100 on Player1's board, first moving the camera back from Player2.
	/// </summary>
	IEnumerator DoImmAction12_1 () {


		nextButton.GetComponent<Button> ().interactable = false;
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		yield return StartCoroutine (cameraController.GetComponent<CameraController> ().AnimateToPlayer (GameControlScript.Players.Player1));
		tutorialText.GetComponentInChildren<Text>().text = "You see an opportunity to score an easy run. Play your BIG MO card to take advantage of his Immediate Action.";
		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomRight);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.TutorialCardMove;
		gameControl.GetComponent<GameControlScript> ().activeTeam = GameControlScript.Players.Player1;


		HandController handController = GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		int cardId = 100;
		HandCardController card = handController.GetCard (cardId);
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = true;
		if (handController is SmallScreenHandController) {
			card = handController.cards [2].GetComponent<HandCardController> ();
		}

		while (cameraController.GetComponent<CameraController> ().displayShown != CameraController.Display.Field || cameraController.GetComponent<CameraController> ().playerShown != GameControlScript.Players.Player1 || !card.playedDuringTutorial) {
			yield return null;
		}

		// Cleanup clears each flag once and logs card 100 to Player1's discards, then returns to
		// Tutorial and starts Advance.
		card.GetComponent<DeckCardDrag> ().tutorialStepTarget = false;
		card.playedDuringTutorial = false;
		DiscardsController ds = player1Discards.GetComponent<DiscardsController> ();
		ds.AddCard (cardId, true);



		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.Tutorial;
		StartCoroutine (Advance ());
	}


	/// <summary>
	/// Resolves Quick Eye by running PlayCard on card 100 for Player1 under NormalPlay; the next
	/// button returns only after PlayCard finishes.
	/// </summary>
	IEnumerator DoImmAction12_2 () {


		nextButton.GetComponent<Button> ().interactable = false;
		tutorialText.GetComponentInChildren<Text>().text = "The Quick Eye Home Run scores a run, after which his two threatened singles are placed. There is no defense against a Quick Eye hit.";

		if (!MainMenu.isTablet ()) {
			SetTutorialPanelPosition (TutorialControl.TutorialPanelPosition.BottomLeft);
		}
		gameControl.GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.NormalPlay;
		yield return StartCoroutine(gameControl.GetComponent<GameControlScript>().PlayCard(100, GameControlScript.Players.Player1, true, false));

		nextButton.GetComponent<Button> ().interactable = true;
	}
}
