/*
 * Shows or hides the send-to-minors prompt each frame and ends that phase once enough players have
 * been sent down. While the camera shows the free-agent display in a send-to-minors state, it
 * compares the purchased-players count with the sent-to-minors count. When they match, it moves to
 * ProcessingFreeAgentBuys and starts processing. Otherwise it tells the player how many more to
 * send. On non-tablets the prompt is also resized and raised once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeAgentSendToMinorsPromptController : MonoBehaviour {
	public GameObject freeAgentSendToMinorsPrompt;
	public GameObject mainCamera;
	public GameObject freeAgentPurchasedPlayersDeck;
	public GameObject freeAgentPlayersSentToMinorsDeck;
	public GameObject gameController;

	// Use this for initialization
	void Awake () {
		// The prompt starts hidden; Update decides each frame whether to show it.
		freeAgentSendToMinorsPrompt.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet()) {
			// On non-tablets the prompt becomes 1.69 times as wide and 1.58 times as tall, rises
			// 91.4 units, and its text is set to best-fit.
			freeAgentSendToMinorsPrompt.GetComponent<RectTransform>().sizeDelta = 
				new Vector2(freeAgentSendToMinorsPrompt.GetComponent<RectTransform>().rect.width*1.69f, freeAgentSendToMinorsPrompt.GetComponent<RectTransform>().rect.height*1.58f);
			Vector3 position = new Vector3 (freeAgentSendToMinorsPrompt.transform.localPosition.x,
				freeAgentSendToMinorsPrompt.transform.localPosition.y + 91.4f, freeAgentSendToMinorsPrompt.transform.localPosition.z);
			freeAgentSendToMinorsPrompt.transform.localPosition = position;
			freeAgentSendToMinorsPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
	}

	// Update is called once per frame
	void Update () {
		// The prompt is hidden first, so it stays visible only on frames where the checks below
		// show it again.
		freeAgentSendToMinorsPrompt.gameObject.SetActive (false);
		if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent) {
			if (GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors1 ||
			    GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentSendToMinors2) {
				if (freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController> ().cardCount ==
				    freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController> ().cardCount) {
					// The state changes before processing starts, so later frames no longer enter
					// this branch or call ProcessFreeAgentBuys again.
					GetComponent<GameControlScript> ().gameState = GameControlScript.GameStates.ProcessingFreeAgentBuys;
					gameController.GetComponent<GameControlScript>().ProcessFreeAgentBuys();
				} else {
					// The prompt is not shown while Player2 is the active team in a SoloAI game.
					if (gameObject.GetComponent<GameControlScript> ().gameType != GameTypeButton.GameTypes.SoloAI ||
						gameObject.GetComponent<GameControlScript> ().activeTeam != GameControlScript.Players.Player2) {
						freeAgentSendToMinorsPrompt.gameObject.SetActive (true);
						// The count still to send is purchased minus sent: with 3 purchased and 1
						// sent, the text asks for 2.
						freeAgentSendToMinorsPrompt.GetComponentInChildren<Text> ().text = "You must send " +
						(freeAgentPurchasedPlayersDeck.GetComponent<PurchasedPlayersDeckController> ().cardCount - freeAgentPlayersSentToMinorsDeck.GetComponent<SentToMinorsDeckController> ().cardCount) +
						" player(s) to the minors.";
					}
				}
			}
		}
	}
}
