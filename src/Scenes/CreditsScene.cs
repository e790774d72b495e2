/*
 * Builds the credits scene in code with the SceneKit helpers: an orthographic camera, an audio
 * object, an event system and a canvas. A CreditsPanelController is placed on a 1400 by 1000
 * panel. It is handed its two timing values, the audio object, the seven credit panels, the three
 * link buttons and the toolbar. Every object it later works with exists and is wired before the
 * scene runs. The panels are left inactive and the link buttons non-interactable, and nothing in
 * this builder turns them back on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The credits: seven panels that fade in and out one after another, the board game and sound
/// artist links, and a toolbar back to the main menu.
/// </summary>
public static class CreditsScene
{
	public static void Build()
	{
		// The camera sits at z -939.7 with an orthographic size of 384, so the view is 768 world
		// units tall; SplashIntroScene sets up its camera with the same values.
		GameObject mainCamera = SceneKit.Make("Main Camera", null, new Vector3(0, 0, -939.7f));
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 384;

		GameObject audioSource = SceneKit.Make("Audio", null);
		audioSource.AddComponent<AudioSource>();
		// SceneKit.Clips uses reflection to fill each public AudioClip field of Audio with a blank
		// half-second clip named after that field, so these fields do not start out null.
		SceneKit.Clips(audioSource.AddComponent<Audio>());

		SceneKit.Make("EventSystem", null).AddComponent<EventSystem>();

		GameObject canvas = SceneKit.Panel("Canvas", null, 2048, 1536);
		canvas.AddComponent<Canvas>();

		GameObject creditsPanel = SceneKit.Panel("CreditsPanel", canvas, 1400, 1000);
		CreditsPanelController controller = creditsPanel.AddComponent<CreditsPanelController>();
		controller.displayTime = 5f;
		controller.fadeSpeed = 1.5f;
		// The controller receives the GameObject, not the AudioSource component on it.
		controller.audioSource = audioSource;

		// Panels 4 and 5 are shown together, one above the other.
		string[] headers = { "You have won the All-Star Game!", "Game design", "Programming", "Sound", "Art", "Special thanks", "Thanks for playing" };
		// The texts pair with the headers by index, and the loop below reads indices 0 to 6 from
		// both, so each array must keep seven entries or the loop throws IndexOutOfRangeException.
		string[] texts = {
			"Now meet the team behind the game.",
			"Based on the baseball card board game.",
			"Written for tablets and phones with Unity.",
			"Sound effects by SoundClick.com",
			"Card art and board by the game's artists.",
			"To everyone who tested the game.",
			"There is a board game of this game too."
		};
		// The array length and the loop bound are both written as 7 and must change together.
		controller.creditPanels = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			// Panels 4 and 5 get a height of 400 and the rest 800, so panel 4 is 1200 by 400 and
			// panel 3 is 1200 by 800.
			GameObject panel = SceneKit.Panel("CreditPanel" + i, creditsPanel, 1200, i == 4 || i == 5 ? 400 : 800);
			panel.AddComponent<Image>();
			SceneKit.Label("Header", panel, headers[i]);
			SceneKit.Label("Text", panel, texts[i]);
			panel.AddComponent<FadeObjectInOut>();
			// The panel is deactivated only after its components and labels are added, so the
			// whole panel, children included, starts hidden.
			panel.SetActive(false);
			controller.creditPanels[i] = panel;
		}

		// The links stay off until the sequence reaches their panel.
		Button soundclickVisitButton = SceneKit.Button("SoundClickVisitButton", controller.creditPanels[3], "Visit SoundClick", null);
		// SceneKit.Button was given a null handler and so added no listener; the listener is
		// attached here because its target component only exists once it has been added to the
		// button's own object.
		CreditsSoundClickVisitButton soundclickVisit = soundclickVisitButton.gameObject.AddComponent<CreditsSoundClickVisitButton>();
		soundclickVisitButton.onClick.AddListener(soundclickVisit.ButtonPressed);
		soundclickVisitButton.interactable = false;
		// The controller is handed the button's GameObject rather than the Button component.
		controller.soundclickVisitButton = soundclickVisitButton.gameObject;

		// Both board game buttons sit on panel 6, the last panel in the sequence.
		Button buyGameButton = SceneKit.Button("BuyGameButton", controller.creditPanels[6], "Buy the board game", null);
		CreditsBoardGameBuyButton buyGame = buyGameButton.gameObject.AddComponent<CreditsBoardGameBuyButton>();
		buyGameButton.onClick.AddListener(buyGame.ButtonPressed);
		buyGameButton.interactable = false;
		controller.buyGameButton = buyGameButton.gameObject;

		Button visitGameButton = SceneKit.Button("VisitGameButton", controller.creditPanels[6], "Visit the board game", null);
		CreditsBoardGameVisitButton visitGame = visitGameButton.gameObject.AddComponent<CreditsBoardGameVisitButton>();
		visitGameButton.onClick.AddListener(visitGame.ButtonPressed);
		visitGameButton.interactable = false;
		controller.visitGameButton = visitGameButton.gameObject;

		// The toolbar is a direct child of the canvas, next to the credits panel and not inside
		// any credit panel, and it is left active.
		GameObject creditsToolbar = SceneKit.Panel("CreditsToolbar", canvas, 2048, 100);
		creditsToolbar.AddComponent<HorizontalLayoutGroup>();
		Button mainMenuButton = SceneKit.Button("MainMenuButton", creditsToolbar, "Main menu", null);
		CreditsMainMenuButton mainMenu = mainMenuButton.gameObject.AddComponent<CreditsMainMenuButton>();
		mainMenuButton.onClick.AddListener(mainMenu.ButtonPressed);
		// The controller receives the toolbar object itself; only the main menu button is placed
		// on it.
		controller.creditsToolbarUI = creditsToolbar;
	}
}
