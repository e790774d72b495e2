/*
 * Shows the discard-pinch-hitter prompt only while the camera shows the active team and that team
 * is in its own discard-on-deck state: the visiting team in VisitorDiscardOnDeck, the home team in
 * HomeDiscardOnDeck. Update hides the prompt every frame and shows it again when these conditions
 * hold.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiscardPinchHitterPromptController : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject discardPinchHitterPrompt;
	public GameObject gameController;
	public GameObject player1OnDeck;
	public GameObject player2OnDeck;

	// Use this for initialization
	void Awake () {
		discardPinchHitterPrompt.gameObject.SetActive(false);
	}

	void Start () {
		if (!MainMenu.isTablet()) {
			// On non-tablet screens the prompt is enlarged to 1.4 times its width and 1.7 times
			// its height, moved 45 units right, and its text set to best fit.
			discardPinchHitterPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(discardPinchHitterPrompt.GetComponent<RectTransform>().rect.width * 1.4f, discardPinchHitterPrompt.GetComponent<RectTransform>().rect.height * 1.7f);
			Vector3 position = new Vector3(discardPinchHitterPrompt.transform.localPosition.x + 45, discardPinchHitterPrompt.transform.localPosition.y, discardPinchHitterPrompt.transform.localPosition.z);
			discardPinchHitterPrompt.transform.localPosition = position;
			discardPinchHitterPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
	}

	// Update is called once per frame
	void Update () {
		discardPinchHitterPrompt.gameObject.SetActive(false);
		CameraController camera = mainCamera.GetComponent<CameraController>();
		if (camera.isShowingActiveTeam()) {
				if (gameController.GetComponent<GameControlScript>().activeTeam == gameController.GetComponent<GameControlScript>().visitingTeam) {
					if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorDiscardOnDeck) {
						discardPinchHitterPrompt.gameObject.SetActive(true);
					}
				} else if (gameController.GetComponent<GameControlScript>().activeTeam == gameController.GetComponent<GameControlScript>().homeTeam) {
					if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeDiscardOnDeck) {
						discardPinchHitterPrompt.gameObject.SetActive(true);
					}
				}
		}
	}
}
