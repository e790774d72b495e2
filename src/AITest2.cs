/*
 * Tests the AI's normal play for player 2, who leads 4 to 1, along with a follow-up clone choice,
 * and shows a green check or red X. ButtonPressed calls ClearBoards, SetupTest, ExecuteTest and
 * ProcessResults in order, all through the shared testPanel. When the chosen card's offensive
 * immediate action is Cloning, ExecuteTest also asks the AI for a clone target. Start calculates
 * the AI's card values once, before any run.
 */
using UnityEngine;

public class AITest2 : MonoBehaviour {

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
	/// Hides both markers and lays out the board. Player 1 has fast runners on first and third and
	/// one home-plate pawn, holds card 120 and has card 21 on deck. Player 2 has runners on first
	/// and second, discards 79, 112, 67 and 153, and holds cards 119 and 163. Both decks are built
	/// after their team is set.
	/// </summary>
	public void SetupTest () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel> ();

		greenCheck.SetActive (false);
		redX.SetActive (false);

		panel.player1Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (1);
		panel.player1ThirdBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		panel.player1FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController> ().AddPawn (CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 16, 23, 114, 29,68});
		panel.player1Deck.GetComponent<DeckController> ().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController> ().BuildDeck ();
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ().AddCards (new int[]{ 120 });
		panel.player1OnDeck.GetComponent<OnDeckController> ().AddCard (21, true);

		panel.player2Scoreboard.GetComponent<ScoreIndicatorController> ().SetScore (4);
		panel.player2FirstBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Fast, CardController.HitTypes.None);
		panel.player2SecondBasePawn.GetComponent<PawnController> ().Show (CardController.Speed.Average, CardController.HitTypes.None);
		panel.player2Discards.GetComponent<DiscardsController> ().AddCards (new int[]{ 79, 112, 67, 153 });
		panel.player2Deck.GetComponent<DeckController> ().team = CardController.Teams.Boston;
		panel.player2Deck.GetComponent<DeckController> ().BuildDeck ();
		panel.gameControl.GetComponent<LayoutManager>().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ().AddCards (new int[]{ 119, 163 });
	}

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

		// The chosen card's id is looked up in the card dictionary. Only when its offensive
		// immediate action is Cloning is bestClone replaced by GetBestCloneAction's answer;
		// otherwise it keeps whatever GetBestNormalPlay returned.
		CardDictionaryController cardDictionary = panel.cardDictionary.GetComponent<CardDictionaryController>();
		if (cardDictionary.GetOffensiveImmediateActionType (aiBestPlay.card.GetComponent<HandCardController> ().cardId) == CardController.OffensiveImmediateActionType.Cloning) {
			aiBestPlay.bestClone = ai.GetBestCloneAction ();
		}
		Debug.Log ("Best AI Play - cardId = " + aiBestPlay.card.GetComponent<HandCardController> ().cardId + " strategy = " + aiBestPlay.strategy + " bestClone = " + aiBestPlay.bestClone);
		return aiBestPlay;
	}

	/// <summary>
	/// All three must hold: card 163, HomeRunToHomePlate, and a clone of 67 or 153. For example,
	/// 163 with HomeRunToHomePlate and clone 67 passes, while a clone of 79 fails.
	/// </summary>
	public void ProcessResults (AIBestPlay bestPlay) {
		HandCardController card = bestPlay.card.GetComponent<HandCardController> ();

		if ((card.cardId == 163) && (bestPlay.strategy == AIBestPlay.Strategies.HomeRunToHomePlate) &&
			((bestPlay.bestClone == 67) || (bestPlay.bestClone == 153))) {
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
