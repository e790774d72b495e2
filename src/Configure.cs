/*
 * Runs the game-setup screen that shares the main menu's scene. Start adapts the layout when
 * MainMenu.isTablet reports a screen under six inches diagonal, then hides the screen;
 * MainMenu.StartBtn shows it again after the camera pans over. MainMenuBtn makes the trip back: it
 * hides the setup panels at once and asks MainMenuCameraController to pan to the main menu. That
 * controller calls EnableMainMenuUI only when the camera arrives, so the main menu stays hidden
 * during the pan.
 */
using UnityEngine;
using UnityEngine.UI;
using BballGlobalsAndUtils;

public class Configure : MonoBehaviour {

	/// <summary>
	/// Each field is a scene object set in the Inspector. The methods call GetComponent on them
	/// without null checks, so every one must be assigned.
	/// </summary>
	public GameObject mainCamera;
	public GameObject mainMenuUI;
	public GameObject mainMenuToolbarUI;
	public GameObject configureUI;
	public GameObject configureToolbarUI;
	public GameObject audioSource;
	public GameObject headerText;
	public GameObject numPlayersLabel;
	public GameObject numPlayersButton;
	public GameObject gameTypeLabel;
	public GameObject gameTypeButton;
	public GameObject whatIsGameTypeButton;
	public GameObject player1TeamLabel;
	public GameObject player1TeamButton;
	public GameObject difficultyLabel;
	public GameObject difficultyButton;
	public GameObject player2TeamLabel;
	public GameObject player2TeamButton;
	public GameObject skipSeasonButton;
	public GameObject configurePanel;
	public GameObject configureOuterPanel;
	public GameObject returnToMainMenuButton;
	public GameObject startButton;
	public GameObject soloGameHelpDialog;
	public GameObject soloGameHelpHeader;
	public GameObject soloGameHelpText;
	public GameObject hotSeatGameHelpDialog;
	public GameObject hotSeatGameHelpHeader;
	public GameObject hotSeatGameHelpText;
	public GameObject buyBoardgamePanel;
	public GameObject selectExpansionsPanel;

	/// <summary>
	/// Button handler. The setup UI and the add-on selection panel are turned off before the pan
	/// starts, so none of their controls stay visible while the camera moves.
	/// </summary>
	public void MainMenuBtn() {
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
		configureUI.gameObject.SetActive(false);
		selectExpansionsPanel.SetActive (false);
		configureToolbarUI.gameObject.SetActive (false);
		// The callback runs at the end of the MoveCamera coroutine, once the camera position
		// exactly equals the main-menu target.
		mainCamera.GetComponent<MainMenuCameraController> ().AnimateToMainMenu (EnableMainMenuUI);
	}

	/// <summary>
	/// Shows the main menu and its toolbar; it is the callback handed to AnimateToMainMenu in
	/// MainMenuBtn.
	/// </summary>
	public void EnableMainMenuUI() {
		mainMenuUI.gameObject.SetActive (true);
		mainMenuToolbarUI.gameObject.SetActive (true);
	}

	// Use this for initialization
	void Start () {
		// Small screens only. Panels are widened with their height kept, and labels switch to
		// best-fit sizing so they shrink to fit rather than overflow.
		if (!MainMenu.isTablet ()) {
			// Width grows by 15 percent; for example, a 600-wide panel becomes 690.
			configurePanel.GetComponent<RectTransform> ().sizeDelta = new Vector2 (configurePanel.GetComponent<RectTransform> ().rect.width * 1.15f, configurePanel.GetComponent<RectTransform> ().rect.height);
			// The outer frame takes the inner panel's width plus 10 units, so it stays a little
			// wider than the panel it surrounds.
			configureOuterPanel.GetComponent<RectTransform> ().sizeDelta = new Vector2 (configurePanel.GetComponent<RectTransform> ().rect.width + 10, configurePanel.GetComponent<RectTransform> ().rect.height);
			// The buy panel is widened 1.9 times; for example, 400 becomes 760.
			buyBoardgamePanel.GetComponent<RectTransform> ().sizeDelta = new Vector2 (buyBoardgamePanel.GetComponent<RectTransform> ().rect.width * 1.9f, buyBoardgamePanel.GetComponent<RectTransform> ().rect.height);
			headerText.GetComponent<Text> ().resizeTextForBestFit = true;
			numPlayersLabel.GetComponent<Text> ().resizeTextForBestFit = true;
			numPlayersButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			gameTypeLabel.GetComponent<Text> ().resizeTextForBestFit = true;
			gameTypeButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			whatIsGameTypeButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			player1TeamLabel.GetComponent<Text> ().resizeTextForBestFit = true;
			player1TeamButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			player2TeamLabel.GetComponent<Text> ().resizeTextForBestFit = true;
			player2TeamButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			difficultyLabel.GetComponent<Text> ().resizeTextForBestFit = true;
			difficultyButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			skipSeasonButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			startButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			returnToMainMenuButton.GetComponentInChildren<Text> ().resizeTextForBestFit = true;
			soloGameHelpHeader.GetComponent<Text> ().resizeTextForBestFit = true;
			hotSeatGameHelpHeader.GetComponent<Text> ().resizeTextForBestFit = true;
			// Both help dialogs get 30 percent more width, and their body text doubles in size on
			// the next lines.
			soloGameHelpDialog.GetComponent<RectTransform> ().sizeDelta = new Vector2 (soloGameHelpDialog.GetComponent<RectTransform> ().rect.width * 1.3f, soloGameHelpDialog.GetComponent<RectTransform> ().rect.height);
			hotSeatGameHelpDialog.GetComponent<RectTransform>().sizeDelta = new Vector2 (hotSeatGameHelpDialog.GetComponent<RectTransform> ().rect.width * 1.3f, hotSeatGameHelpDialog.GetComponent<RectTransform> ().rect.height);
			soloGameHelpText.GetComponent<Text> ().fontSize = soloGameHelpText.GetComponent<Text> ().fontSize * 2;
			hotSeatGameHelpText.GetComponent<Text> ().fontSize = hotSeatGameHelpText.GetComponent<Text> ().fontSize * 2;
			// Only the y of offsetMin is replaced, with a fixed value and not a scaled one; x is
			// kept.
			soloGameHelpText.GetComponent<RectTransform> ().offsetMin = new Vector2 (soloGameHelpText.GetComponent<RectTransform> ().offsetMin.x, -1081.32f);
			hotSeatGameHelpText.GetComponent<RectTransform> ().offsetMin = new Vector2 (hotSeatGameHelpText.GetComponent<RectTransform> ().offsetMin.x, -567.2f);
			// GetComponentsInChildren reaches nested children too, so every Text anywhere under
			// the buy panel gets best fit.
			Text[] panelTextComponents = buyBoardgamePanel.GetComponentsInChildren<Text> ();
			foreach (Text panelTextChild in panelTextComponents) {
				panelTextChild.resizeTextForBestFit = true;
			}
		}
		// This runs after the resizing because GetComponentInChildren and GetComponentsInChildren
		// skip inactive objects by default. If any of the objects above sit under these panels,
		// hiding the panels first would make those lookups miss.
		configureUI.gameObject.SetActive(false);
		configureToolbarUI.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
