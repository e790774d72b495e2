/*
 * Tests the AI's VisitorSave choice for player 2 with the score tied at 4 and shows a green check
 * or red X. ButtonPressed calls ClearBoards, then SetupTest, ExecuteTest and ProcessResults in
 * that order, all through the shared testPanel. Start calculates the AI's card values once, before
 * any run.
 */
using UnityEngine;

public class AITest4 : MonoBehaviour {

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
	/// Hides both markers. Player 1 gets one home-plate pawn, six discards and a built deck. Player
	/// 2 gets six discards and on-deck card 42. No hand cards are placed, and player 2's deck is
	/// not set here.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (4);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 16, 23, 114, 29,68, 120 });
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController> ().BuildDeck ();

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (4);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 79, 112, 67, 153, 119, 163 });
		panel.player2OnDeck.GetComponent<OnDeckController> ().AddCard (42, true);
	}

	/// <summary>
	/// Unlike the normal-play tests, this result is returned without being logged.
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
	/// Only OnDeckImproveExtraInningPosition shows the green check. Any other strategy shows the
	/// red X.
	/// </summary>
	public void ProcessResults (AIBestVisitorSavePlay bestPlay) {
		if ((bestPlay.strategy == AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition)) {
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
