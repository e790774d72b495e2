/*
 * Tests the AI's choice in the VisitorSave state for player 2, who trails 3 to 4, and shows a
 * green check or red X. ButtonPressed calls ClearBoards, then SetupTest, ExecuteTest and
 * ProcessResults in order through the shared testPanel. Start has the AI calculate card values
 * once, before any run. Only the strategy of the result is read, since this result type carries no
 * card that the test inspects.
 */
using UnityEngine;

public class AITest12 : MonoBehaviour {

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
	/// Sets Normal difficulty and hides both markers. Player 1 gets runners on first and second,
	/// three home-plate pawns, discards, on-deck card 21 and a three-card deck. Player 2 gets a
	/// runner on second, discards, on-deck card 144 and a five-card deck.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		GameControlScript gameControl = panel.gameControl.GetComponent<GameControlScript> ();
		gameControl.aiDifficulty = GameControlScript.AIDifficulty.Normal;

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (3);
		panel.player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Double);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 20, 146, 95, 29, 177,88 });
		panel.player1OnDeck.GetComponent<OnDeckController> ().AddCard (21, true);
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController> ().AddCards (new int[]{ 28, 105,158 });

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (4);
		panel.player2SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 110, 108, 35, 153, 41 });
		// Player 2's hand receives an empty list, so in this setup the on-deck card 144 is the
		// only player-2 card outside the deck and discards.
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[]{});
		panel.player2OnDeck.GetComponent<OnDeckController> ().AddCard (144, true);
		panel.player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		panel.player2Deck.GetComponent<DeckController> ().AddCards (new int[]{41, 103, 172, 32, 160});
	}

	/// <summary>
	/// The state is set to VisitorSave and GetBestVisitorSavePlay is called rather than the
	/// normal-play query. The log therefore reports only the strategy.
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
		Debug.Log ("Best AI Play - strategy = " + aiBestVisitorSavePlay.strategy);

		return aiBestVisitorSavePlay;
	}

	/// <summary>
	/// Only OnDeckPreserveWin passes. Any other strategy, including other on-deck ones, shows the
	/// red X.
	/// </summary>
	public void ProcessResults (AIBestVisitorSavePlay bestPlay) {
		if ((bestPlay.strategy == AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin)) {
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
