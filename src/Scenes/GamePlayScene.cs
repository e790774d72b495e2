/*
 * Builds the gameplay scene on top of the objects that GameBoard.Build returns, then fetches
 * objects by name under "Canvas" and wires the settings Return button and a hidden rate-app dialog
 * to them. The lookups succeed only if the board creates objects with exactly these names, and a
 * missing one ends in a NullReferenceException. Shared game choices come through the GameSettings
 * object, which is either left over from the menu scene or created here first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game itself: the shared board, the settings Return button and the rate-app dialog. A direct
/// launch without the menu gets the settings the game assumes without one: a new two-player game,
/// Boston against Los Angeles.
/// </summary>
public static class GamePlayScene
{
	public static void Build()
	{
		// GameObject.Find matches only active objects by name, so an active "GameSettings" object
		// from the menu scene skips these defaults.
		if (GameObject.Find("GameSettings") == null) {
			GameSettings settings = SceneKit.Make("GameSettings", null).AddComponent<GameSettings>();
			settings.launchType = GameSettings.LaunchTypes.StartNew;
			settings.numPlayers = 2;
			settings.gameType = GameTypeButton.GameTypes.Hotseat;
			settings.player1team = CardController.Teams.Boston;
			settings.player2team = CardController.Teams.LosAngeles;
		}

		// The settings check runs before the board is built, so a GameSettings object already
		// exists by then.
		GameObject gameControl = GameBoard.Build();
		GameControlScript gameControlScript = gameControl.GetComponent<GameControlScript>();
		Transform canvas = GameObject.Find("Canvas").transform;
		GameObject settingsUI = canvas.Find("SettingsUI").gameObject;
		GameObject settingsToolbar = canvas.Find("SettingsToolbar").gameObject;

		// Transform.Find with a plain name searches only direct children, so ReturnButton must sit
		// directly under SettingsToolbar, and the slider and toggle directly under SettingsUI.
		GameObject returnButton = settingsToolbar.transform.Find("ReturnButton").gameObject;
		ReturnToGameButton returnToGame = returnButton.AddComponent<ReturnToGameButton>();
		returnToGame.audioVolumeSlider = settingsUI.transform.Find("VolumeSlider").gameObject;
		returnToGame.fastAnimationToggle = settingsUI.transform.Find("FastAnimationsToggle").gameObject;
		returnToGame.audioSource = gameControlScript.audioSource;
		returnToGame.settingsUI = settingsUI;
		returnToGame.toolbarUI = settingsToolbar;
		returnToGame.mainCamera = gameControlScript.mainCamera;
		returnToGame.settingsButton = gameControlScript.gamePlayMenu.GetComponent<GameplayMenu>().settingsButton;
		returnToGame.gameControl = gameControl;
		// The board creates the Button, and its listener is added here once the ReturnToGameButton
		// component exists.
		returnButton.GetComponent<Button>().onClick.AddListener(returnToGame.ButtonPressed);

		GameObject rateAppDialog = SceneKit.Panel("RateAppDialog", canvas.gameObject, 600, 300);
		RateAppDlg rateApp = rateAppDialog.AddComponent<RateAppDlg>();
		rateApp.rateAppDlg = rateAppDialog;
		rateApp.settingsRateAppBtn = settingsUI.transform.Find("RateAppButton").gameObject;
		SceneKit.Label("Text", rateAppDialog, "Enjoying the game? Please rate it.").gameObject.AddComponent<LayoutElement>();
		// The handlers are passed directly because rateApp already exists, so SceneKit.Button
		// attaches them itself.
		SceneKit.Button("YesButton", rateAppDialog, "Yes", rateApp.YesButtonPressed);
		SceneKit.Button("NoButton", rateAppDialog, "No", rateApp.NoButtonPressed);
		rateAppDialog.SetActive(false);
		// GetComponent returns null if the board lacks an EndOfGamePromptController, and this
		// assignment would then throw.
		gameControl.GetComponent<EndOfGamePromptController>().rateAppDlg = rateAppDialog;
	}
}
