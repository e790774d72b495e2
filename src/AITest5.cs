/*
 * Tests the AI's VisitorSave choice for player 2 in a 4 to 4 tie and shows a green check or red X.
 * ButtonPressed calls ClearBoards, then SetupTest, ExecuteTest and ProcessResults in order,
 * sharing the board through testPanel. Start asks the AI to calculate card values once, before any
 * run. The result's strategy is the only thing checked.
 */
using UnityEngine;

public class AITest5 : MonoBehaviour {

	public GameObject greenCheck;
	public GameObject redX;
	public GameObject testPanel;

	// Use this for initialization
	void Start () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();
		AI ai = panel.gameControl.GetComponent<AI> ();
		ai.CalculateCardValues ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Hides both markers. Player 1 gets all three bases filled, two home-plate pawns, six discards
	/// and a built Los Angeles deck. Player 2 gets six discards and on-deck card 178, with no hand
	/// cards and no deck set here.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (4);
		panel.player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 32, 23, 114, 29,68, 36 });
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController> ().BuildDeck ();

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (4);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 79, 112, 67, 153, 119, 163 });
		panel.player2OnDeck.GetComponent<OnDeckController> ().AddCard (178, true);
	}

	/// <summary>
	/// The state, active team and game type are assigned on each run just before
	/// GetBestVisitorSavePlay. The result is returned unlogged.
	/// </summary>
	public AIBestVisitorSavePlay ExecuteTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();
		AIBestVisitorSavePlay aiBestVisitorSavePlay = new AIBestVisitorSavePlay ();

		GameControlScript gameControl = panel.gameControl.GetComponent<GameControlScript> ();
		gameControl.gameState = GameControlScript.GameStates.VisitorSave;
		gameControl.activeTeam = GameControlScript.Players.Player2;
		gameControl.gameType = GameTypeButton.GameTypes.SoloAI;

		AI ai = panel.gameControl.GetComponent<AI> ();
		aiBestVisitorSavePlay = ai.GetBestVisitorSavePlay ();

		return aiBestVisitorSavePlay;
	}

	/// <summary>
	/// Only OnDeckPreserveTie passes. For example, OnDeckPreserveWin or
	/// OnDeckImproveExtraInningPosition would show the red X.
	/// </summary>
	public void ProcessResults (AIBestVisitorSavePlay bestPlay) {
		if ((bestPlay.strategy == AIBestVisitorSavePlay.Strategies.OnDeckPreserveTie)) {
			Debug.Log ("Test Passed");
			greenCheck.SetActive (true);
		} else {
			Debug.Log ("Test Failed");
			redX.SetActive (true);
		}
	}

	public void ButtonPressed () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();
		panel.ClearBoards ();
		SetupTest ();
		AIBestVisitorSavePlay returnVal = ExecuteTest ();
		ProcessResults (returnVal);
	}
}
