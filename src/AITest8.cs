/*
 * Runs one scripted check of the AI's normal-play choice. Both players get explicit deck, hand and
 * discard contents. Player 1 also gets runners on first and third plus two home plate pawns.
 * ExecuteTest queries the AI as player 2 in normal play, and ProcessResults passes only if the AI
 * picks card 93 with the HomeRun strategy. Start computes card values once; ButtonPressed enforces
 * the order clear, set up, execute, check.
 */
using UnityEngine;

public class AITest8 : MonoBehaviour {
		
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
		// Unlike AITest6, the decks are filled card by card with AddCards rather than by
		// BuildDeck.
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		
		// Clear the check and x marks
		greenCheck.SetActive(false);
		redX.SetActive(false);
		
		panel.player1Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(1);					
		// Runners are shown on first and third base; second base stays hidden from ClearBoards.
		panel.player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1ThirdBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.None);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);
		panel.player1HomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(CardController.Speed.Average, CardController.HitTypes.HomeRun);
		panel.player1Discards.GetComponent<DiscardsController>().AddCards(new int[] { 79, 18, 87, 71, 83 });
		panel.player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
		panel.player1Deck.GetComponent<DeckController>().AddCards(new int[] { 19, 29, 17, 21, 16, 22, 25, 28, 30 });		
		// Hands are not among the panel's fields, so they are reached through
		// LayoutManager.GetHand on the game control object.
		panel.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 27 });
					
		panel.player2Scoreboard.GetComponent<ScoreIndicatorController>().SetScore(3);
		panel.player2Discards.GetComponent<DiscardsController>().AddCards(new int[] { 50, 46, 58, 78 });
		panel.gameControl.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 52, 93 });						
		panel.player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
		panel.player2Deck.GetComponent<DeckController>().AddCards(new int[] { 58, 56, 60, 167, 47, 65, 55, 85, 59 });
	}
	
	public AIBestPlay ExecuteTest()
	{
		AITestPanel panel = testPanel.GetComponent<AITestPanel>();
		AIBestPlay bestPlay = new AIBestPlay();
		GameControlScript controller = panel.gameControl.GetComponent<GameControlScript>(); 					
		AI ai = panel.gameControl.GetComponent<AI>(); 
		
		
		// The state is switched to NormalPlay with player 2 active before GetBestNormalPlay is
		// called.
		controller.gameState = GameControlScript.GameStates.NormalPlay;					
		controller.activeTeam = GameControlScript.Players.Player2;
		controller.gameType = GameTypeButton.GameTypes.SoloAI;
		bestPlay = ai.GetBestNormalPlay();
		
		// bestPlay.card is dereferenced here and again in ProcessResults, so the AI must return a
		// play that carries a card.
		Debug.Log("Best AI Play - cardId = " + bestPlay.card.GetComponent<HandCardController>().cardId + " strategy = "+ bestPlay.strategy);
		
		return bestPlay;
	}
	
	public void ProcessResults(AIBestPlay bestPlay)
	{
		// Both conditions must hold. The right card with another strategy, or HomeRun with another
		// card, counts as a failure.
		if ((bestPlay.card.GetComponent<HandCardController>().cardId == 93) && (bestPlay.strategy == AIBestPlay.Strategies.HomeRun))			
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
		
		panel.ClearBoards();
		SetupTest();
		AIBestPlay bestPlay = ExecuteTest();
		ProcessResults(bestPlay);
		
	}
}
