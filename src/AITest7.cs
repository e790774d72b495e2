/*
 * Runs one scripted check of the AI's visitor-save decision. A button press clears the board, sets
 * up a fixed position, queries the AI on the shared game control object, and marks the result with
 * a green check or a red X. The setup matches AITest6 except that player 1 gets no home plate
 * pawn, and the expected strategy here is DeckImproveKeptInHand. Start has the AI compute card
 * values once, before the test can run.
 */
using UnityEngine;

public class AITest7 : MonoBehaviour {
		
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
		// Both marks are hidden first, so only the outcome of this run shows.
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		
		// Clear the check and x marks
		greenCheck.SetActive(false);
		redX.SetActive(false);
		
		panel.player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(4);
					
		panel.player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 16, 23, 114, 29, 68, 120 });
		// The team is set before BuildDeck runs on the same deck.
		panel.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController>().BuildDeck();
					
		panel.player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(4);
		panel.player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 79, 112, 67, 153, 119, 163 });				
	}
	
	public AIBestVisitorSavePlay ExecuteTest()
	{
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		AIBestVisitorSavePlay bestPlay = new AIBestVisitorSavePlay();
		GameControlScript controller = panel.gameControl.GetComponent<GameControlScript>(); 					
		AI ai = panel.gameControl.GetComponent<AI>(); 
		
		
		// Game state, active team and game type are set on the shared controller before the AI is
		// asked for its visitor-save play.
		controller.gameState = GameControlScript.GameStates.VisitorSave;					
		controller.activeTeam = GameControlScript.Players.Player2;
		controller.gameType = GameTypeButton.GameTypes.SoloAI;
		bestPlay = ai.GetBestVisitorSavePlay();
		
		return bestPlay;
	}
	
	public void ProcessResults(AIBestVisitorSavePlay bestPlay)
	{
		if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.DeckImproveKeptInHand)			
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
		
		// Clearing first keeps discards, on-deck cards and pawns from an earlier test out of this
		// position.
		panel.ClearBoards();
		SetupTest();
		AIBestVisitorSavePlay bestPlay = ExecuteTest();
		ProcessResults(bestPlay);
		
	}
}
