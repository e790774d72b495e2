/*
 * Refreshes a HUD summary of the opponent's board from the live game objects each time Adjust is
 * called: the score digits, the player type of the opponent's top discard, which bases are
 * occupied and in what color, and the home plate indicators. Awake hides every indicator first, so
 * nothing shows until the first Adjust. Adjust must be run again after the board changes, because
 * Update does nothing.
 */
using UnityEngine;

public class HUDOpponentBoard : MonoBehaviour {
	public GameObject firstBaseIndicator;
	public GameObject secondBaseIndicator;
	public GameObject thirdBaseIndicator;
	public GameObject homePlateIndicators;

	public GameObject opponentFirstBasePawn;
	public GameObject opponentSecondBasePawn;
	public GameObject opponentThirdBasePawn;

	public GameObject opponentScoreboard;
	public GameObject scoreIndicator;

	public GameObject cardDictionary;
	public GameObject opponentDiscards;
	public GameObject playerTypeIndicator;
	public GameObject gameControl;

	public void Adjust ()
	{
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController> ();
		
		//score
		scoreIndicator.GetComponent<HUDScoreboard> ().SetScore (opponentScoreboard.GetComponent<ScoreIndicatorController> ().score);
		
		//pitch card
		if (gameControl.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningStart
              && gameControl.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningVisitor
              && gameControl.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningHome) {
			// Reached only outside the three extra-inning states; in those states the player type
			// indicator is hidden instead.
			DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController> ();
			int topDiscardId = opponentDiscardsController.GetTopCardId ();
			// An id of 0 or below hides the indicator; a positive id such as 12 shows the player
			// type that the card dictionary returns for card 12.
			if (topDiscardId > 0) {
				playerTypeIndicator.gameObject.SetActive (true);
				GetComponent<HUDPlayerType> ().SetPlayerType (cardDictionaryController.GetPlayerType (topDiscardId));
			} else {
				playerTypeIndicator.gameObject.SetActive (false);
			}
		} else {
			playerTypeIndicator.gameObject.SetActive(false);
		}
		
		//bases
		if (opponentFirstBasePawn.activeInHierarchy) {
			firstBaseIndicator.gameObject.SetActive (true);
			// Each occupied base is shown in the same material color as the pawn standing on it.
			firstBaseIndicator.GetComponent<Renderer> ().material.color = opponentFirstBasePawn.GetComponent<Renderer> ().material.color;
		} else {
			firstBaseIndicator.gameObject.SetActive (false);
		}
		if (opponentSecondBasePawn.activeInHierarchy) {
			secondBaseIndicator.gameObject.SetActive (true);
			secondBaseIndicator.GetComponent<Renderer> ().material.color = opponentSecondBasePawn.GetComponent<Renderer> ().material.color;
		} else {
			secondBaseIndicator.gameObject.SetActive (false);
		}
		if (opponentThirdBasePawn.activeInHierarchy) {
			thirdBaseIndicator.gameObject.SetActive (true);
			thirdBaseIndicator.GetComponent<Renderer> ().material.color = opponentThirdBasePawn.GetComponent<Renderer> ().material.color;
		} else {
			thirdBaseIndicator.gameObject.SetActive (false);
		}
				
		// home plate indicators
		homePlateIndicators.GetComponent<HUDHomePlateIndicators> ().Adjust ();
	}
	
	/// <summary>
	/// Starts with all indicators hidden; this needs the referenced objects and the
	/// HUDHomePlateIndicators component to exist already at Awake.
	/// </summary>
	void Awake ()
	{
		firstBaseIndicator.gameObject.SetActive (false);
		secondBaseIndicator.gameObject.SetActive (false);
		thirdBaseIndicator.gameObject.SetActive (false);
		homePlateIndicators.GetComponent<HUDHomePlateIndicators> ().Disable ();
		playerTypeIndicator.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
