/*
 * Each frame while the free agent display is up in a buy or send-to-minors state, it shows a
 * banner naming the active team and the current buy round. Update deactivates the banner first and
 * reactivates it only when those conditions hold, so it disappears on the first frame they stop.
 */
using UnityEngine;

using UnityEngine.UI;

public class FreeAgentBuyRoundPromptController : MonoBehaviour {
	public GameObject buyRoundInfoPrompt;

	public GameObject mainCamera;
	public GameObject gameController;
	public GameObject player1Deck;
	public GameObject player2Deck;

    void Awake() {
		buyRoundInfoPrompt.gameObject.SetActive(false);	
	}

	void Start() {
		// On non-tablets, the banner is scaled about 1.6 times each way, moved 60 units left and
		// 250 units down, and switched to best-fit text.
		if (!MainMenu.isTablet ()) {
			// make sizing match Android player's phone size
			buyRoundInfoPrompt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (buyRoundInfoPrompt.GetComponent<RectTransform> ().rect.width * 1.59f, 
				buyRoundInfoPrompt.GetComponent<RectTransform> ().rect.height * 1.58f);
			Vector3 newPosition = new Vector3 (buyRoundInfoPrompt.transform.localPosition.x - 60, buyRoundInfoPrompt.transform.localPosition.y - 250, buyRoundInfoPrompt.transform.localPosition.z);
			buyRoundInfoPrompt.transform.localPosition = newPosition;
			buyRoundInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().resizeTextForBestFit = true;
		}
	}

	// Update is called once per frame
	void Update () {
		// show the free agent buy info prompt
		buyRoundInfoPrompt.gameObject.SetActive (false);
		if (mainCamera.GetComponent<CameraController> ().displayShown == CameraController.Display.FreeAgent) {
			if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
			    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy2 ||
			    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
			    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2) {
				buyRoundInfoPrompt.gameObject.SetActive (true);
				DeckController team;
				if (GetComponent<GameControlScript> ().activeTeam == GameControlScript.Players.Player1) {
					team = player1Deck.GetComponent<DeckController> ();
				} else {
					team = player2Deck.GetComponent<DeckController> ();
				}
				// numBuyRounds counts rounds across all players, so integer division by the player
				// count gives the team's round. For example, with 2 players, numBuyRounds 3 and
				// maxBuyRounds 6, the banner reads "Buy round 2 of 3". Solo AI is counted as two
				// players.
				int numPlayers = gameController.GetComponent<GameControlScript> ().numPlayers;
				if (gameController.GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.SoloAI) {
					numPlayers = 2;
				}
				buyRoundInfoPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().text = CardController.GetTeamDescription(team.team) + " - Buy round " +
					(((gameController.GetComponent<GameControlScript> ().numBuyRounds) / numPlayers) + 1) +
					" of " + gameController.GetComponent<GameControlScript> ().maxBuyRounds / numPlayers + ".";
			}
		}
	}
}
