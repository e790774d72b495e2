/*
 * Builds the tutorial on the board that GameBoard.Build returns, so that call must come first. The
 * Canvas must already hold SettingsUI, SettingsToolbar with its ReturnButton, ZoomPanel and
 * VisitorSavePrompt/NoThanksButton; if one is missing, a .gameObject access throws.
 * TutorialControl is added to the board's control object and given the board's piles, pawns,
 * scoreboards and HUDs from GameControlScript. The markers that Highlight makes are split between
 * it and the LayoutManager. The lesson menu, toolbar and hint panel are then built on the canvas,
 * and each is handed to several components, which all hold the same object.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tutorial: the shared board with TutorialControl on the GameControl object, the lesson menu
/// (CourseMenu, one row a lesson with its start button and its reward mark), the toolbar back to
/// the main menu, the hint panel (TutorialPanel: the text, Next and Exit), the settings Return
/// button, and the highlighters the lessons switch on, each beside what it points at. The camera
/// starts on the tutorial view behind the lesson menu.
/// </summary>
public static class TutorialScene
{
	/// <summary>
	/// Lesson names by position: row i reads "Lesson " + (i + 1) + ": " + Lessons[i], so index 2
	/// gives "Lesson 3: Pinch Hitting". The loop below runs a fixed six times and pairs each entry
	/// with starts[i] and rewards[i], so adding or removing a lesson here means changing those
	/// arrays and the loop bound with it.
	/// </summary>
	static readonly string[] Lessons = { "Basics", "Immediate Actions", "Pinch Hitting", "Visitor Save", "Extra Innings", "Free Agents" };

	public static void Build()
	{
		// GameBoard.Build returns the board's control object, and the GameControlScript and
		// LayoutManager read from it supply every reference wired below.
		GameObject gameControl = GameBoard.Build();
		GameControlScript gameControlScript = gameControl.GetComponent<GameControlScript>();
		LayoutManager layoutManager = gameControl.GetComponent<LayoutManager>();
		GameObject mainCamera = gameControlScript.mainCamera;
		CameraController cameraController = mainCamera.GetComponent<CameraController>();
		GameObject canvas = GameObject.Find("Canvas");
		GameObject settingsUI = canvas.transform.Find("SettingsUI").gameObject;
		GameObject settingsToolbar = canvas.transform.Find("SettingsToolbar").gameObject;

		cameraController.displayShown = CameraController.Display.Tutorial;
		// X and z come from tutorialView, while y is tutorialView's y plus the camera's current y,
		// so a camera at height 200 over a view at y 0 stays at 200.
		mainCamera.transform.position = cameraController.tutorialView.transform.position + new Vector3(0, mainCamera.transform.position.y, 0);
		GameObject tutorialBackground = SceneKit.Card("TutorialBackground", null, cameraController.tutorialView.transform.position);
		// The card is 6 by 4.5 on x and z, a 4:3 sheet, and 0.01 on y keeps it flat; CourseButtons
		// receives it below as tutorialBackground.
		tutorialBackground.transform.localScale = new Vector3(6f, 0.01f, 4.5f);

		// TutorialControl sits on the same object as GameControlScript, and each field below is
		// assigned straight from that script or from LayoutManager, so it refers to the very
		// objects the board uses.
		TutorialControl tutorial = gameControl.AddComponent<TutorialControl>();
		tutorial.gameControl = gameControl;
		tutorial.cameraController = mainCamera;
		tutorial.zoomPanel = canvas.transform.Find("ZoomPanel").gameObject;
		tutorial.player1Deck = gameControlScript.player1TeamDeck;
		tutorial.player2Deck = gameControlScript.player2TeamDeck;
		tutorial.player1Discards = gameControlScript.player1TeamDiscards;
		tutorial.player2Discards = gameControlScript.player2TeamDiscards;
		tutorial.player1Dugout = gameControlScript.player1Dugout;
		tutorial.player2Dugout = gameControlScript.player2Dugout;
		tutorial.player1OnDeck = gameControlScript.player1OnDeckCard;
		tutorial.player2OnDeck = gameControlScript.player2OnDeckCard;
		tutorial.player1HomePlatePawns = gameControlScript.player1TeamHomePlatePawns;
		tutorial.player2HomePlatePawns = gameControlScript.player2TeamHomePlatePawns;
		tutorial.player1FirstBasePawn = gameControlScript.player1TeamFirstBasePawn;
		tutorial.player1SecondBasePawn = gameControlScript.player1TeamSecondBasePawn;
		tutorial.player1ThirdBasePawn = gameControlScript.player1TeamThirdBasePawn;
		tutorial.player2FirstBasePawn = gameControlScript.player2TeamFirstBasePawn;
		tutorial.player2SecondBasePawn = gameControlScript.player2TeamSecondBasePawn;
		tutorial.player2ThirdBasePawn = gameControlScript.player2TeamThirdBasePawn;
		tutorial.player1Scoreboard = gameControlScript.player1TeamScoreIndicator;
		tutorial.player2Scoreboard = gameControlScript.player2TeamScoreIndicator;
		tutorial.player1GamesWonIndicator = gameControlScript.player1GamesWonIndicator;
		tutorial.player2GamesWonIndicator = gameControlScript.player2GamesWonIndicator;
		tutorial.player1Hud = gameControlScript.player1Hud;
		tutorial.player2Hud = gameControlScript.player2Hud;
		tutorial.freeAgentDeck = gameControlScript.freeAgentDeck;
		tutorial.freeAgentBuyDeck = layoutManager.freeAgentBuyDeck;

		// The highlighters, each beside the place it points at, so that each hides with its layout;
		// the pulsing ones carry a Highlighter.
		HandController player1Hand = layoutManager.player1Hand.GetComponent<HandController>();
		HandController player1SmallHand = layoutManager.player1SmallScreenHand.GetComponent<HandController>();
		FreeAgentHandController freeAgentHand = layoutManager.freeAgentHand.GetComponent<FreeAgentHandController>();
		FreeAgentHandController smallFreeAgentHand = layoutManager.smallScreenFreeAgentHand.GetComponent<FreeAgentHandController>();
		FreeAgentBuyDeckController buyDeck = layoutManager.freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
		// Index 14 of each discard pile's card objects anchors every discard highlighter below, so
		// each pile must hold at least 15 card objects or this line throws.
		GameObject player1TopDiscard = tutorial.player1Discards.GetComponent<DiscardsController>().cards[14];
		GameObject player2TopDiscard = tutorial.player2Discards.GetComponent<DiscardsController>().cards[14];
		tutorial.deckHighlighter = Highlight("DeckHighlighter", tutorial.player1Deck, 6f);
		// The target is the pawns' parent, not the pawns, so this marker sits one level higher,
		// beside that parent, and pulses between 5.6 and 7.
		tutorial.inPlayHighlighter = Highlight("InPlayHighlighter", tutorial.player1HomePlatePawns.transform.parent.gameObject, 7f);
		// Only the deck, in-play, on-deck, right arrow, buy slot, minor league slot and HUD
		// markers get a pulse size above 0; every other marker built here is static.
		tutorial.dugoutHighlighter = Highlight("DugoutHighlighter", tutorial.player1Dugout, 0f);
		tutorial.ondeckHighlighter = Highlight("OnDeckHighlighter", tutorial.player1OnDeck, 6f);
		// These markers share one target, so they land on the same spot and differ only in name
		// and texture, each kept in its own TutorialControl field.
		tutorial.card1ImmediateActionHighlighter = Highlight("Card1ImmediateActionHighlighter", player1TopDiscard, 0f);
		tutorial.card2ImmediateActionHighlighter = Highlight("Card2ImmediateActionHighlighter", player1TopDiscard, 0f);
		tutorial.player2HomePlatePawnsHighlighter = Highlight("Player2HomePlatePawnsHighlighter", tutorial.player2HomePlatePawns, 0f);
		tutorial.player2ThreatenedHitsHighlighter = Highlight("Player2ThreatenedHitsHighlighter", player2TopDiscard, 0f);
		tutorial.player1ThreatenedHitsHighlighter = Highlight("Player1ThreatenedHitsHighlighter", player1TopDiscard, 0f);
		tutorial.player1BatterThreatenedHitsHighlighter = Highlight("Player1BatterThreatenedHitsHighlighter", player1TopDiscard, 0f);
		tutorial.player1BatterPlayerSpeedHighlighter = Highlight("Player1BatterPlayerSpeedHighlighter", player1TopDiscard, 0f);
		// The arrow markers attach to the buy deck's indicators: the right one pulses between 2.4
		// and 3, and the left one is static.
		tutorial.freeAgentRightArrowHighlighter = Highlight("FreeAgentRightArrowHighlighter", buyDeck.set1RightIndicator, 3f);
		tutorial.freeAgentLeftArrowHighlighter = Highlight("FreeAgentLeftArrowHighlighter", buyDeck.set2LeftIndicator, 0f);
		tutorial.buyFreeAgentSlotHighlighter = Highlight("BuyFreeAgentSlotHighlighter", gameControlScript.purchasedPlayerDeck, 6f);
		tutorial.minorLeauesSlotHighlighter = Highlight("MinorLeaguesSlotHighlighter", gameControlScript.sentToMinorsDeck, 6f);
		tutorial.player1HudHighlighter = Highlight("Player1HudHighlighter", tutorial.player1Hud, 6f);
		// Hand and free agent card markers go to the LayoutManager instead, one set per screen
		// size: cards[2] is the third card and cards[0] the first, matching Card3 and Card1 in the
		// names.
		layoutManager.handCard3ImmediateActionHighlighter = Highlight("HandCard3ImmediateActionHighlighter", player1Hand.cards[2], 0f);
		layoutManager.handCard3PlayerTypeHighlighter = Highlight("HandCard3PlayerTypeHighlighter", player1Hand.cards[2], 0f);
		layoutManager.player1Card1PinchHitterHighlighter = Highlight("Player1Card1PinchHitterHighlighter", player1Hand.cards[0], 0f);
		layoutManager.revenueHighlighter = Highlight("RevenueHighlighter", freeAgentHand.cards[0], 0f);
		layoutManager.costHighlighter = Highlight("CostHighlighter", freeAgentHand.cards[0], 0f);
		layoutManager.smallHandCard3ImmediateActionHighlighter = Highlight("SmallHandCard3ImmediateActionHighlighter", player1SmallHand.cards[2], 0f);
		layoutManager.smallHandCard3PlayerTypeHighlighter = Highlight("SmallHandCard3PlayerTypeHighlighter", player1SmallHand.cards[2], 0f);
		layoutManager.smallHandPlayer1Card1PinchHitterHighlighter = Highlight("SmallHandPlayer1Card1PinchHitterHighlighter", player1SmallHand.cards[0], 0f);
		// The small-screen revenue and cost markers mark cards[2] of their hand, while the
		// large-screen ones mark cards[0].
		layoutManager.smallRevenueHighlighter = Highlight("SmallRevenueHighlighter", smallFreeAgentHand.cards[2], 0f);
		layoutManager.smallCostHighlighter = Highlight("SmallCostHighlighter", smallFreeAgentHand.cards[2], 0f);

		// The lesson menu and its toolbar
		CourseButtons courseButtons = canvas.AddComponent<CourseButtons>();
		courseButtons.gameControl = gameControl;
		courseButtons.mainCamera = mainCamera;
		courseButtons.tutorialBackground = tutorialBackground;
		GameObject courseMenu = SceneKit.Panel("CourseMenu", canvas, 900, 800);
		courseMenu.AddComponent<VerticalLayoutGroup>();
		Text header = SceneKit.Label("Header", courseMenu, "Tutorial lessons");
		header.gameObject.AddComponent<LayoutElement>();
		courseButtons.headerDrillLabel = header.gameObject;
		courseButtons.courseButtons = courseMenu;
		// The one menu object is both CourseButtons.courseButtons and
		// TutorialControl.tutorialSelectionButtons, so a change one component makes to it is seen
		// by the other.
		tutorial.tutorialSelectionButtons = courseMenu;
		// These are method groups bound to this CourseButtons, index-aligned with Lessons: row i's
		// button calls starts[i], so row 0 starts course 1.
		UnityEngine.Events.UnityAction[] starts = { courseButtons.StartCourse1, courseButtons.StartCourse2, courseButtons.StartCourse3, courseButtons.StartCourse4, courseButtons.StartCourse5, courseButtons.StartCourse6 };
		GameObject[] rewards = new GameObject[6];
		courseButtons.panels = new GameObject[6];
		// Each pass builds one 900 by 100 row holding its start button and an 80 by 80 reward
		// Image that starts hidden. The row goes to CourseButtons.panels[i], and the reward goes
		// to TutorialControl's matching courseReward field below.
		for (int i = 0; i < 6; i++) {
			GameObject row = SceneKit.Panel("Course" + (i + 1), courseMenu, 900, 100);
			row.AddComponent<LayoutElement>();
			Button start = SceneKit.Button("StartButton", row, "Lesson " + (i + 1) + ": " + Lessons[i], starts[i]);
			start.gameObject.AddComponent<LayoutElement>();
			rewards[i] = SceneKit.Panel("Reward", row, 80, 80);
			rewards[i].AddComponent<Image>();
			rewards[i].SetActive(false);
			courseButtons.panels[i] = row;
		}
		tutorial.course1Reward = rewards[0];
		tutorial.course2Reward = rewards[1];
		tutorial.course3Reward = rewards[2];
		tutorial.course4Reward = rewards[3];
		tutorial.course5Reward = rewards[4];
		tutorial.course6Reward = rewards[5];

		GameObject toolbar = SceneKit.Panel("TutorialToolbar", canvas, 2048, 100);
		toolbar.AddComponent<HorizontalLayoutGroup>();
		// The button is made with no action because the ExitButton it calls is added only on the
		// next line, and that component's ButtonPressed then becomes the click listener.
		Button mainMenuButton = SceneKit.Button("MainMenuButton", toolbar, "Main menu", null);
		mainMenuButton.onClick.AddListener(mainMenuButton.gameObject.AddComponent<ExitButton>().ButtonPressed);
		courseButtons.toolbarPanel = toolbar;
		courseButtons.mainMenuButton = mainMenuButton.gameObject;
		tutorial.toolbarPanel = toolbar;

		// The hint panel: the step's text first, then Next and Exit
		GameObject tutorialPanel = SceneKit.Panel("TutorialPanel", canvas, 700, 300);
		Text tutorialText = SceneKit.Label("Text", tutorialPanel, "");
		Button nextButton = SceneKit.Button("NextButton", tutorialPanel, "Next", null);
		NextButton next = nextButton.gameObject.AddComponent<NextButton>();
		next.gameControl = gameControl;
		nextButton.onClick.AddListener(next.ButtonPressed);
		Button exitButton = SceneKit.Button("ExitButton", tutorialPanel, "Exit", null);
		exitButton.onClick.AddListener(exitButton.gameObject.AddComponent<ExitButton>().ButtonPressed);
		// The panel starts hidden and is then handed to TutorialControl as both tutorialDialog and
		// tutorialPanel, and to CourseButtons and ReturnToTutorialButton, so all of them refer to
		// one object.
		tutorialPanel.SetActive(false);
		tutorial.tutorialText = tutorialText.gameObject;
		tutorial.tutorialDialog = tutorialPanel;
		tutorial.tutorialPanel = tutorialPanel;
		tutorial.nextButton = nextButton.gameObject;
		courseButtons.tutorialPanel = tutorialPanel;

		// The settings Return button gains a ReturnToTutorialButton; AddListener adds to any
		// listeners the button already has rather than replacing them.
		GameObject returnButton = settingsToolbar.transform.Find("ReturnButton").gameObject;
		ReturnToTutorialButton returnToTutorial = returnButton.AddComponent<ReturnToTutorialButton>();
		returnToTutorial.audioVolumeSlider = settingsUI.transform.Find("VolumeSlider").gameObject;
		returnToTutorial.audioSource = gameControlScript.audioSource;
		returnToTutorial.settingsUI = settingsUI;
		returnToTutorial.toolbarUI = settingsToolbar;
		returnToTutorial.mainCamera = mainCamera;
		returnToTutorial.tutorialPanel = tutorialPanel;
		returnToTutorial.gameControl = gameControl;
		returnButton.GetComponent<Button>().onClick.AddListener(returnToTutorial.ButtonPressed);

		// This path lookup needs VisitorSavePrompt to be a direct child of the canvas with a
		// NoThanksButton child; Transform.Find finds them even while they are inactive.
		tutorial.visitorSaveNoThanksBtn = canvas.transform.Find("VisitorSavePrompt/NoThanksButton").gameObject;
	}

	// A flat marker over the target, beside it under the same parent; a pulse size above 0 makes
	// it a pulsing Highlighter.
	static GameObject Highlight(string name, GameObject target, float pulseSize)
	{
		// The marker takes the target's parent and the target's local position raised by 3 on y,
		// so it moves and hides with that parent; a target with no parent makes this line throw.
		GameObject highlighter = SceneKit.Make(name, target.transform.parent.gameObject, target.transform.localPosition + new Vector3(0, 3, 0));
		highlighter.transform.localScale = new Vector3(5, 0.01f, 5);
		highlighter.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(name);
		// Only a positive pulse size adds a Highlighter, whose minScale is 80% of maxScale, so 6
		// pulses between 4.8 and 6; a pulse size of 0 leaves a static marker.
		if (pulseSize > 0) {
			Highlighter pulse = highlighter.AddComponent<Highlighter>();
			pulse.maxScale = pulseSize;
			pulse.minScale = pulseSize * 0.8f;
		}
		return highlighter;
	}
}
