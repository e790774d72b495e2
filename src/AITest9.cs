/*
 * Checks the AI's normal-play choice in an early-game position. Setup first forces a one-player
 * solo game against the AI at Normal difficulty. It then empties both decks and hands, which
 * ClearBoards does not touch, and adds a small fixed set of cards for each side. ExecuteTest
 * queries the AI as player 2, and the test passes only if the AI picks card 167 with the HomeRun
 * strategy. Start computes card values once, before any run.
 */
using UnityEngine;

public class AITest9 : MonoBehaviour {
		
	public GameObject greenCheck;
	public GameObject redX;
	public GameObject testPanel;
		
	// Use this for initialization
	void Start () {
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		AI ai = panel.gameControl.GetComponent<AI>(); 					
		ai.CalculateCardValues();
	}
	
	// Update is called once per frame
	void Update () {
			
	}
	
	public void SetupTest()
	{
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		GameControlScript gameControl = panel.gameControl.GetComponent<GameControlScript>();
		LayoutManager layoutManager = panel.gameControl.GetComponent<LayoutManager>();
		
		// These game control fields are set directly, not through the setup buttons.
		gameControl.numPlayers = 1;
		gameControl.gameType = GameTypeButton.GameTypes.SoloAI;
		
		// Delete all cards so AI recognizes it's an early game
		panel.player1Deck.GetComponent<DeckController>().DeleteAllCards();
		panel.player2Deck.GetComponent<DeckController>().DeleteAllCards();
		
		// Hands are emptied as well, so the cards added below are the only ones in each hand.
		layoutManager.GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
		layoutManager.GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();
		
		// Tutorial is only the state during setup; ExecuteTest replaces it with NormalPlay before
		// the AI is queried.
		gameControl.gameState = GameControlScript.GameStates.Tutorial;
		gameControl.aiDifficulty = GameControlScript.AIDifficulty.Normal;
		
		// Clear the check and x marks
		greenCheck.SetActive(false);
		redX.SetActive(false);
		
		panel.player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(0);					
		// An empty array adds nothing, so both discard piles stay as ClearBoards left them.
		panel.player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { });
		panel.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		// Player 1 ends up with two deck cards and six in hand; player 2 gets the same counts
		// below.
		panel.player1Deck.GetComponent<DeckController>().AddCards(new int[] { 16, 29 });
		panel.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 28, 159, 22, 17, 30, 19 });
					
		panel.player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(0);
		panel.player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { });
		panel.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 59, 152, 65, 56, 167, 85 });						
		panel.player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		panel.player2Deck.GetComponent<DeckController>().AddCards(new int[] { 55, 60 });
	}
	
	public AIBestPlay ExecuteTest()
	{
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		AIBestPlay bestPlay = new AIBestPlay();
		GameControlScript controller = panel.gameControl.GetComponent<GameControlScript>(); 					
		AI ai = panel.gameControl.GetComponent<AI>(); 
		
		
		// NormalPlay with player 2 active is set right before GetBestNormalPlay, overriding the
		// Tutorial state from setup.
		controller.gameState = GameControlScript.GameStates.NormalPlay;					
		controller.activeTeam = GameControlScript.Players.Player2;
		controller.gameType = GameTypeButton.GameTypes.SoloAI;
		bestPlay = ai.GetBestNormalPlay();
		
		Debug.Log("Best AI Play - cardId = " + bestPlay.card.GetComponent<HandCardController>().cardId + " strategy = "+ bestPlay.strategy);
		
		return bestPlay;
	}
	
	public void ProcessResults(AIBestPlay bestPlay)
	{
		// Passes only when both the card id and the HomeRun strategy match.
		if ((bestPlay.card.GetComponent<HandCardController>().cardId == 167) && (bestPlay.strategy == AIBestPlay.Strategies.HomeRun))			
		{
			Debug.Log("Test Passed");
			greenCheck.SetActive(true);
		}
		else
		{
			Debug.Log("Test Failed");
			redX.SetActive(true);
		}
		
	}
	
	public void ButtonPressed()
	{
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		
		// The order is fixed: clear the board, set up, query, then mark the result.
		panel.ClearBoards();
		SetupTest();
		AIBestPlay bestPlay = ExecuteTest();
		ProcessResults(bestPlay);
		
	}
}
