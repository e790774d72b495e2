/*
 * Checks which normal play the AI picks for player 2 with the score tied at 3 and no runners on
 * base, showing a green check or red X. ButtonPressed calls ClearBoards, then SetupTest,
 * ExecuteTest and ProcessResults in that order, using the shared testPanel. Start triggers the
 * AI's card value calculation once, before the first run.
 */
using UnityEngine;

public class AITest11 : MonoBehaviour {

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
	/// Sets Normal difficulty and hides both markers before placing the board. Player 1 gets a
	/// home-plate pawn, discards, a deck and on-deck card 21, but no hand cards. Player 2 holds
	/// only card 41 and has card 36 on deck.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		GameControlScript gameControl = panel.gameControl.GetComponent<GameControlScript> ();
		gameControl.aiDifficulty = GameControlScript.AIDifficulty.Normal;

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (3);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.HomeRun);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 95, 85, 29, 27, 177, 107 });
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		// The decks are filled through AddCards with listed ids, not built, so each holds exactly
		// the cards given here.
		panel.player1Deck.GetComponent<DeckController> ().AddCards (new int[]{18, 30, 23, 20, 16, 88, 28, 136 });
		panel.player1OnDeck.GetComponent<OnDeckController> ().AddCard (21, true);

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (3);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 39, 35, 44, 98, 110, 32 });
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[]{ 41 });
		panel.player2OnDeck.GetComponent<OnDeckController> ().AddCard (36, true);
		panel.player2Deck.GetComponent<DeckController> ().team = CardController.Teams.SanFrancisco;
		panel.player2Deck.GetComponent<DeckController> ().AddCards (new int[]{43, 45, 108, 31, 153, 172, 120});
	}
		
	/// <summary>
	/// The state, active team and game type are assigned each run right before GetBestNormalPlay.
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
	/// Card 41 with PinchHitToOnDeck passes. Card 41 with another strategy fails, and so does any
	/// other card.
	/// </summary>
	public void ProcessResults (AIBestPlay bestPlay) {
		HandCardController card = bestPlay.card.GetComponent<HandCardController> ();

		if ((card.cardId == 41) && (bestPlay.strategy == AIBestPlay.Strategies.PinchHitToOnDeck)) {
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
