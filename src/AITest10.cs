/*
 * Tests the AI's normal-play choice for player 2 in a tied position and shows a green check or red
 * X for the result. ButtonPressed runs ClearBoards, SetupTest, ExecuteTest and ProcessResults in
 * order, all through the shared testPanel. Start has the AI calculate card values once, before any
 * test can run. Unlike a built deck, each deck here holds only the listed card ids.
 */
using UnityEngine;

public class AITest10 : MonoBehaviour {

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
	/// Sets the AI difficulty to Normal and hides both markers. It then puts both players at a
	/// score of 1. Player 1 has all three bases filled and one home-plate pawn. Player 2 has a
	/// runner on first and holds cards 2 and 5.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		GameControlScript gameControl = panel.gameControl.GetComponent<GameControlScript> ();
		gameControl.aiDifficulty = GameControlScript.AIDifficulty.Normal;

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (1);
		panel.player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.HomeRun);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 29 });
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		// AddCards fills the deck with the single listed id instead of building one, so the deck's
		// contents are fixed for this scenario.
		panel.player1Deck.GetComponent<DeckController> ().AddCards (new int[]{ 16 });
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[]{ 19 });

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (1);
		panel.player2FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[] {});
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[]{ 2, 5 });
		panel.player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		panel.player2Deck.GetComponent<DeckController> ().AddCards (new int[]{ 60, 55 });
	}
		
	/// <summary>
	/// The game fields are set just before the AI query on each run, so the AI is asked for player
	/// 2's play in normal play.
	/// </summary>
	public AIBestPlay ExecuteTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();
		AIBestPlay aiBestPlay = new AIBestPlay ();

		GameControlScript gameControl = panel.gameControl.GetComponent<GameControlScript> ();
		gameControl.gameState = GameControlScript.GameStates.NormalPlay;
		gameControl.activeTeam = GameControlScript.Players.Player2;
		gameControl.gameType = GameTypeButton.GameTypes.SoloAI;

		AI ai = panel.gameControl.GetComponent<AI> ();
		aiBestPlay = ai.GetBestNormalPlay ();
		Debug.Log ("Best AI Play - cardId = " + aiBestPlay.card.GetComponent<HandCardController> ().cardId + " strategy = " + aiBestPlay.strategy);

		return aiBestPlay;
	}

	/// <summary>
	/// Card 5 with HomeRunToHomePlate shows the green check. Card 2, or card 5 with any other
	/// strategy, shows the red X.
	/// </summary>
	public void ProcessResults (AIBestPlay bestPlay) {
		HandCardController card = bestPlay.card.GetComponent<HandCardController> ();

		if ((card.cardId == 5) && (bestPlay.strategy == AIBestPlay.Strategies.HomeRunToHomePlate)) {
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
		AIBestPlay returnVal = ExecuteTest ();
		ProcessResults (returnVal);
	}
}
