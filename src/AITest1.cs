/*
 * Stages a fixed board position, asks the AI for player 2's best normal play, and marks the
 * outcome with a green check or a red X. ButtonPressed drives each run: it calls the panel's
 * ClearBoards, then SetupTest, ExecuteTest and ProcessResults in that order. All of these reach
 * the board through the same testPanel object. Start asks the AI to calculate card values once,
 * before any button press can run the test.
 */
using UnityEngine;

public class AITest1 : MonoBehaviour {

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
	/// Hides both result markers first so an earlier run's outcome does not stay on screen. It then
	/// places player 1 at a score of 2 with a runner on third and player 2 at 3 with runners on
	/// first and third, and gives each side discards, a deck, a hand and an on-deck card.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (2);
		panel.player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 161, 179, 176, 28, 30 });
		// The team is assigned before BuildDeck is called, so it is already set when the deck is
		// built.
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController> ().BuildDeck ();
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[]{ 21 });
		panel.player1OnDeck.GetComponent<OnDeckController> ().AddCard (151, true);

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (3);
		panel.player2ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		panel.player2FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 37, 45, 172, 174, 177 });
		panel.player2Deck.GetComponent<DeckController> ().team = CardController.Teams.Boston;
		panel.player2Deck.GetComponent<DeckController> ().BuildDeck ();
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[]{ 155 });
		panel.player2OnDeck.GetComponent<OnDeckController> ().AddCard (178, true);
	}

	/// <summary>
	/// The game state, active team and game type are written on every run just before the AI query,
	/// making player 2 the side whose play is chosen.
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
	/// Both conditions must hold. Card 155 with PinchHitToOnDeck shows the green check, while card
	/// 155 with any other strategy, or any other card, shows the red X.
	/// </summary>
	public void ProcessResults (AIBestPlay bestPlay) {
		HandCardController card = bestPlay.card.GetComponent<HandCardController> ();
		if ((card.cardId == 155) && (bestPlay.strategy == AIBestPlay.Strategies.PinchHitToOnDeck)) {
			Debug.Log ("Test Passed");
			greenCheck.SetActive (true);
		} else {
			Debug.Log ("Test Failed");
			redX.SetActive (true);
		}
	}

	/// <summary>
	/// SetupTest runs after ClearBoards, so the scenario is placed on the panel after that call
	/// rather than before it.
	/// </summary>
	public void ButtonPressed () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();
		panel.ClearBoards ();
		SetupTest ();
		AIBestPlay returnVal = ExecuteTest ();
		ProcessResults (returnVal);
	}
}
