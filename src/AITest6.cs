/*
 * Runs one scripted check of the AI's visitor-save decision. A button press clears the board, sets
 * up a fixed position for both players, asks the AI on the shared game control object for its best
 * visitor-save play, and shows a green check or a red X. The test passes only when the AI picks
 * DeckImproveExtraInningPosition. Start has the AI compute card values once, before any button
 * press can run the test.
 */
using UnityEngine;
using UnityEngine.UI;

public class AITest6 : MonoBehaviour {
		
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
		// Both marks are hidden first, so only this run's result is visible.
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		
		// Clear the check and x marks
		greenCheck.SetActive(false);
		redX.SetActive(false);
		
		panel.player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(4);					
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
		panel.player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 16, 23, 114, 29, 68, 120 });
		// The team is assigned before BuildDeck runs on the same deck.
		panel.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController>().BuildDeck();
					
		panel.player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(4);
		panel.player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 79, 112, 67, 153, 119, 163 });				
	}
	
	public AIBestVisitorSavePlay ExecuteTest()
	{
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		// This fresh instance is overwritten by the AI's result, so its contents never reach the
		// caller.
		AIBestVisitorSavePlay bestPlay = new AIBestVisitorSavePlay();
		GameControlScript controller = panel.gameControl.GetComponent<GameControlScript>(); 					
		AI ai = panel.gameControl.GetComponent<AI>(); 
		
		
		// The state, active team and game type are written to the shared controller before
		// GetBestVisitorSavePlay is called. The query then runs with player 2 to act in a solo
		// game against the AI.
		controller.gameState = GameControlScript.GameStates.VisitorSave;					
		controller.activeTeam = GameControlScript.Players.Player2;
		controller.gameType = GameTypeButton.GameTypes.SoloAI;
		bestPlay = ai.GetBestVisitorSavePlay();
		
		return bestPlay;
	}
	
	public void ProcessResults(AIBestVisitorSavePlay bestPlay)
	{
		if (bestPlay.strategy == AIBestVisitorSavePlay.Strategies.DeckImproveExtraInningPosition)			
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
		
		// ClearBoards must come first, so that discards, on-deck cards and pawns left by an
		// earlier test do not leak into this position.
		panel.ClearBoards();
		SetupTest();
		AIBestVisitorSavePlay bestPlay = ExecuteTest();
		ProcessResults(bestPlay);
		
	}
}
