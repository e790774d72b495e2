/*
 * Holds references to the board objects the AI test scripts use for both players, along with the
 * game control and card dictionary objects. ClearBoards resets each side's discards, on-deck cards
 * and pawns, so every test starts from a bare board.
 */
using UnityEngine;

public class AITestPanel : MonoBehaviour {
	
	public GameObject gameControl;
	public GameObject cardDictionary;
	
	// Left side of the panel is "Home" Team
	public GameObject player2FirstBasePawn;					
	public GameObject player2SecondBasePawn;
	public GameObject player2ThirdBasePawn;
	public GameObject player1FirstBasePawn;
	public GameObject player1HomePlatePawns;
	public GameObject player2HomePlatePawns;
	public GameObject player1SecondBasePawn;
	public GameObject player1ThirdBasePawn;

	public GameObject player1Discards;
	public GameObject player2Discards;

	public GameObject player1Scoreboard;
	public GameObject player2Scoreboard;

	public GameObject player1OnDeck;
	public GameObject player2OnDeck;
 
 	public GameObject player1Deck;
	public GameObject player2Deck;
	
	/// <summary>
	/// Scoreboards, decks and hands are not reset here. The test scripts set scores and fill or
	/// delete deck and hand cards in their own SetupTest.
	/// </summary>
	public void ClearBoards()
	{
		player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
		player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
		
		player1OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		player2OnDeck.GetComponent<OnDeckController>().DeleteAllCards();
		
		player1FirstBasePawn.GetComponent<PawnController>().Hide();
		// Home plate holds several pawns, so it is cleared as a group rather than hidden like the
		// base pawns.
		player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1SecondBasePawn.GetComponent<PawnController>().Hide();
		player1ThirdBasePawn.GetComponent<PawnController>().Hide();
		
		player2FirstBasePawn.GetComponent<PawnController>().Hide();
		player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2SecondBasePawn.GetComponent<PawnController>().Hide();
		player2ThirdBasePawn.GetComponent<PawnController>().Hide();
	}
	
	// Use this for initialization
	void Start () {
		
	
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
