/*
 * Builds the opening scene in code. It makes a camera with a MainMenuCameraController and three
 * anchor objects, an audio object, a GameSettings object with default values, and one canvas that
 * carries the MainMenu, Configure and Settings components together. All screens, toolbars and
 * hidden dialogs are created first, and the block at the end then hands each component the objects
 * it works with. The button scripts reach one another only through those fields. A button whose
 * handler is a method of a component on that same button is made with a null handler and receives
 * its listener once that component has been added.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The first scene: the main menu, the match setup with its dialogs, and the settings.
/// </summary>
public static class SplashIntroScene
{
	public static void Build()
	{
		GameObject mainCamera = SceneKit.Make("Main Camera", null, new Vector3(0, 0, -939.7f));
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 384;
		// The controller sits on the camera object itself.
		MainMenuCameraController cameraController = mainCamera.AddComponent<MainMenuCameraController>();

		// The places the camera moves between
		GameObject anchors = SceneKit.Make("CameraAnchors", null);
		// The anchors lie on the x axis: the setup anchor 1200 units to the right of the main menu
		// anchor and the settings anchor 1200 units to the left.
		cameraController.mainMenu = SceneKit.Make("MainMenu", anchors, new Vector3(0, 0, 0));
		cameraController.config = SceneKit.Make("Config", anchors, new Vector3(1200, 0, 0));
		cameraController.settings = SceneKit.Make("Settings", anchors, new Vector3(-1200, 0, 0));
		// 4/3 is about 1.333, the same ratio as the 2048 by 1536 canvas built below.
		cameraController.targetAspect = 4f / 3f;
		cameraController.positionSpeed = 2400;

		GameObject audioSource = SceneKit.Make("Audio", null);
		audioSource.AddComponent<AudioSource>();
		SceneKit.Clips(audioSource.AddComponent<Audio>());

		// GamePlayScene looks for an object with exactly this name and creates its own defaults
		// only when none is found.
		GameObject gameSettings = SceneKit.Make("GameSettings", null);
		gameSettings.AddComponent<GameSettings>();

		SceneKit.Make("EventSystem", null).AddComponent<EventSystem>();

		GameObject canvas = SceneKit.Panel("Canvas", null, 2048, 1536);
		canvas.AddComponent<Canvas>();
		// MainMenu, Configure and Settings share the canvas object, and each is later given its
		// own references.
		MainMenu mainMenu = canvas.AddComponent<MainMenu>();
		Configure configure = canvas.AddComponent<Configure>();
		Settings settings = canvas.AddComponent<Settings>();

		// Main menu and its toolbar
		GameObject mainMenuUI = SceneKit.Panel("MainMenuUI", canvas, 600, 500);
		mainMenuUI.AddComponent<VerticalLayoutGroup>();
		// mainMenu exists at this point, so its StartBtn method is passed straight to
		// SceneKit.Button.
		Button startButton = SceneKit.Button("StartButton", mainMenuUI, "Start game", mainMenu.StartBtn);
		Button resumeButton = SceneKit.Button("ResumeButton", mainMenuUI, "Resume game", null);
		ResumeButton resume = resumeButton.gameObject.AddComponent<ResumeButton>();
		resumeButton.onClick.AddListener(resume.ButtonPressed);
		Button rulebookButton = SceneKit.Button("RulebookButton", mainMenuUI, "Rulebook", null);
		RulebookButton rulebook = rulebookButton.gameObject.AddComponent<RulebookButton>();
		rulebookButton.onClick.AddListener(rulebook.ButtonPressed);
		Button tutorialButton = SceneKit.Button("TutorialButton", mainMenuUI, "Tutorial", null);
		StartTutorialButton tutorial = tutorialButton.gameObject.AddComponent<StartTutorialButton>();
		tutorialButton.onClick.AddListener(tutorial.ButtonPressed);

		GameObject mainMenuToolbar = SceneKit.Panel("MainMenuToolbar", canvas, 2048, 100);
		mainMenuToolbar.AddComponent<HorizontalLayoutGroup>();
		Button settingsButton = SceneKit.Button("SettingsButton", mainMenuToolbar, "Settings", mainMenu.SettingsBtn);
		Button creditsButton = SceneKit.Button("CreditsButton", mainMenuToolbar, "Credits", mainMenu.CreditsBtn);
		Button addOnsButton = SceneKit.Button("AddOnsButton", mainMenuToolbar, "Add-ons", mainMenu.AddOnsBtn);

		// Match setup. The background panels are what the Start button hides: the game is launched
		// after that and still reads whether player 2's team button is active.
		GameObject configureUI = SceneKit.Panel("ConfigureUI", canvas, 1400, 1000);
		// The outer panel is 10 units wider and taller than the inner one (1010 by 900 against
		// 1000 by 890), which leaves a 5-unit border on each side.
		GameObject configureOuterPanel = SceneKit.Panel("ConfigureOuterPanel", configureUI, 1010, 900);
		configureOuterPanel.AddComponent<Image>();
		GameObject configurePanel = SceneKit.Panel("ConfigurePanel", configureOuterPanel, 1000, 890);
		configurePanel.AddComponent<Image>();
		Text headerText = SceneKit.Label("Header", configureUI, "Game setup");

		Text numPlayersLabel = SceneKit.Label("NumPlayersLabel", configureUI, "Players");
		// The button starts with the label "1", and the game type button with "vs AI".
		Button numPlayersButton = SceneKit.Button("NumPlayersButton", configureUI, "1", null);
		NumPlayersButton numPlayers = numPlayersButton.gameObject.AddComponent<NumPlayersButton>();
		numPlayersButton.onClick.AddListener(numPlayers.ButtonPushed);

		Text gameTypeLabel = SceneKit.Label("GameTypeLabel", configureUI, "Game type");
		Button gameTypeButton = SceneKit.Button("GameTypeButton", configureUI, "vs AI", null);
		GameTypeButton gameType = gameTypeButton.gameObject.AddComponent<GameTypeButton>();
		gameTypeButton.onClick.AddListener(gameType.ButtonPushed);
		Button whatIsThisButton = SceneKit.Button("WhatIsThisButton", configureUI, "What is this?", null);
		WhatIsThisButton whatIsThis = whatIsThisButton.gameObject.AddComponent<WhatIsThisButton>();
		whatIsThisButton.onClick.AddListener(whatIsThis.ButtonPressed);

		Text player1TeamLabel = SceneKit.Label("Player1TeamLabel", configureUI, "Your team");
		// Selector makes a 500 by 60 panel holding an empty Text. The TeamButton goes on that
		// panel, and its two arrow buttons become children after the Text.
		GameObject player1TeamButton = Selector("Player1TeamButton", configureUI);
		TeamButton player1Team = player1TeamButton.AddComponent<TeamButton>();
		SceneKit.Button("Next", player1TeamButton, ">", player1Team.IncrementButtonPressed);
		SceneKit.Button("Previous", player1TeamButton, "<", player1Team.DecrementButtonPressed);

		GameObject difficultyArea = SceneKit.Panel("DifficultyArea", configureUI, 800, 60);
		Text difficultyLabel = SceneKit.Label("DifficultyLabel", difficultyArea, "Difficulty");
		GameObject difficultyButton = Selector("DifficultyButton", difficultyArea);
		// The difficulty selector holds a NumBuyRoundsButton, and its + and - buttons call that
		// component's increment and decrement.
		NumBuyRoundsButton numBuyRounds = difficultyButton.AddComponent<NumBuyRoundsButton>();
		SceneKit.Button("Up", difficultyButton, "+", numBuyRounds.IncrementButtonPressed);
		SceneKit.Button("Down", difficultyButton, "-", numBuyRounds.DecrementButtonPressed);

		// The player 2 label and selector share one area panel, so NumPlayersButton receives them
		// as a single object.
		GameObject player2Area = SceneKit.Panel("Player2Area", configureUI, 800, 60);
		Text player2TeamLabel = SceneKit.Label("Player2TeamLabel", player2Area, "Player 2 team");
		GameObject player2TeamButton = Selector("Player2TeamButton", player2Area);
		TeamButton player2Team = player2TeamButton.AddComponent<TeamButton>();
		SceneKit.Button("Next", player2TeamButton, ">", player2Team.IncrementButtonPressed);
		SceneKit.Button("Previous", player2TeamButton, "<", player2Team.DecrementButtonPressed);

		// The toggle is built with a 300 by 30 panel and a "Label" child, and is passed on only as
		// its GameObject.
		Toggle skipPreseason = SceneKit.Toggle("SkipPreseasonToggle", configureUI, "Skip preseason");

		GameObject buyBoardgamePanel = SceneKit.Panel("BuyBoardgamePanel", configureUI, 500, 120);
		SceneKit.Label("Text", buyBoardgamePanel, "Like the game? There is a board game too.");
		Button boardgameInfoButton = SceneKit.Button("BoardgameInfoButton", buyBoardgamePanel, "Tell me more", null);
		BoardgameInfoButton boardgameInfo = boardgameInfoButton.gameObject.AddComponent<BoardgameInfoButton>();
		boardgameInfoButton.onClick.AddListener(boardgameInfo.ButtonPressed);

		// The help dialogs of "What is this?"
		string[] helpNames = { "SoloStandardHelpDialog", "SoloAIHelpDialog", "HotSeatHelpDialog" };
		// The header and text arrays pair with the names by index. All three must keep three
		// entries, which the loop reads.
		string[] helpHeaders = { "Standard", "vs AI", "Hot seat" };
		string[] helpTexts = {
			"You play against the Free Agents team. The easier the difficulty, the more free agents you may buy before the first game.",
			"You play against the computer, which picks a team of its own. Skip preseason starts the series with six buy rounds.",
			"Two players take turns on this device, each with a team of their own."
		};
		GameObject[] helpDialogs = new GameObject[3];
		Text[] helpHeaderTexts = new Text[3];
		Text[] helpTextTexts = new Text[3];
		for (int i = 0; i < 3; i++) {
			helpDialogs[i] = SceneKit.Panel(helpNames[i], configureUI, 900, 700);
			helpDialogs[i].AddComponent<Image>();
			helpHeaderTexts[i] = SceneKit.Label("Header", helpDialogs[i], helpHeaders[i]);
			helpTextTexts[i] = SceneKit.Label("Text", helpDialogs[i], helpTexts[i]);
			// All three help dialogs close through the same ExitButtonPressed method of the
			// WhatIsThisButton.
			SceneKit.Button("CloseButton", helpDialogs[i], "Close", whatIsThis.ExitButtonPressed);
			// Each dialog is hidden only after its header, text and Close button are added.
			helpDialogs[i].SetActive(false);
		}

		// This is a second full-width toolbar. Its Main menu button calls Configure, not MainMenu.
		GameObject configureToolbar = SceneKit.Panel("ConfigureToolbar", canvas, 2048, 100);
		configureToolbar.AddComponent<HorizontalLayoutGroup>();
		Button returnToMainMenuButton = SceneKit.Button("MainMenuButton", configureToolbar, "Main menu", configure.MainMenuBtn);
		Button configStartButton = SceneKit.Button("StartButton", configureToolbar, "Start", null);
		StartButton configStart = configStartButton.gameObject.AddComponent<StartButton>();
		configStartButton.onClick.AddListener(configStart.ButtonPressed);

		// Settings and their toolbar
		GameObject settingsUI = SceneKit.Panel("SettingsUI", canvas, 700, 400);
		SceneKit.Label("Header", settingsUI, "Settings");
		Text minVolumeLabel = SceneKit.Label("MinVolumeLabel", settingsUI, "Volume");
		Slider volumeSlider = SceneKit.Slider("VolumeSlider", settingsUI, null);
		SoundVolumeSlider soundVolume = volumeSlider.gameObject.AddComponent<SoundVolumeSlider>();
		// The slider was made with a null handler. This delegate ignores the float it receives and
		// calls ValueChanged with no argument.
		volumeSlider.onValueChanged.AddListener(delegate(float value) { soundVolume.ValueChanged(); });
		Toggle fastAnimationToggle = SceneKit.Toggle("FastAnimationsToggle", settingsUI, "Fast animations");
		Button rateAppButton = SceneKit.Button("RateAppButton", settingsUI, "Rate this app", null);
		RateAppButton rateApp = rateAppButton.gameObject.AddComponent<RateAppButton>();
		rateAppButton.onClick.AddListener(rateApp.ButtonPressed);

		GameObject settingsToolbar = SceneKit.Panel("SettingsToolbar", canvas, 2048, 100);
		settingsToolbar.AddComponent<HorizontalLayoutGroup>();
		SceneKit.Button("MainMenuButton", settingsToolbar, "Main menu", settings.MainMenuBtn);
		// The placeholder is an empty 200 by 100 panel, which Settings receives as
		// settingsToolbarPlaceholder.
		GameObject settingsToolbarPlaceholder = SceneKit.Panel("Placeholder", settingsToolbar, 200, 100);

		// The expansion selection dialog. Its buttons come before the object that picks the bought
		// expansions, so on the first opening their own Start runs first.
		GameObject expansionDialog = SceneKit.Panel("SelectExpansionsDialog", canvas, 900, 500);
		expansionDialog.AddComponent<Image>();
		Text dialogHeader = SceneKit.Label("Header", expansionDialog, "Play with these expansions?");
		string[] expansionTexts = { "Expansion 1: 30 free agents", "Expansion 2: 15 free agents" };
		GameObject[] expansionPanels = new GameObject[2];
		Text[] expansionLabels = new Text[2];
		ExpansionEnabledButton[] expansionButtons = new ExpansionEnabledButton[2];
		for (int i = 0; i < 2; i++) {
			expansionPanels[i] = SceneKit.Panel("Expansion" + (i + 1) + "Panel", expansionDialog, 800, 100);
			expansionLabels[i] = SceneKit.Label("Text", expansionPanels[i], expansionTexts[i]);
			// Each expansion button starts with the label "Disabled". The ExpansionEnabledButton
			// added to it is kept in expansionButtons for the wiring below.
			Button button = SceneKit.Button("Button", expansionPanels[i], "Disabled", null);
			expansionButtons[i] = button.gameObject.AddComponent<ExpansionEnabledButton>();
			button.onClick.AddListener(expansionButtons[i].ButtonPressed);
		}
		Button dialogStartButton = SceneKit.Button("StartButton", expansionDialog, "Start", null);
		ExpansionPanelStartButton dialogStart = dialogStartButton.gameObject.AddComponent<ExpansionPanelStartButton>();
		dialogStartButton.onClick.AddListener(dialogStart.ButtonPressed);
		SelectExpansionPanel selectExpansions = SceneKit.Make("ExpansionSelection", expansionDialog).AddComponent<SelectExpansionPanel>();
		// The whole expansion dialog, with its buttons and the ExpansionSelection object, is
		// hidden until something activates it.
		expansionDialog.SetActive(false);

		GameObject pleaseWaitDialog = SceneKit.Panel("PleaseWaitDialog", canvas, 600, 200);
		pleaseWaitDialog.AddComponent<Image>();
		// WaitPanel is added to the wait dialog itself, which ResumeButton, RulebookButton,
		// StartTutorialButton and StartButton all receive.
		pleaseWaitDialog.AddComponent<WaitPanel>();
		SceneKit.Label("Text", pleaseWaitDialog, "Starting the game. Please wait...");
		pleaseWaitDialog.SetActive(false);

		GameObject boardgameInfoDialog = SceneKit.Panel("BoardgameInfoDialog", canvas, 900, 600);
		boardgameInfoDialog.AddComponent<Image>();
		SceneKit.Label("Text", boardgameInfoDialog, "The card game has a board game behind it.");
		Button buyButton = SceneKit.Button("BuyButton", boardgameInfoDialog, "Buy the board game", null);
		// The BuyBoardgameButton is added and its method registered in one expression, because no
		// other code needs the component.
		buyButton.onClick.AddListener(buyButton.gameObject.AddComponent<BuyBoardgameButton>().ButtonPressed);
		Button visitButton = SceneKit.Button("VisitButton", boardgameInfoDialog, "Visit its page", null);
		visitButton.onClick.AddListener(visitButton.gameObject.AddComponent<VisitBoardgameButton>().ButtonPressed);
		// The Close button of this dialog calls the BoardgameInfoButton on the setup screen, which
		// also receives the dialog at the end of Build.
		SceneKit.Button("CloseButton", boardgameInfoDialog, "Close", boardgameInfo.CloseBoardgameInfoButtonPressed);
		boardgameInfoDialog.SetActive(false);

		// Inspector values
		mainMenu.mainCamera = mainCamera;
		mainMenu.mainMenuUI = mainMenuUI;
		mainMenu.mainMenuToolbarUI = mainMenuToolbar;
		mainMenu.configureUI = configureUI;
		mainMenu.configureToolbarUI = configureToolbar;
		mainMenu.settingsUI = settingsUI;
		mainMenu.settingsToolbarUI = settingsToolbar;
		mainMenu.audioSource = audioSource;
		// LabelOf returns the object holding the Text child that SceneKit.Button creates, not the
		// button object.
		mainMenu.startButtonText = LabelOf(startButton);
		mainMenu.resumeButtonText = LabelOf(resumeButton);
		mainMenu.rulebookButtonText = LabelOf(rulebookButton);
		mainMenu.tutorialButtonText = LabelOf(tutorialButton);
		mainMenu.settingsButtonText = LabelOf(settingsButton);
		mainMenu.creditsButtonText = LabelOf(creditsButton);
		mainMenu.addOnsButtonText = LabelOf(addOnsButton);

		// Configure receives the same camera, menu, toolbar and audio objects as MainMenu, plus
		// every setup control.
		configure.mainCamera = mainCamera;
		configure.mainMenuUI = mainMenuUI;
		configure.mainMenuToolbarUI = mainMenuToolbar;
		configure.configureUI = configureUI;
		configure.configureToolbarUI = configureToolbar;
		configure.audioSource = audioSource;
		configure.headerText = headerText.gameObject;
		configure.numPlayersLabel = numPlayersLabel.gameObject;
		configure.numPlayersButton = numPlayersButton.gameObject;
		configure.gameTypeLabel = gameTypeLabel.gameObject;
		configure.gameTypeButton = gameTypeButton.gameObject;
		configure.whatIsGameTypeButton = whatIsThisButton.gameObject;
		configure.player1TeamLabel = player1TeamLabel.gameObject;
		configure.player1TeamButton = player1TeamButton;
		configure.difficultyLabel = difficultyLabel.gameObject;
		configure.difficultyButton = difficultyButton;
		configure.player2TeamLabel = player2TeamLabel.gameObject;
		configure.player2TeamButton = player2TeamButton;
		// The field is named as a button, but it receives the Skip preseason toggle's object.
		configure.skipSeasonButton = skipPreseason.gameObject;
		configure.configurePanel = configurePanel;
		configure.configureOuterPanel = configureOuterPanel;
		configure.returnToMainMenuButton = returnToMainMenuButton.gameObject;
		configure.startButton = configStartButton.gameObject;
		// Configure receives help dialogs 0 and 2 with their header and text objects. Dialog 1
		// goes only to WhatIsThisButton below.
		configure.soloGameHelpDialog = helpDialogs[0];
		configure.soloGameHelpHeader = helpHeaderTexts[0].gameObject;
		configure.soloGameHelpText = helpTextTexts[0].gameObject;
		configure.hotSeatGameHelpDialog = helpDialogs[2];
		configure.hotSeatGameHelpHeader = helpHeaderTexts[2].gameObject;
		configure.hotSeatGameHelpText = helpTextTexts[2].gameObject;
		configure.buyBoardgamePanel = buyBoardgamePanel;
		configure.selectExpansionsPanel = expansionDialog;

		settings.mainCamera = mainCamera;
		settings.mainMenuUI = mainMenuUI;
		settings.mainMenuToolbarUI = mainMenuToolbar;
		settings.settingsUI = settingsUI;
		settings.settingsToolbarUI = settingsToolbar;
		settings.audioSource = audioSource;
		settings.audioVolumeSlider = volumeSlider.gameObject;
		settings.fastAnimationToggle = fastAnimationToggle.gameObject;
		settings.minVolumeLbl = minVolumeLabel.gameObject;
		settings.settingsToolbarPlaceholder = settingsToolbarPlaceholder;
		settings.UICanvas = canvas;

		soundVolume.audioSource = audioSource;
		soundVolume.audioVolumeSlider = volumeSlider.gameObject;
		soundVolume.mainCamera = mainCamera;

		// ResumeButton, RulebookButton and StartTutorialButton receive the same four main menu
		// buttons, the wait dialog and the main menu toolbar.
		resume.gameSettings = gameSettings;
		resume.audioSource = audioSource;
		resume.resumeButton = resumeButton.gameObject;
		resume.startButton = startButton.gameObject;
		resume.rulebookButton = rulebookButton.gameObject;
		resume.beginTutorialButton = tutorialButton.gameObject;
		resume.pleaseWaitDialog = pleaseWaitDialog;
		resume.mainMenuToolbarUI = mainMenuToolbar;

		rulebook.resumeButton = resumeButton.gameObject;
		rulebook.startButton = startButton.gameObject;
		rulebook.rulebookButton = rulebookButton.gameObject;
		rulebook.beginTutorialButton = tutorialButton.gameObject;
		rulebook.pleaseWaitDialog = pleaseWaitDialog;
		rulebook.mainMenuToolbarUI = mainMenuToolbar;
		rulebook.audioSource = audioSource;

		tutorial.resumeButton = resumeButton.gameObject;
		tutorial.startButton = startButton.gameObject;
		tutorial.rulebookButton = rulebookButton.gameObject;
		tutorial.beginTutorialButton = tutorialButton.gameObject;
		tutorial.pleaseWaitDialog = pleaseWaitDialog;
		tutorial.mainMenuToolbarUI = mainMenuToolbar;
		tutorial.audioSource = audioSource;

		// NumPlayersButton receives the player 2 area as a whole, not just the player 2 selector
		// inside it.
		numPlayers.gameTypeButton = gameTypeButton.gameObject;
		numPlayers.player2Area = player2Area;
		numPlayers.player1TeamButton = player1TeamButton;
		numPlayers.audioSource = audioSource;

		gameType.numBuyRoundsArea = difficultyArea;
		gameType.audioSource = audioSource;
		gameType.skipPreseasonToggle = skipPreseason.gameObject;

		// Each TeamButton is given the other team's selector as otherTeamButton, so the pair
		// points at each other.
		player1Team.otherTeamButton = player2TeamButton;
		player1Team.numPlayersButton = numPlayersButton.gameObject;
		player1Team.audioSource = audioSource;
		player2Team.otherTeamButton = player1TeamButton;
		player2Team.numPlayersButton = numPlayersButton.gameObject;
		player2Team.audioSource = audioSource;

		numBuyRounds.audioSource = audioSource;
		numBuyRounds.gameTypeButton = gameTypeButton.gameObject;

		whatIsThis.soloStandardGameHelp = helpDialogs[0];
		whatIsThis.soloAIGameHelp = helpDialogs[1];
		whatIsThis.hotSeatGameHelp = helpDialogs[2];
		whatIsThis.numPlayersButton = numPlayersButton.gameObject;
		whatIsThis.gameTypeButton = gameTypeButton.gameObject;

		// StartButton gets the setup controls it reads, plus the dialogs and toolbar it works
		// with: the outer panel, the wait dialog, the setup toolbar and the expansion dialog.
		configStart.numPlayersButton = numPlayersButton.gameObject;
		configStart.gameTypeButton = gameTypeButton.gameObject;
		configStart.player1TeamButton = player1TeamButton;
		configStart.player2TeamButton = player2TeamButton;
		configStart.gameSettings = gameSettings;
		configStart.numBuyRoundsButton = difficultyButton;
		configStart.configDialog = configureOuterPanel;
		configStart.pleaseWaitDialog = pleaseWaitDialog;
		configStart.configureToolbarUI = configureToolbar;
		configStart.audioSource = audioSource;
		configStart.skipPreseasonToggle = skipPreseason.gameObject;
		configStart.expansionSelectionDialog = expansionDialog;

		// SelectExpansionPanel receives each expansion's panel, label object and button object,
		// along with the dialog's own header and Start button.
		selectExpansions.selectExpansionsDialog = expansionDialog;
		selectExpansions.dialogHeaderTxt = dialogHeader.gameObject;
		selectExpansions.expansion1Panel = expansionPanels[0];
		selectExpansions.expansion1Txt = expansionLabels[0].gameObject;
		selectExpansions.expansion1Button = expansionButtons[0].gameObject;
		selectExpansions.expansion2Panel = expansionPanels[1];
		selectExpansions.expansion2Txt = expansionLabels[1].gameObject;
		selectExpansions.expansion2Button = expansionButtons[1].gameObject;
		selectExpansions.startButton = dialogStartButton.gameObject;

		// The dialog's Start button is given the setup Start button's object, a link back into the
		// setup toolbar.
		dialogStart.configStartButton = configStartButton.gameObject;
		dialogStart.expansion1Button = expansionButtons[0].gameObject;
		dialogStart.expansion2Button = expansionButtons[1].gameObject;

		// The last wiring step gives the BoardgameInfoButton the dialog that its Close button,
		// made earlier, belongs to.
		boardgameInfo.boardGameInfoDialog = boardgameInfoDialog;
	}

	// A value shown in a Text, with its arrow buttons added after it
	static GameObject Selector(string name, GameObject parent)
	{
		// The size is fixed at 500 by 60 for all three selectors. The Text starts empty.
		GameObject go = SceneKit.Panel(name, parent, 500, 60);
		SceneKit.Label("Text", go, "");
		return go;
	}

	static GameObject LabelOf(Button button)
	{
		// GetComponentInChildren also checks the button's own object, which has no Text, and then
		// returns the first Text below it. If there is none it returns null, and reading
		// .gameObject throws.
		return button.GetComponentInChildren<Text>().gameObject;
	}
}
