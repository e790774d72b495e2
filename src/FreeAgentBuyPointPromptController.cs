/*
 * Drives the free agent buy prompt each frame from the game state. While the free agent display is
 * up in a buy or send-to-minors state, it shows the prompt except on the AI's turn in solo games,
 * and enables Done only while buying. It offers Pass in the first buy state and writes the message
 * from pointsToSpend. When points cannot cover the cheapest free agent and cards were bought, it
 * moves the state on to the matching send-to-minors state; RefuseFreeAgentBuy makes that move on
 * request.
 */
using UnityEngine;

using UnityEngine.UI;

public class FreeAgentBuyPointPromptController : MonoBehaviour {
	public GameObject freeAgentBuyPointPrompt;

	public GameObject mainCamera;
	public GameObject freeAgentPurchasedPlayerDeck;
	/// <summary>
	/// Read but never changed in this class; it is compared with the cheapest free agent's cost
	/// each frame.
	/// </summary>
	public int pointsToSpend;
	public GameObject doneButton;
	public GameObject passButton;
	/// <summary>
	/// Set by PassFreeAgentBuy and cleared on every frame spent in FreeAgentBuy2. While it is set,
	/// the Pass button stays hidden in FreeAgentBuy1.
	/// </summary>
	public bool passed;

	public GameObject player1GamesWonIndicator;
	public GameObject player2GamesWonIndicator;

	/// <summary>
	/// In states other than the two buy states, only the text changes.
	/// </summary>
	public void RefuseFreeAgentBuy() {
		freeAgentBuyPointPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().text = "You are not buying any more free agents.";
		if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy1) {
			GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.FreeAgentSendToMinors1;
		} else if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
			GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.FreeAgentSendToMinors2;
		}
	}

	/// <summary>
	/// GameControlScript does the pass itself; the flag here only hides the Pass button.
	/// </summary>
	public void PassFreeAgentBuy() {
		GetComponent<GameControlScript> ().PassFreeAgentBuy();
		passed = true;
	}

    void Awake() {
		freeAgentBuyPointPrompt.gameObject.SetActive(false);
		
	}

	void Start() {
		// On non-tablets, the height is scaled by 1.3 with the width kept, the prompt is lowered
		// by 140 units, and the prompt and button texts switch to best-fit sizing.
		if (!MainMenu.isTablet ()) {
			// make sizing match Android player's phone size

			freeAgentBuyPointPrompt.GetComponent<RectTransform> ().sizeDelta = new Vector2 (freeAgentBuyPointPrompt.GetComponent<RectTransform> ().rect.width, freeAgentBuyPointPrompt.GetComponent<RectTransform> ().rect.height * 1.3f);
			Vector3 newInfoPromptPosition = new Vector3 (freeAgentBuyPointPrompt.transform.localPosition.x, freeAgentBuyPointPrompt.transform.localPosition.y - 140, freeAgentBuyPointPrompt.transform.localPosition.z);
			freeAgentBuyPointPrompt.transform.localPosition = newInfoPromptPosition;
			freeAgentBuyPointPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().resizeTextForBestFit = true;
			Button[] buttons = freeAgentBuyPointPrompt.GetComponentsInChildren<Button>();
			foreach (Button button in buttons) {
				button.GetComponentInChildren<UnityEngine.UI.Text> ().resizeTextForBestFit = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// show the free agent buy info prompt
		if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
			// Cleared here so that a pass made in the first buy state does not hide the button in
			// a later round.
			passed = false;
		}
		if (mainCamera.GetComponent<CameraController> ().displayShown == CameraController.Display.FreeAgent) {
			if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
			    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy2 ||
			    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
			    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2) {
				// The prompt is hidden only when the solo-AI game is on Player2's turn.
				if (GetComponent<GameControlScript> ().gameType != GameTypeButton.GameTypes.SoloAI ||
					GetComponent<GameControlScript> ().activeTeam != GameControlScript.Players.Player2) {
					freeAgentBuyPointPrompt.gameObject.SetActive (true);
				} else {
					freeAgentBuyPointPrompt.gameObject.SetActive (false);
				}
				if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy1 ||
				    GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy2) {
					doneButton.GetComponent<Button> ().interactable = true;
				} else {
					doneButton.GetComponent<Button> ().interactable = false;
				}

				// Only two player games can pass
				if (GetComponent<GameControlScript> ().numPlayers == 2 ||
					GetComponent<GameControlScript> ().gameType == GameTypeButton.GameTypes.SoloAI) {
					if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy1 &&
						passed == false) {
						passButton.gameObject.SetActive (true);
						passButton.gameObject.GetComponent<Button> ().interactable = true;
						if (freeAgentPurchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController> ().cardCount != 0) {
							passButton.gameObject.GetComponent<Button> ().interactable = false;
						}
					} else {
						passButton.gameObject.SetActive (false);
					}
				} else {
					passButton.gameObject.SetActive (false);
				}
				// For example, 5 points with the cheapest agent at 3 shows the points left; if the
				// cheapest agent costs 6, the "cannot buy" branch runs.
				if (pointsToSpend >= GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().GetLowestCostFreeAgent()) {
					freeAgentBuyPointPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().text = "You have " + pointsToSpend + " buy points left to spend.";
				}
				else {
					freeAgentBuyPointPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().text = "You cannot buy any more free agents.";
					// If nothing was bought, the state is left for the player to end with Done;
					// otherwise the else-ifs move straight on to sending to the minors.
					if (freeAgentPurchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController> ().cardCount == 0)
					{
						freeAgentBuyPointPrompt.GetComponentInChildren<UnityEngine.UI.Text> ().text = "You cannot buy any free agents.\nPress the I'm done' button to continue";
					}
					else if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy1)
					{
						GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.FreeAgentSendToMinors1;
					}
					else if (GetComponent<GameControlScript> ().gameState == GameControlScript.GameStates.FreeAgentBuy2)
					{
						GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.FreeAgentSendToMinors2;
					}
				}
			} else {
				freeAgentBuyPointPrompt.gameObject.SetActive (false);
			}
		} else {
			freeAgentBuyPointPrompt.gameObject.SetActive (false);
		}
	}
}
