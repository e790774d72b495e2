/*
 * Build lays down the shared services first, then the free-agent area, then each player's board
 * through BuildPlayer. Only once both boards exist does it cross-link them with WirePlayer, called
 * once per side with the roles swapped. The UI follows, and last come the GameControl object's
 * components, filled with references to everything made before. GameControl is created empty early
 * so that the first pieces can point at it before it has any scripts. Helpers such as Slot,
 * DropTarget, Marker and Pawn make the repeated parts, and most controllers are handed GameObjects
 * rather than components.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Lean;

/// <summary>
/// The board shared by the GamePlay, Tutorial and AI test scenes: the card dictionary, the audio,
/// the touch pump, the main camera and its views, the free-agent area (root "FreeAgents"), both
/// players' boards (roots "Player1" and "Player2"), the GameControl object with its components,
/// and the Canvas with the menus, settings, prompts, the clone selector and the zoom panel.
/// The camera looks down the y axis: Player1's board is at z = 0, Player2's at z = 60, the free
/// agents at x = 100 and the settings view at x = -100. The players' drop targets have tall colliders
/// so that no card, lifted or not, covers them.
/// Left to the scene: the settings Return button's script, the rate-app dialog and the tutorial's
/// objects.
/// </summary>
public static class GameBoard
{
	/// <summary>
	/// A card lies flat on the ground plane, 4 wide in x, 5.6 deep in z and 0.1 thick in y. That
	/// 5:7 footprint matches the 5 by 7 colliders of the deck, the on-deck circle and the
	/// free-agent piles.
	/// </summary>
	static readonly Vector3 CardScale = new Vector3(4f, 0.1f, 5.6f);
	/// <summary>
	/// The height of every player drop target's collider. It equals the camera's height of 200, so
	/// the box reaches from the table up to the camera.
	/// </summary>
	const float DropHeight = 200f;
	/// <summary>
	/// Passed to each card slot's ObjectAnimator as positionSpeed. Pawns use PawnSpeed instead, and
	/// the camera's own positionSpeed of 240 is set separately.
	/// </summary>
	const float CardSpeed = 100f;
	const float PawnSpeed = 30f;

	/// <summary>
	/// Holds one player's top-level objects so that Build and WirePlayer can reach either side's
	/// pieces after BuildPlayer returns. Only BuildPlayer fills it.
	/// </summary>
	class PlayerBoard
	{
		public GameObject root, deck, hand, smallHand, discards, dugout, onDeck, replaceGamble, clone;
		public GameObject homePlate, homePlatePawns, firstBase, secondBase, thirdBase;
		public GameObject scoreIndicator, gamesWon, homeVis, hud;
	}

	/// <summary>
	/// Builds the board and returns the GameControl object.
	/// </summary>
	public static GameObject Build()
	{
		// Controllers throughout are given this GameObject, not its CardDictionaryController
		// component.
		GameObject cardDictionary = SceneKit.Make("CardDictionary", null);
		cardDictionary.AddComponent<CardDictionaryController>();

		GameObject audioSource = SceneKit.Make("Audio", null);
		audioSource.AddComponent<AudioSource>();
		// The Audio component is handed to SceneKit.Clips right after it is added. Every
		// audio-using script later receives the Audio GameObject, which carries both the
		// AudioSource and Audio.
		SceneKit.Clips(audioSource.AddComponent<Audio>());

		SceneKit.Make("LeanTouch", null).AddComponent<LeanTouch>();

		GameObject mainCamera = SceneKit.Make("Main Camera", null, new Vector3(0, 200, 0));
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographic = true;
		// A size of 20 shows 40 units top to bottom. normalCameraSize is set to the same 20 the
		// camera starts with, and targetCameraSize to 8.
		camera.orthographicSize = 20;
		CameraController cameraController = mainCamera.AddComponent<CameraController>();
		cameraController.mainCamera = mainCamera;
		cameraController.normalCameraSize = 20;
		cameraController.targetCameraSize = 8;
		cameraController.positionSpeed = 240;
		cameraController.playerShown = GameControlScript.Players.Player1;
		GameObject views = SceneKit.Make("Views", null);
		// Player1View, Player2View and FreeAgentView are built where the Player1, Player2 and
		// FreeAgents roots are built. The settings and tutorial views have no root at their
		// positions in this method.
		cameraController.player1View = SceneKit.Make("Player1View", views, new Vector3(0, 0, 0));
		cameraController.player2View = SceneKit.Make("Player2View", views, new Vector3(0, 0, 60));
		cameraController.freeAgentView = SceneKit.Make("FreeAgentView", views, new Vector3(100, 0, 0));
		cameraController.settingsView = SceneKit.Make("SettingsView", views, new Vector3(-100, 0, 0));
		cameraController.tutorialView = SceneKit.Make("TutorialView", views, new Vector3(0, 0, -60));

		// GameControl is made bare here so that the camera, decks, hands and piles built next can
		// store a reference to it. All of its components are added much later.
		GameObject gameControl = new GameObject("GameControl");
		cameraController.gameController = gameControl;

		// The free agents come first: the solo standard computer deck is dealt from the free-agent
		// deck in DeckController.Awake.
		GameObject freeAgents = SceneKit.Make("FreeAgents", null, new Vector3(100, 0, 0));
		GameObject freeAgentDeck = SceneKit.Make("FreeAgentDeck", freeAgents, new Vector3(-22, 0, -12));
		FreeAgentDeckController freeAgentDeckController = freeAgentDeck.AddComponent<FreeAgentDeckController>();
		freeAgentDeckController.gameController = gameControl;
		freeAgentDeckController.cards = new GameObject[105];
		// Slots stack 0.005 apart from y 1, so the top of the 105 sits at 1 + 104 * 0.005 = 1.52.
		for (int i = 0; i < 105; i++) {
			GameObject slot = Slot("Card" + i, freeAgentDeck, new Vector3(0, 1 + i * 0.005f, 0));
			FreeAgentDeckCardController card = slot.AddComponent<FreeAgentDeckCardController>();
			card.deck = freeAgentDeck;
			card.cardDictionary = cardDictionary;
			freeAgentDeckController.cards[i] = slot;
		}

		// The two free-agent drop targets stay low, under a lifted card: only the dragged card's own
		// drag script tests the drop, made once it is back in place.
		GameObject purchasedPlayersDeck = SceneKit.Make("PurchasedPlayersDeck", freeAgents, new Vector3(-8, 0, -12));
		// The collider takes the 5 by 7 card footprint but only 1 unit of height. This keeps the
		// drop target low, as the comment above describes.
		SceneKit.Collider(purchasedPlayersDeck, null).size = new Vector3(5, 1, 7);
		PurchasedPlayersDeckController purchased = purchasedPlayersDeck.AddComponent<PurchasedPlayersDeckController>();
		purchased.audioSource = audioSource;
		purchased.cards = new GameObject[15];
		// Fifteen slots stacked 0.02 apart, the top one at y 1 + 14 * 0.02 = 1.28. The
		// sent-to-minors pile below repeats this layout.
		for (int i = 0; i < 15; i++) {
			GameObject slot = Slot("Card" + i, purchasedPlayersDeck, new Vector3(0, 1 + i * 0.02f, 0));
			PurchasedPlayerDeckCardController card = slot.AddComponent<PurchasedPlayerDeckCardController>();
			card.deck = purchasedPlayersDeck;
			card.cardDictionary = cardDictionary;
			purchased.cards[i] = slot;
		}

		GameObject sentToMinorsDeck = SceneKit.Make("SentToMinorsDeck", freeAgents, new Vector3(8, 0, -12));
		SceneKit.Collider(sentToMinorsDeck, null).size = new Vector3(5, 1, 7);
		SentToMinorsDeckController minors = sentToMinorsDeck.AddComponent<SentToMinorsDeckController>();
		minors.audioSource = audioSource;
		minors.cards = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			GameObject slot = Slot("Card" + i, sentToMinorsDeck, new Vector3(0, 1 + i * 0.02f, 0));
			SentToMinorsDeckCardController card = slot.AddComponent<SentToMinorsDeckCardController>();
			card.deck = sentToMinorsDeck;
			card.cardDictionary = cardDictionary;
			minors.cards[i] = slot;
		}

		// Free-agent hands: a row of ten on tablets, a swiped row on phones.
		GameObject freeAgentHand = SceneKit.Make("FreeAgentHand", freeAgents, new Vector3(0, 0, 12));
		// Both free-agent hands are built at the same spot, z 12, and LayoutManager is given both.
		// Only the phone hand gets a collider of its own and a swipe script.
		GameObject smallScreenFreeAgentHand = SceneKit.Make("SmallScreenFreeAgentHand", freeAgents, new Vector3(0, 0, 12));
		// 46 wide spans x -23 to 23. That covers the ten slots, whose card edges run from -20.9 to
		// 20.9.
		SceneKit.Collider(smallScreenFreeAgentHand, "FreeAgentHandLayer").size = new Vector3(46, 1, 7);
		FreeAgentHandSwipe handSwipe = smallScreenFreeAgentHand.AddComponent<FreeAgentHandSwipe>();
		handSwipe.audioSource = audioSource;
		handSwipe.gameController = gameControl;
		foreach (GameObject hand in new GameObject[] { freeAgentHand, smallScreenFreeAgentHand }) {
			// Both hands get identical slots and references. The phone one differs only by the
			// swipe component and its collider added above.
			FreeAgentHandController handController = hand.AddComponent<FreeAgentHandController>();
			handController.cardDictionary = cardDictionary;
			handController.purchasedPlayersDeck = purchasedPlayersDeck;
			handController.audioSource = audioSource;
			handController.gameController = gameControl;
			handController.freeAgentDeck = freeAgentDeck;
			handController.cards = new GameObject[10];
			for (int i = 0; i < 10; i++) {
				// Ten places 4.2 apart from -18.9 to 18.9 (i = 9 gives -18.9 + 37.8). With cards 4
				// wide, this leaves a 0.2 gap between cards.
				GameObject slot = Slot("Card" + i, hand, new Vector3(-18.9f + 4.2f * i, 1, 0));
				SceneKit.Collider(slot, "FreeAgentHandCardsLayer");
				FreeAgentHandCardController card = slot.AddComponent<FreeAgentHandCardController>();
				card.cardDictionary = cardDictionary;
				card.gameController = gameControl;
				card.freeAgentHand = hand;
				// FreeAgentDrag also adds the slot's ObjectAnimator, so the free-agent loops call
				// no Animator of their own.
				FreeAgentDrag(slot, gameControl, purchasedPlayersDeck, cardDictionary, freeAgentDeck, sentToMinorsDeck);
				handController.cards[i] = slot;
			}
		}

		// Buy decks. The tablet one turns between three segments of six, six and three cards, of
		// which only the one in view shows, so the segments share their six places.
		GameObject freeAgentBuyDeck = SceneKit.Make("FreeAgentBuyDeck", freeAgents, new Vector3(0, 0, 0));
		GameObject smallScreenFreeAgentBuyDeck = SceneKit.Make("SmallScreenFreeAgentBuyDeck", freeAgents, new Vector3(0, 0, 0));
		// 64 wide spans x -32 to 32. That covers the phone row, whose cards run from -30 to 30.
		SceneKit.Collider(smallScreenFreeAgentBuyDeck, "FreeAgentBuyDeckLayer").size = new Vector3(64, 1, 7);
		FreeAgentBuyDeckSwipe buyDeckSwipe = smallScreenFreeAgentBuyDeck.AddComponent<FreeAgentBuyDeckSwipe>();
		buyDeckSwipe.audioSource = audioSource;
		buyDeckSwipe.gameController = gameControl;
		FreeAgentBuyDeckController buyDeckController = freeAgentBuyDeck.AddComponent<FreeAgentBuyDeckController>();
		// Declared as the base type so the loop below can treat both decks alike. The component is
		// really a SmallScreenFreeAgentBuyDeckController.
		FreeAgentBuyDeckController smallBuyDeckController = smallScreenFreeAgentBuyDeck.AddComponent<SmallScreenFreeAgentBuyDeckController>();
		foreach (FreeAgentBuyDeckController buyDeck in new FreeAgentBuyDeckController[] { buyDeckController, smallBuyDeckController }) {
			buyDeck.cardDictionary = cardDictionary;
			buyDeck.sentToMinorsDeck = sentToMinorsDeck;
			buyDeck.audioSource = audioSource;
			buyDeck.gameController = gameControl;
			buyDeck.cards = new GameObject[15];
			for (int i = 0; i < 15; i++) {
				// Tablet places repeat every six slots: i = 0, 6 and 12 all sit at x -10.5, and i
				// = 5 and 11 at 10.5.
				Vector3 position = new Vector3(-10.5f + 4.2f * (i % 6), 1, 0);
				if (buyDeck == smallBuyDeckController) {
					// The phone row lays all fifteen side by side, x -28 to 28 in steps of 4, each
					// one 0.01 higher than the last, so that later cards lie on top where they
					// touch.
					position = new Vector3(-28f + 4f * i, 1 + i * 0.01f, 0);
				}
				GameObject slot = Slot("Card" + i, buyDeck.gameObject, position);
				SceneKit.Collider(slot, "FreeAgentBuyDeckCardsLayer");
				FreeAgentBuyDeckCardController card = slot.AddComponent<FreeAgentBuyDeckCardController>();
				card.cardDictionary = cardDictionary;
				card.buyDeck = buyDeck.gameObject;
				FreeAgentDrag(slot, gameControl, purchasedPlayersDeck, cardDictionary, freeAgentDeck, sentToMinorsDeck);
				buyDeck.cards[i] = slot;
			}
		}
		GameObject arrows = SceneKit.Make("BuyDeckArrows", freeAgents);
		// Only the tablet deck has arrows. Segment 1 can go right, segment 3 left, and segment 2
		// either way. At x ±14 they sit just past the outer cards, whose edges reach ±12.5.
		buyDeckController.set1RightIndicator = Arrow("Set1Right", arrows, 14, 1, true, freeAgentBuyDeck);
		buyDeckController.set2RightIndicator = Arrow("Set2Right", arrows, 14, 2, true, freeAgentBuyDeck);
		buyDeckController.set2LeftIndicator = Arrow("Set2Left", arrows, -14, 2, false, freeAgentBuyDeck);
		buyDeckController.set3LeftIndicator = Arrow("Set3Left", arrows, -14, 3, false, freeAgentBuyDeck);

		// The two roots are 60 apart in z, matching Player1View and Player2View.
		PlayerBoard board1 = BuildPlayer(GameControlScript.Players.Player1, new Vector3(0, 0, 0), gameControl, cardDictionary, audioSource, mainCamera, freeAgentDeck);
		PlayerBoard board2 = BuildPlayer(GameControlScript.Players.Player2, new Vector3(0, 0, 60), gameControl, cardDictionary, audioSource, mainCamera, freeAgentDeck);
		// Each call fills one side's fields, so the roles swap between the two calls. board1 and
		// board2 are passed both times for the fields that must name both players' objects
		// whichever side is being wired.
		WirePlayer(board1, board2, board1, board2, cardDictionary, gameControl);
		WirePlayer(board2, board1, board1, board2, cardDictionary, gameControl);

		// UI
		SceneKit.Make("EventSystem", null).AddComponent<EventSystem>();
		GameObject canvas = SceneKit.Panel("Canvas", null, 2048, 1536);
		canvas.AddComponent<Canvas>();

		// One zoom panel serves every pile of both players and every free-agent pile.
		GameObject zoom = SceneKit.Zoom("ZoomPanel", canvas, cardDictionary).gameObject;
		foreach (PlayerBoard board in new PlayerBoard[] { board1, board2 }) {
			board.deck.GetComponent<DeckController>().zoom = zoom;
			board.hand.GetComponent<HandController>().zoom = zoom;
			board.smallHand.GetComponent<SmallScreenHandController>().zoom = zoom;
			board.discards.GetComponent<DiscardsController>().zoom = zoom;
			board.dugout.GetComponent<DugoutController>().zoom = zoom;
			board.onDeck.GetComponent<OnDeckController>().zoom = zoom;
			board.replaceGamble.GetComponent<ReplaceGambleController>().zoom = zoom;
			// Each CardTap that BuildPlayer added through Tap lies under the board's root, so
			// GetComponentsInChildren reaches all of them without a list.
			foreach (CardTap tap in board.root.GetComponentsInChildren<CardTap>()) {
				tap.zoom = zoom;
			}
		}
		freeAgentHand.GetComponent<FreeAgentHandController>().zoom = zoom;
		smallScreenFreeAgentHand.GetComponent<FreeAgentHandController>().zoom = zoom;
		buyDeckController.zoom = zoom;
		smallBuyDeckController.zoom = zoom;
		purchased.zoom = zoom;
		minors.zoom = zoom;

		// Menus. Both bars stay up; each button acts only in its own view.
		GameObject gameplayMenu = SceneKit.Panel("GameplayMenu", canvas, 800, 100);
		gameplayMenu.AddComponent<HorizontalLayoutGroup>();
		GameplayMenu gameplay = gameplayMenu.AddComponent<GameplayMenu>();
		GameObject freeAgentMenu = SceneKit.Panel("FreeAgentMenu", canvas, 600, 100);
		freeAgentMenu.AddComponent<HorizontalLayoutGroup>();
		FreeAgentMenu freeAgent = freeAgentMenu.AddComponent<FreeAgentMenu>();

		// A single dialog is shared. Both menus' Quit buttons, made by QuitMenuButton, open this
		// same object.
		GameObject quitDialog = SceneKit.Panel("QuitGameDialog", canvas, 600, 300);
		QuitGameDialog quitGameDialog = quitDialog.AddComponent<QuitGameDialog>();
		quitGameDialog.quitGameDialog = quitDialog;
		SceneKit.Label("Text", quitDialog, "Do you want to quit this game? You can resume it later.");
		SceneKit.Button("YesButton", quitDialog, "Yes", quitGameDialog.YesButtonPressed);
		SceneKit.Button("NoButton", quitDialog, "No", quitGameDialog.NoButtonPressed);
		quitDialog.SetActive(false);

		// One settings panel and toolbar are shared by both menus' Settings buttons, with the same
		// slider and toggle.
		GameObject settingsUI = SceneKit.Panel("SettingsUI", canvas, 800, 600);
		GameplaySettings gameplaySettings = settingsUI.AddComponent<GameplaySettings>();
		Slider volumeSlider = SceneKit.Slider("VolumeSlider", settingsUI, null);
		SoundVolumeSlider2 volume = volumeSlider.gameObject.AddComponent<SoundVolumeSlider2>();
		volume.audioSource = audioSource;
		volume.audioVolumeSlider = volumeSlider.gameObject;
		volume.mainCamera = mainCamera;
		// The anonymous delegate drops the slider's float argument, and ValueChanged is called
		// with none.
		volumeSlider.onValueChanged.AddListener(delegate { volume.ValueChanged(); });
		Text minVolumeLabel = SceneKit.Label("MinVolumeLabel", settingsUI, "Volume");
		Toggle fastAnimationsToggle = SceneKit.Toggle("FastAnimationsToggle", settingsUI, "Fast animations");
		Button rateAppButton = SceneKit.Button("RateAppButton", settingsUI, "Rate this app", null);
		// The RateAppButton script is added and its ButtonPressed listened to in one expression.
		rateAppButton.onClick.AddListener(rateAppButton.gameObject.AddComponent<RateAppButton>().ButtonPressed);
		Button infoButton = SceneKit.Button("BoardgameInfoButton", settingsUI, "The board game", null);
		BoardgameInfoButton boardgameInfo = infoButton.gameObject.AddComponent<BoardgameInfoButton>();
		infoButton.onClick.AddListener(boardgameInfo.ButtonPressed);
		GameObject buyBoardgamePanel = SceneKit.Panel("BuyBoardgamePanel", settingsUI, 600, 100);
		SceneKit.Label("Text", buyBoardgamePanel, "Play the board game too.");
		Button buyButton = SceneKit.Button("BuyButton", buyBoardgamePanel, "Buy", null);
		buyButton.onClick.AddListener(buyButton.gameObject.AddComponent<BuyBoardgameButton>().ButtonPressed);
		Button visitButton = SceneKit.Button("VisitButton", buyBoardgamePanel, "Visit", null);
		visitButton.onClick.AddListener(visitButton.gameObject.AddComponent<VisitBoardgameButton>().ButtonPressed);
		// The info dialog is a child of settingsUI, so it can only show while the settings panel
		// is active.
		GameObject infoDialog = SceneKit.Panel("BoardgameInfoDialog", settingsUI, 700, 500);
		SceneKit.Label("Text", infoDialog, "The game is also a board game.");
		SceneKit.Button("CloseButton", infoDialog, "Close", boardgameInfo.CloseBoardgameInfoButtonPressed);
		boardgameInfo.boardGameInfoDialog = infoDialog;
		infoDialog.SetActive(false);
		GameObject settingsToolbar = SceneKit.Panel("SettingsToolbar", canvas, 2048, 100);
		settingsToolbar.AddComponent<HorizontalLayoutGroup>();
		SceneKit.Button("ReturnButton", settingsToolbar, "Return", null);
		// The placeholder goes to SettingsButton as settingsToolbarUI and to GameplaySettings as
		// settingsToolbarPlaceholder.
		GameObject placeholder = SceneKit.Panel("Placeholder", settingsToolbar, 200, 100);
		gameplaySettings.settingsUI = settingsUI;
		gameplaySettings.settingsToolbar = settingsToolbar;
		gameplaySettings.UICanvas = canvas;
		gameplaySettings.minVolumeLbl = minVolumeLabel.gameObject;
		gameplaySettings.audioVolumeSlider = volumeSlider.gameObject;
		gameplaySettings.settingsToolbarPlaceholder = placeholder;
		gameplaySettings.buyBoardgamePanel = buyBoardgamePanel;
		// Both start hidden, after every reference to them has been handed out.
		settingsUI.SetActive(false);
		settingsToolbar.SetActive(false);

		// Each menu gets its own Quit and Settings buttons from the same helpers, and those
		// buttons share the dialog and settings objects.
		gameplay.quitButton = QuitMenuButton(gameplayMenu, quitDialog).gameObject;
		gameplay.settingsButton = SettingsMenuButton(gameplayMenu, audioSource, mainCamera, settingsUI, settingsToolbar, placeholder, volumeSlider, fastAnimationsToggle).gameObject;
		Button otherTeamButton = SceneKit.Button("OtherTeamButton", gameplayMenu, "Other team", null);
		ShowOtherPlayerButton otherTeam = otherTeamButton.gameObject.AddComponent<ShowOtherPlayerButton>();
		otherTeam.audioSource = audioSource;
		otherTeam.mainCamera = mainCamera;
		otherTeamButton.onClick.AddListener(otherTeam.ButtonPressed);
		Button freeAgentsButton = SceneKit.Button("FreeAgentsButton", gameplayMenu, "Free agents", null);
		ShowFreeAgentButton showFreeAgents = freeAgentsButton.gameObject.AddComponent<ShowFreeAgentButton>();
		showFreeAgents.audioSource = audioSource;
		showFreeAgents.mainCamera = mainCamera;
		freeAgentsButton.onClick.AddListener(showFreeAgents.ButtonPressed);
		gameplay.otherTeamButton = otherTeamButton.gameObject;
		gameplay.freeAgentsButton = freeAgentsButton.gameObject;

		freeAgent.quitButton = QuitMenuButton(freeAgentMenu, quitDialog).gameObject;
		freeAgent.settingsButton = SettingsMenuButton(freeAgentMenu, audioSource, mainCamera, settingsUI, settingsToolbar, placeholder, volumeSlider, fastAnimationsToggle).gameObject;
		Button teamButton = SceneKit.Button("TeamButton", freeAgentMenu, "Team", null);
		ReturnToPlayerScreenButton team = teamButton.gameObject.AddComponent<ReturnToPlayerScreenButton>();
		team.audioSource = audioSource;
		team.mainCamera = mainCamera;
		teamButton.onClick.AddListener(team.ButtonPressed);
		freeAgent.teamButton = teamButton.gameObject;

		// The GameControl object and its prompts
		GameControlScript gameControlScript = gameControl.AddComponent<GameControlScript>();
		LayoutManager layoutManager = gameControl.AddComponent<LayoutManager>();
		AI ai = gameControl.AddComponent<AI>();
		SaveRestoreGame saveRestore = gameControl.AddComponent<SaveRestoreGame>();
		PawnAnimationManager pawnAnimations = gameControl.AddComponent<PawnAnimationManager>();
		FreeAgentBuyPointPromptController buyPoint = gameControl.AddComponent<FreeAgentBuyPointPromptController>();
		FreeAgentBuyRoundPromptController buyRound = gameControl.AddComponent<FreeAgentBuyRoundPromptController>();
		FreeAgentSendToMinorsPromptController sendToMinors = gameControl.AddComponent<FreeAgentSendToMinorsPromptController>();
		PinchHitterPromptController pinchHitter = gameControl.AddComponent<PinchHitterPromptController>();
		PinchHitter2PromptController pinchHitter2 = gameControl.AddComponent<PinchHitter2PromptController>();
		DiscardPinchHitterPromptController discardPinchHitter = gameControl.AddComponent<DiscardPinchHitterPromptController>();
		ExtraInningPromptController extraInning = gameControl.AddComponent<ExtraInningPromptController>();
		EndOfGamePromptController endOfGame = gameControl.AddComponent<EndOfGamePromptController>();
		DeviceTransferPromptController deviceTransfer = gameControl.AddComponent<DeviceTransferPromptController>();
		VisitorSavePromptController visitorSave = gameControl.AddComponent<VisitorSavePromptController>();

		gameControlScript.cardDictionary = cardDictionary;
		gameControlScript.mainCamera = mainCamera;
		gameControlScript.freeAgentDeck = freeAgentDeck;
		gameControlScript.purchasedPlayerDeck = purchasedPlayersDeck;
		gameControlScript.sentToMinorsDeck = sentToMinorsDeck;
		gameControlScript.audioSource = audioSource;
		gameControlScript.gamePlayMenu = gameplayMenu;
		gameControlScript.freeAgentMenu = freeAgentMenu;
		gameControlScript.player1TeamHomePlatePawns = board1.homePlatePawns;
		gameControlScript.player1TeamFirstBasePawn = board1.firstBase;
		gameControlScript.player1TeamSecondBasePawn = board1.secondBase;
		gameControlScript.player1TeamThirdBasePawn = board1.thirdBase;
		gameControlScript.player1TeamScoreIndicator = board1.scoreIndicator;
		gameControlScript.player1TeamDiscards = board1.discards;
		gameControlScript.player1TeamDeck = board1.deck;
		gameControlScript.player1OnDeckCard = board1.onDeck;
		gameControlScript.player1Dugout = board1.dugout;
		gameControlScript.player1ReplaceGamble = board1.replaceGamble;
		gameControlScript.player1Clone = board1.clone;
		gameControlScript.player1GamesWonIndicator = board1.gamesWon;
		gameControlScript.player1Hud = board1.hud;
		gameControlScript.player2TeamHomePlatePawns = board2.homePlatePawns;
		gameControlScript.player2TeamFirstBasePawn = board2.firstBase;
		gameControlScript.player2TeamSecondBasePawn = board2.secondBase;
		gameControlScript.player2TeamThirdBasePawn = board2.thirdBase;
		gameControlScript.player2TeamScoreIndicator = board2.scoreIndicator;
		gameControlScript.player2TeamDiscards = board2.discards;
		gameControlScript.player2TeamDeck = board2.deck;
		gameControlScript.player2OnDeckCard = board2.onDeck;
		gameControlScript.player2Dugout = board2.dugout;
		gameControlScript.player2ReplaceGamble = board2.replaceGamble;
		gameControlScript.player2Clone = board2.clone;
		gameControlScript.player2GamesWonIndicator = board2.gamesWon;
		gameControlScript.player2Hud = board2.hud;
		// Three season entries and seven series entries per side, all starting at -1. The seven
		// match the seven score labels per side on the end-of-game prompt.
		gameControlScript.player1SeasonScores = new int[] { -1, -1, -1 };
		gameControlScript.player2SeasonScores = new int[] { -1, -1, -1 };
		gameControlScript.player1WorldSeriesScores = new int[] { -1, -1, -1, -1, -1, -1, -1 };
		gameControlScript.player2WorldSeriesScores = new int[] { -1, -1, -1, -1, -1, -1, -1 };

		layoutManager.freeAgentBuyDeck = freeAgentBuyDeck;
		layoutManager.smallScreenFreeAgentBuyDeck = smallScreenFreeAgentBuyDeck;
		layoutManager.freeAgentHand = freeAgentHand;
		layoutManager.smallScreenFreeAgentHand = smallScreenFreeAgentHand;
		layoutManager.player1Hand = board1.hand;
		layoutManager.player2Hand = board2.hand;
		layoutManager.player1SmallScreenHand = board1.smallHand;
		layoutManager.player2SmallScreenHand = board2.smallHand;

		// The AI info prompt has no message and is hidden once the AI holds it. The AI is given
		// player2's deck and dugout but not player1's.
		GameObject aiInfoPrompt = Prompt("AIInfoPrompt", canvas, "");
		ai.player1Discards = board1.discards;
		ai.player2Discards = board2.discards;
		ai.player2Deck = board2.deck;
		ai.player1OnDeck = board1.onDeck;
		ai.player2OnDeck = board2.onDeck;
		ai.player2Dugout = board2.dugout;
		ai.audioSource = audioSource;
		ai.cardDictionary = cardDictionary;
		ai.player1TeamHomePlatePawns = board1.homePlatePawns;
		ai.player1TeamFirstBasePawn = board1.firstBase;
		ai.player1TeamSecondBasePawn = board1.secondBase;
		ai.player1TeamThirdBasePawn = board1.thirdBase;
		ai.player2TeamHomePlatePawns = board2.homePlatePawns;
		ai.player2TeamFirstBasePawn = board2.firstBase;
		ai.player2TeamSecondBasePawn = board2.secondBase;
		ai.player2TeamThirdBasePawn = board2.thirdBase;
		ai.player1Scoreboard = board1.scoreIndicator;
		ai.player2Scoreboard = board2.scoreIndicator;
		ai.cameraController = mainCamera;
		ai.aiInfoPrompt = aiInfoPrompt;
		aiInfoPrompt.SetActive(false);

		// Save and restore is handed each side's piles, pawns, indicators and HUD, plus the three
		// free-agent piles.
		saveRestore.gameController = gameControl;
		saveRestore.cardDictionary = cardDictionary;
		saveRestore.mainCamera = mainCamera;
		saveRestore.freeAgentDeck = freeAgentDeck;
		saveRestore.purchasedPlayerDeck = purchasedPlayersDeck;
		saveRestore.sentToMinorsDeck = sentToMinorsDeck;
		saveRestore.player1HomePlatePawns = board1.homePlatePawns;
		saveRestore.player1FirstBasePawn = board1.firstBase;
		saveRestore.player1SecondBasePawn = board1.secondBase;
		saveRestore.player1ThirdBasePawn = board1.thirdBase;
		saveRestore.player1ScoreIndicator = board1.scoreIndicator;
		saveRestore.player1GamesWonIndicator = board1.gamesWon;
		saveRestore.player1Discards = board1.discards;
		saveRestore.player1Deck = board1.deck;
		saveRestore.player1OnDeck = board1.onDeck;
		saveRestore.player1Dugout = board1.dugout;
		saveRestore.player1Hud = board1.hud;
		saveRestore.player2HomePlatePawns = board2.homePlatePawns;
		saveRestore.player2FirstBasePawn = board2.firstBase;
		saveRestore.player2SecondBasePawn = board2.secondBase;
		saveRestore.player2ThirdBasePawn = board2.thirdBase;
		saveRestore.player2ScoreIndicator = board2.scoreIndicator;
		saveRestore.player2GamesWonIndicator = board2.gamesWon;
		saveRestore.player2Discards = board2.discards;
		saveRestore.player2Deck = board2.deck;
		saveRestore.player2OnDeck = board2.onDeck;
		saveRestore.player2Dugout = board2.dugout;
		saveRestore.player2Hud = board2.hud;

		// The pawn animations get the home plate object itself, not the row of home-plate pawns,
		// together with the three base pawns and scoreboard per side.
		pawnAnimations.player1HomePlate = board1.homePlate;
		pawnAnimations.player1FirstBase = board1.firstBase;
		pawnAnimations.player1SecondBase = board1.secondBase;
		pawnAnimations.player1ThirdBase = board1.thirdBase;
		pawnAnimations.player1Scoreboard = board1.scoreIndicator;
		pawnAnimations.player2HomePlate = board2.homePlate;
		pawnAnimations.player2FirstBase = board2.firstBase;
		pawnAnimations.player2SecondBase = board2.secondBase;
		pawnAnimations.player2ThirdBase = board2.thirdBase;
		pawnAnimations.player2Scoreboard = board2.scoreIndicator;
		pawnAnimations.mainCamera = mainCamera;
		pawnAnimations.audioSource = audioSource;

		GameObject buyPointPrompt = Prompt("FreeAgentBuyPointPrompt", canvas, "");
		buyPoint.freeAgentBuyPointPrompt = buyPointPrompt;
		buyPoint.mainCamera = mainCamera;
		buyPoint.freeAgentPurchasedPlayerDeck = purchasedPlayersDeck;
		// The buttons are children of the prompt and call the controller's refuse and pass methods
		// directly.
		buyPoint.doneButton = SceneKit.Button("DoneButton", buyPointPrompt, "I'm done", buyPoint.RefuseFreeAgentBuy).gameObject;
		buyPoint.passButton = SceneKit.Button("PassButton", buyPointPrompt, "Pass", buyPoint.PassFreeAgentBuy).gameObject;
		buyPoint.player1GamesWonIndicator = board1.gamesWon;
		buyPoint.player2GamesWonIndicator = board2.gamesWon;
		// GameControlScript keeps its own reference to the same buy-point prompt object.
		gameControlScript.freeAgentBuyPointPrompt = buyPointPrompt;

		buyRound.buyRoundInfoPrompt = Prompt("FreeAgentBuyRoundPrompt", canvas, "");
		buyRound.mainCamera = mainCamera;
		buyRound.gameController = gameControl;
		buyRound.player1Deck = board1.deck;
		buyRound.player2Deck = board2.deck;

		sendToMinors.freeAgentSendToMinorsPrompt = Prompt("FreeAgentSendToMinorsPrompt", canvas, "");
		sendToMinors.mainCamera = mainCamera;
		sendToMinors.freeAgentPurchasedPlayersDeck = purchasedPlayersDeck;
		sendToMinors.freeAgentPlayersSentToMinorsDeck = sentToMinorsDeck;
		sendToMinors.gameController = gameControl;

		// The whole prompt is the "No thanks" button, for the same reason.
		GameObject pinchHitterPrompt = Prompt("PinchHitterPrompt", canvas, "Drag a card to the on-deck circle to save it as a pinch hitter, or tap here for no thanks.");
		// A Button component on the whole prompt panel makes a tap anywhere on it refuse the pinch
		// hitter.
		pinchHitterPrompt.AddComponent<Button>().onClick.AddListener(pinchHitter.RefusePinchHitterPlacement);
		pinchHitter.pinchHitterPrompt = pinchHitterPrompt;
		pinchHitter.mainCamera = mainCamera;
		pinchHitter.player1OnDeck = board1.onDeck;
		pinchHitter.player2OnDeck = board2.onDeck;
		pinchHitter.gameController = gameControl;

		pinchHitter2.pinchHitter2Prompt = Prompt("PinchHitter2Prompt", canvas, "Drag your on-deck card or the top card of your deck to the discards.");
		pinchHitter2.mainCamera = mainCamera;
		pinchHitter2.player1Deck = board1.deck;
		pinchHitter2.player2Deck = board2.deck;
		pinchHitter2.player1Dugout = board1.dugout;
		pinchHitter2.player2Dugout = board2.dugout;

		discardPinchHitter.discardPinchHitterPrompt = Prompt("DiscardPinchHitterPrompt", canvas, "Drag your on-deck card to the dugout or back to the deck.");
		discardPinchHitter.mainCamera = mainCamera;
		discardPinchHitter.gameController = gameControl;
		discardPinchHitter.player1OnDeck = board1.onDeck;
		discardPinchHitter.player2OnDeck = board2.onDeck;

		// The extra-inning prompt is given only its message and no buttons.
		extraInning.extraInningPrompt = Prompt("ExtraInningPrompt", canvas, "Extra inning!");

		GameObject deviceTransferPrompt = Prompt("DeviceTransferPrompt", canvas, "");
		SceneKit.Button("ReadyButton", deviceTransferPrompt, "Ready", deviceTransfer.ReadyButtonPressed);
		deviceTransfer.deviceTransferPrompt = deviceTransferPrompt;

		GameObject visitorSavePrompt = Prompt("VisitorSavePrompt", canvas, "Visitor's save: drag your on-deck card or the top card of your deck to the dugout.");
		SceneKit.Button("NoThanksButton", visitorSavePrompt, "No thanks", visitorSave.NoThanksButtonPressed);
		visitorSave.visitorSavePrompt = visitorSavePrompt;
		visitorSave.mainCamera = mainCamera;

		// The end-of-game prompt is a plain panel rather than a Prompt. It is larger, 1200 by 900,
		// and its texts are child labels filled in separately.
		GameObject endOfGamePrompt = SceneKit.Panel("EndOfGamePrompt", canvas, 1200, 900);
		endOfGame.gameController = gameControl;
		endOfGame.mainCamera = mainCamera;
		endOfGame.player1Scoreboard = board1.scoreIndicator;
		endOfGame.player2Scoreboard = board2.scoreIndicator;
		endOfGame.player1GamesWon = board1.gamesWon;
		endOfGame.player2GamesWon = board2.gamesWon;
		// Each side's gamesWon marker is given to two fields here, player1GamesWon and
		// player1GamesWonIndicator, and likewise for player 2.
		endOfGame.player1GamesWonIndicator = board1.gamesWon;
		endOfGame.player2GamesWonIndicator = board2.gamesWon;
		endOfGame.player1Deck = board1.deck;
		endOfGame.player2Deck = board2.deck;
		endOfGame.endOfGamePrompt = endOfGamePrompt;
		endOfGame.endOfGameLastGameResumeTxt = SceneKit.Label("LastGame", endOfGamePrompt, "").gameObject;
		endOfGame.endOfGameSeriesResumeTxt = SceneKit.Label("Series", endOfGamePrompt, "").gameObject;
		endOfGame.player1ScoresTeamIndicator = SceneKit.Label("Player1ScoresTeam", endOfGamePrompt, "").gameObject;
		endOfGame.player1Scores = new GameObject[7];
		// Seven labels per side, named Score1 to Score7, one for each entry of the seven-long
		// series scores.
		for (int i = 0; i < 7; i++) {
			endOfGame.player1Scores[i] = SceneKit.Label("Player1Score" + (i + 1), endOfGamePrompt, "").gameObject;
		}
		endOfGame.player2ScoresTeamIndicator = SceneKit.Label("Player2ScoresTeam", endOfGamePrompt, "").gameObject;
		endOfGame.player2Scores = new GameObject[7];
		for (int i = 0; i < 7; i++) {
			endOfGame.player2Scores[i] = SceneKit.Label("Player2Score" + (i + 1), endOfGamePrompt, "").gameObject;
		}
		endOfGame.player1StatsTeamIndicator = SceneKit.Label("Player1StatsTeam", endOfGamePrompt, "").gameObject;
		endOfGame.player1RunsPerGameTxt = SceneKit.Label("Player1RunsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player1HitsPerGameTxt = SceneKit.Label("Player1HitsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player1HRsPerGameTxt = SceneKit.Label("Player1HRsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player1CancelledHitsPerGameTxt = SceneKit.Label("Player1CancelledHitsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player1ExtraInningWinsTxt = SceneKit.Label("Player1ExtraInningWins", endOfGamePrompt, "").gameObject;
		endOfGame.player1SavesTxt = SceneKit.Label("Player1Saves", endOfGamePrompt, "").gameObject;
		endOfGame.player2StatsTeamIndicator = SceneKit.Label("Player2StatsTeam", endOfGamePrompt, "").gameObject;
		endOfGame.player2RunsPerGameTxt = SceneKit.Label("Player2RunsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player2HitsPerGameTxt = SceneKit.Label("Player2HitsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player2HRsPerGameTxt = SceneKit.Label("Player2HRsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player2CancelledHitsPerGameTxt = SceneKit.Label("Player2CancelledHitsPerGame", endOfGamePrompt, "").gameObject;
		endOfGame.player2ExtraInningWinsTxt = SceneKit.Label("Player2ExtraInningWins", endOfGamePrompt, "").gameObject;
		endOfGame.player2SavesTxt = SceneKit.Label("Player2Saves", endOfGamePrompt, "").gameObject;
		SceneKit.Button("ContinueButton", endOfGamePrompt, "Continue", endOfGame.ButtonPressed);
		endOfGamePrompt.SetActive(false);

		GameObject cloneSelector = SceneKit.Panel("CloneSelector", canvas, 600, 300);
		CloneSelector selector = cloneSelector.AddComponent<CloneSelector>();
		selector.cardDictionary = cardDictionary;
		selector.gameController = gameControl;
		selector.player1Hud = board1.hud;
		selector.player2Hud = board2.hud;
		// The button panel, 600 by 900, is taller than its 600 by 300 selector.
		selector.buttonPanel = SceneKit.Panel("ButtonPanel", cloneSelector, 600, 900);
		// The loop assigns into selector.buttons without creating it, so that array must already
		// hold at least CloneSelector.maxButtons entries.
		for (int i = 0; i < CloneSelector.maxButtons; i++) {
			Button button = SceneKit.Button("Button" + i, selector.buttonPanel, "", null);
			CloneSelectorButton cloneButton = button.gameObject.AddComponent<CloneSelectorButton>();
			cloneButton.cloneSelector = cloneSelector;
			button.onClick.AddListener(cloneButton.ButtonPressed);
			selector.buttons[i] = button.gameObject;
		}
		cloneSelector.SetActive(false);
		gameControlScript.cloneSelector = cloneSelector;

		return gameControl;
	}

	/// <summary>
	/// Builds one player's piles, hands, field, tracks and HUD root under a root named after the
	/// enum value, at the given position. It leaves every field that names the other player, and
	/// every DeckCardDrag field, for WirePlayer.
	/// </summary>
	static PlayerBoard BuildPlayer(GameControlScript.Players player, Vector3 position, GameObject gameControl, GameObject cardDictionary, GameObject audioSource, GameObject mainCamera, GameObject freeAgentDeck)
	{
		PlayerBoard board = new PlayerBoard();
		board.root = SceneKit.Make(player.ToString(), null, position);

		// The deck sits at (-22, 0, 8), the card's own 5 by 7 footprint with a drop target's full
		// height. Its fifteen slots stack 0.02 apart.
		board.deck = SceneKit.Make("Deck", board.root, new Vector3(-22, 0, 8));
		DropTarget(board.deck, 5, 7);
		DeckController deck = board.deck.AddComponent<DeckController>();
		deck.player = player;
		deck.gameController = gameControl;
		deck.freeAgentDeck = freeAgentDeck;
		deck.audioSource = audioSource;
		deck.cardDictionary = cardDictionary;
		deck.cameraController = mainCamera;
		deck.cards = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			GameObject slot = Slot("Card" + i, board.deck, new Vector3(0, 1 + i * 0.02f, 0));
			SceneKit.Collider(slot, "CardLayer");
			DeckCardController card = slot.AddComponent<DeckCardController>();
			card.deck = board.deck;
			card.cardDictionary = cardDictionary;
			card.audioSource = audioSource;
			// DeckCardDrag is added bare. WirePlayer fills its fields after both boards exist.
			slot.AddComponent<DeckCardDrag>();
			Animator(slot, CardSpeed);
			Tap(slot, board.deck);
			deck.cards[i] = slot;
		}

		board.discards = SceneKit.Make("Discards", board.root, new Vector3(10, 0, 8));
		// Centred 6.3 to the right with a width of 17, the target spans local x -2.2 to 14.8. The
		// fanned slots run from -2 to 14.6, because slot 14 sits at 12.6 with a 2-wide half card.
		DropTarget(board.discards, 17, 7).center = new Vector3(6.3f, 0, 0);
		DiscardsController discards = board.discards.AddComponent<DiscardsController>();
		discards.gameController = gameControl;
		discards.cardDictionary = cardDictionary;
		discards.freeAgentDeck = freeAgentDeck;
		discards.cards = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			GameObject slot = Slot("Card" + i, board.discards, new Vector3(i * 0.9f, 1 + i * 0.02f, 0));
			SceneKit.Collider(slot, "CardLayer");
			DiscardsCardController card = slot.AddComponent<DiscardsCardController>();
			card.discards = board.discards;
			card.cardDictionary = cardDictionary;
			Animator(slot, CardSpeed);
			Tap(slot, board.discards);
			discards.cards[i] = slot;
		}

		board.dugout = SceneKit.Make("Dugout", board.root, new Vector3(-22, 0, -3));
		// Width 10 centred at 2.8 spans local x -2.2 to 7.8. The slots fan 0.4 apart, so slot 14
		// at 5.6 reaches 7.6.
		DropTarget(board.dugout, 10, 7).center = new Vector3(2.8f, 0, 0);
		DugoutController dugout = board.dugout.AddComponent<DugoutController>();
		dugout.deck = board.deck;
		dugout.gameController = gameControl;
		dugout.audioSource = audioSource;
		dugout.cardDictionary = cardDictionary;
		dugout.cards = new GameObject[15];
		for (int i = 0; i < 15; i++) {
			GameObject slot = Slot("Card" + i, board.dugout, new Vector3(i * 0.4f, 1 + i * 0.02f, 0));
			SceneKit.Collider(slot, "CardLayer");
			DugoutCardController card = slot.AddComponent<DugoutCardController>();
			card.dugout = board.dugout;
			card.cardDictionary = cardDictionary;
			Tap(slot, board.dugout);
			dugout.cards[i] = slot;
		}
		// These links are set only after the deck, discards and dugout all exist.
		deck.discards = board.discards;
		deck.dugout = board.dugout;
		discards.dugout = board.dugout;

		board.onDeck = SceneKit.Make("OnDeck", board.root, new Vector3(18, 0, -15));
		DropTarget(board.onDeck, 5, 7);
		OnDeckController onDeck = board.onDeck.AddComponent<OnDeckController>();
		onDeck.gameController = gameControl;
		onDeck.discards = board.discards;
		onDeck.dugout = board.dugout;
		onDeck.deck = board.deck;
		onDeck.audioSource = audioSource;
		// The indicator sits 3.5 toward the near edge, beside the one on-deck slot.
		SceneKit.Make("Indicator", board.onDeck, new Vector3(0, 0.5f, -3.5f)).AddComponent<OnDeckIndicatorController>();
		GameObject onDeckSlot = Slot("Card0", board.onDeck, new Vector3(0, 1, 0));
		SceneKit.Collider(onDeckSlot, "CardLayer");
		OnDeckCardController onDeckCard = onDeckSlot.AddComponent<OnDeckCardController>();
		onDeckCard.cardDictionary = cardDictionary;
		onDeckCard.onDeckDeck = board.onDeck;
		onDeckCard.gameController = gameControl;
		// The on-deck card and each hand card carry an ImmActionIndicator child made by Indicator.
		onDeckCard.immActionIndicator = Indicator(onDeckSlot);
		onDeckSlot.AddComponent<DeckCardDrag>();
		Animator(onDeckSlot, CardSpeed);
		Tap(onDeckSlot, board.onDeck);
		onDeck.cards = new GameObject[] { onDeckSlot };

		// Tablet hand: a row of six under the field
		board.hand = SceneKit.Make("Hand", board.root, new Vector3(0, 0, -15));
		HandController hand = board.hand.AddComponent<HandController>();
		hand.cards = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// Six places 5 apart, x -12.5 to 12.5, leaving a gap of 1 between cards 4 wide.
			GameObject slot = Slot("Card" + i, board.hand, new Vector3(-12.5f + 5 * i, 1, 0));
			SceneKit.Collider(slot, "CardLayer");
			HandCard(slot, board.hand, board.discards, cardDictionary, gameControl);
			slot.AddComponent<DeckCardDrag>();
			Animator(slot, CardSpeed);
			Tap(slot, board.hand);
			hand.cards[i] = slot;
		}

		// Phone hand: a column swiped up and down at the left; only the middle card is dragged.
		board.smallHand = SceneKit.Make("SmallScreenHand", board.root, new Vector3(-31, 0, 0));
		BoxCollider smallHandCollider = SceneKit.Collider(board.smallHand, "SmallScreenHandLayer");
		smallHandCollider.center = new Vector3(0, 0, -3);
		// The collider spans z -23 to 17 around the column. The slots sit at z (2 - i) * 5.9, from
		// 11.8 for i = 0 to -17.7 for i = 5, so the cards reach from 14.6 to -20.5.
		smallHandCollider.size = new Vector3(5, 1, 40);
		SmallScreenHandController smallHand = board.smallHand.AddComponent<SmallScreenHandController>();
		SmallScreenHandSwipe swipe = board.smallHand.AddComponent<SmallScreenHandSwipe>();
		swipe.audioSource = audioSource;
		swipe.gameController = gameControl;
		smallHand.cards = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			GameObject slot = Slot("Card" + i, board.smallHand, new Vector3(0, 1, (2 - i) * 5.9f));
			SceneKit.Collider(slot, "CardLayer");
			HandCard(slot, board.smallHand, board.discards, cardDictionary, gameControl);
			// The hand switches the drags of slots 0-2; the tutorial marks the card to play on any
			// slot, so the others carry one too, switched off.
			slot.AddComponent<DeckCardDrag>().enabled = i < 3;
			Animator(slot, CardSpeed);
			Tap(slot, board.smallHand);
			smallHand.cards[i] = slot;
		}
		// SmallScreenHandController is a HandController, so one loop gives both hands the same
		// references.
		foreach (HandController handController in new HandController[] { hand, smallHand }) {
			handController.gameController = gameControl;
			handController.deck = board.deck;
			handController.discards = board.discards;
			handController.onDeck = board.onDeck;
			handController.dugout = board.dugout;
			handController.cameraController = mainCamera;
			handController.audioSource = audioSource;
			handController.cardDictionary = cardDictionary;
		}

		// The replace-gamble slots get no collider and no CardTap, unlike the player's other
		// piles.
		board.replaceGamble = SceneKit.Make("ReplaceGamble", board.root, new Vector3(10, 0, -3));
		ReplaceGambleController replaceGamble = board.replaceGamble.AddComponent<ReplaceGambleController>();
		replaceGamble.discards = board.discards;
		replaceGamble.gameController = gameControl;
		replaceGamble.freeAgentDeck = freeAgentDeck;
		replaceGamble.cards = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject slot = Slot("Card" + i, board.replaceGamble, new Vector3(i * 0.9f, 1 + i * 0.02f, 0));
			slot.AddComponent<ReplaceGambleCardController>().cardDictionary = cardDictionary;
			Animator(slot, CardSpeed);
			replaceGamble.cards[i] = slot;
		}

		board.clone = SceneKit.Make("Clone", board.root, new Vector3(18, 0, -3));
		GameObject cloneSlot = Slot("Card0", board.clone, new Vector3(0, 1, 0));
		// The clone's single slot reuses DiscardsCardController, and DiscardsController learns of
		// the clone pile below.
		cloneSlot.AddComponent<DiscardsCardController>().cardDictionary = cardDictionary;
		board.clone.AddComponent<CloneController>().cards = new GameObject[] { cloneSlot };
		discards.clone = board.clone;

		// The field: the home plate, the base pawns and the hits waiting at home plate
		GameObject field = SceneKit.Make("Field", board.root);
		// Home plate sits at z -8. First and third base are at x ±7, z -1, and second is at z 6.
		board.homePlate = SceneKit.Make("HomePlate", field, new Vector3(0, 1, -8));
		board.firstBase = Pawn("FirstBase", field, new Vector3(7, 1, -1));
		board.secondBase = Pawn("SecondBase", field, new Vector3(0, 1, 6));
		board.thirdBase = Pawn("ThirdBase", field, new Vector3(-7, 1, -1));
		board.homePlatePawns = SceneKit.Make("HomePlatePawns", field, new Vector3(0, 0, -10.5f));
		HomePlatePawnController homePlatePawns = board.homePlatePawns.AddComponent<HomePlatePawnController>();
		homePlatePawns.pawns = new GameObject[HomePlatePawnController.maxPawnCount];
		for (int i = 0; i < HomePlatePawnController.maxPawnCount; i++) {
			// Home-plate pawns stand in a row 3 apart from x -6 at z -10.5. The pawn count comes
			// from HomePlatePawnController.maxPawnCount.
			homePlatePawns.pawns[i] = Pawn("Pawn" + i, board.homePlatePawns, new Vector3(-6 + 3 * i, 1, 0));
		}

		// The run track along the top: the marker steps 3.62 a run and the +10 markers show past
		// nine.
		GameObject scoreTrack = SceneKit.Make("ScoreTrack", board.root, new Vector3(-2, 0, 17.5f));
		board.scoreIndicator = Marker("ScoreIndicator", scoreTrack, new Vector3(-12.2f, 1, 0));
		GameObject plus10Scores = SceneKit.Make("Plus10Scores", scoreTrack);
		Plus10ScoresController plus10 = plus10Scores.AddComponent<Plus10ScoresController>();
		GameObject[] markers = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			// The ten +10 markers sit 2.5 below the track at the same x steps, from -12.2 up to
			// -12.2 + 9 * 3.62 = 20.38.
			markers[i] = Marker("Plus10_" + (i + 1), plus10Scores, new Vector3(-12.2f + 3.62f * i, 1, -2.5f));
			markers[i].AddComponent<Plus10ScoreController>();
		}
		// The controller has ten named fields rather than an array, so each marker is assigned by
		// hand in order.
		plus10.plus10_1 = markers[0];
		plus10.plus10_2 = markers[1];
		plus10.plus10_3 = markers[2];
		plus10.plus10_4 = markers[3];
		plus10.plus10_5 = markers[4];
		plus10.plus10_6 = markers[5];
		plus10.plus10_7 = markers[6];
		plus10.plus10_8 = markers[7];
		plus10.plus10_9 = markers[8];
		plus10.plus10_10 = markers[9];
		// The score marker's controller is given the parent of the +10 markers, not the markers
		// themselves.
		board.scoreIndicator.AddComponent<ScoreIndicatorController>().plus10Scores = plus10Scores;

		GameObject gamesWonTrack = SceneKit.Make("GamesWonTrack", board.root, new Vector3(25.5f, 0, -4));
		board.gamesWon = Marker("GamesWon", gamesWonTrack, new Vector3(0, 1, 6));
		board.gamesWon.AddComponent<GamesWonIndicatorScript>();

		board.homeVis = Marker("HomeVisIndicator", board.root, new Vector3(25.5f, 1, -17));
		HomeVisIndicatorScript homeVis = board.homeVis.AddComponent<HomeVisIndicatorScript>();
		homeVis.player = player;
		homeVis.gameController = gameControl;
		string[] teams = new string[] { "Boston", "LA", "NewYork", "SanFrancisco" };
		homeVis.textures = new Texture[8];
		// Each team's pair fills two places: home at 2i and visitor at 2i+1, so team 2 uses 4 and
		// 5.
		for (int i = 0; i < 4; i++) {
			homeVis.textures[2 * i] = new Texture2D("Home" + teams[i]);
			homeVis.textures[2 * i + 1] = new Texture2D("Visitor" + teams[i]);
		}

		// The HUD: a small copy of the opponent's board, wired in WirePlayer
		GameObject hudParent = SceneKit.Make("HUDParent", board.root, new Vector3(20, 0, -9));
		// Only the HUD's two scripts are added here. Its markers and the links to the opponent
		// come in WirePlayer.
		board.hud = SceneKit.Make("HUD", hudParent);
		board.hud.AddComponent<HUDOpponentBoard>();
		board.hud.AddComponent<HUDPlayerType>();
		return board;
	}

	/// <summary>
	/// The fields that name the other player's objects, and the HUD's own objects.
	/// </summary>
	static void WirePlayer(PlayerBoard board, PlayerBoard opponent, PlayerBoard board1, PlayerBoard board2, GameObject cardDictionary, GameObject gameControl)
	{
		board.homeVis.GetComponent<HomeVisIndicatorScript>().player1Deck = board1.deck;
		board.homeVis.GetComponent<HomeVisIndicatorScript>().player2Deck = board2.deck;
		board.hand.GetComponent<HandController>().player1OnDeckCard = board1.onDeck;
		board.hand.GetComponent<HandController>().player2OnDeckCard = board2.onDeck;
		board.smallHand.GetComponent<HandController>().player1OnDeckCard = board1.onDeck;
		board.smallHand.GetComponent<HandController>().player2OnDeckCard = board2.onDeck;
		// GetComponentsInChildren includes disabled components. So every drag under the root gets
		// wired: deck, on-deck, tablet hand and all six phone-hand slots, the three switched off
		// included.
		foreach (DeckCardDrag drag in board.root.GetComponentsInChildren<DeckCardDrag>()) {
			drag.discards = board.discards;
			drag.onDeck = board.onDeck;
			drag.deck = board.deck;
			drag.dugout = board.dugout;
			// The camera and the player both come from this side's DeckController, which
			// BuildPlayer filled.
			drag.mainCamera = board.deck.GetComponent<DeckController>().cameraController;
			drag.gameController = gameControl;
			drag.cardDictionary = cardDictionary;
			drag.player1OnDeckCard = board1.onDeck;
			drag.player2OnDeckCard = board2.onDeck;
			drag.player = board.deck.GetComponent<DeckController>().player;
			// Every drag starts with tutorialStepTarget false.
			drag.tutorialStepTarget = false;
		}

		HUDOpponentBoard hud = board.hud.GetComponent<HUDOpponentBoard>();
		// The base markers sit 1.5 from the HUD's centre in the shape of the field's diamond.
		hud.firstBaseIndicator = Marker("FirstBase", board.hud, new Vector3(1.5f, 1, 0));
		hud.secondBaseIndicator = Marker("SecondBase", board.hud, new Vector3(0, 1, 1.5f));
		hud.thirdBaseIndicator = Marker("ThirdBase", board.hud, new Vector3(-1.5f, 1, 0));
		hud.homePlateIndicators = SceneKit.Make("HomePlateIndicators", board.hud, new Vector3(0, 0, -2));
		HUDHomePlateIndicators indicators = hud.homePlateIndicators.AddComponent<HUDHomePlateIndicators>();
		indicators.indicators = new GameObject[HomePlatePawnController.maxPawnCount];
		for (int i = 0; i < HomePlatePawnController.maxPawnCount; i++) {
			// Indicators step 1 apart from x -2, and each one gets a TextMesh on a child named
			// Label.
			indicators.indicators[i] = Marker("Indicator" + i, hud.homePlateIndicators, new Vector3(-2 + i, 1, 0));
			SceneKit.Make("Label", indicators.indicators[i]).AddComponent<TextMesh>();
		}
		// The HUD is given the opponent's pawns array itself, the same one the opponent's
		// HomePlatePawnController holds.
		indicators.opponentHomePlatePawns = opponent.homePlatePawns.GetComponent<HomePlatePawnController>().pawns;
		hud.opponentFirstBasePawn = opponent.firstBase;
		hud.opponentSecondBasePawn = opponent.secondBase;
		hud.opponentThirdBasePawn = opponent.thirdBase;
		hud.opponentScoreboard = opponent.scoreIndicator;
		hud.opponentDiscards = opponent.discards;
		hud.cardDictionary = cardDictionary;
		hud.gameControl = gameControl;
		hud.scoreIndicator = SceneKit.Make("Score", board.hud, new Vector3(0, 0, 2.5f));
		HUDScoreboard score = hud.scoreIndicator.AddComponent<HUDScoreboard>();
		score.scoreTens = Marker("Tens", hud.scoreIndicator, new Vector3(-0.5f, 1, 0));
		score.scoreOnes = Marker("Ones", hud.scoreIndicator, new Vector3(0.5f, 1, 0));
		// The digit textures are indexed by the digit they show, 0 to 9, and are shared by the
		// tens and ones markers.
		score.textures = new Texture[10];
		for (int i = 0; i < 10; i++) {
			score.textures[i] = new Texture2D("Digit" + i);
		}
		hud.playerTypeIndicator = Marker("PlayerType", board.hud, new Vector3(2.5f, 1, 2.5f));
		HUDPlayerType playerType = board.hud.GetComponent<HUDPlayerType>();
		// The player-type marker is stored on both HUD scripts.
		playerType.playerTypeIndicator = hud.playerTypeIndicator;
		playerType.naturalTexture = new Texture2D("Natural");
		playerType.cyborgTexture = new Texture2D("Cyborg");
		playerType.robotTexture = new Texture2D("Robot");
	}

	// A card slot: a blank card the size of the board's cards.
	static GameObject Slot(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject slot = SceneKit.Card(name, parent, localPosition);
		// The CardScale set here replaces any scale SceneKit.Card gave, so every slot made through
		// Slot has the same footprint.
		slot.transform.localScale = CardScale;
		return slot;
	}

	// A drop target's collider reaches far above any card, lifted ones included.
	static BoxCollider DropTarget(GameObject go, float width, float depth)
	{
		BoxCollider box = SceneKit.Collider(go, null);
		// The box is returned so callers can shift its center, as the discards and dugout do.
		box.size = new Vector3(width, DropHeight, depth);
		return box;
	}

	static void Animator(GameObject go, float speed)
	{
		go.AddComponent<ObjectAnimator>().positionSpeed = speed;
	}

	static void Tap(GameObject slot, GameObject pile)
	{
		// The tap is bound to the pile the slot belongs to.
		slot.AddComponent<CardTap>().pile = pile;
	}

	static GameObject Indicator(GameObject slot)
	{
		GameObject indicator = SceneKit.Make("ImmActionIndicator", slot, new Vector3(1.5f, 0.2f, 2.3f));
		// The texture is made from the fixed name ImmActionIndicator.
		indicator.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D("ImmActionIndicator");
		return indicator;
	}

	static void HandCard(GameObject slot, GameObject hand, GameObject discards, GameObject cardDictionary, GameObject gameControl)
	{
		// Used for both hands. The hand passed in is the tablet or phone hand object the slot sits
		// under.
		HandCardController card = slot.AddComponent<HandCardController>();
		card.hand = hand;
		card.discards = discards;
		card.cardDictionary = cardDictionary;
		card.gameController = gameControl;
		card.immActionIndicator = Indicator(slot);
	}

	static GameObject Pawn(string name, GameObject parent, Vector3 localPosition)
	{
		// A pawn is a marker that can be moved. It has the PawnController and an ObjectAnimator at
		// PawnSpeed, and no collider.
		GameObject pawn = Marker(name, parent, localPosition);
		pawn.AddComponent<PawnController>();
		Animator(pawn, PawnSpeed);
		return pawn;
	}

	static GameObject Marker(string name, GameObject parent, Vector3 localPosition)
	{
		GameObject marker = SceneKit.Make(name, parent, localPosition);
		// The uniform 1.5 scale and the texture name come from the object's name, so the base
		// pawns and the HUD's base markers of the same name ask for the same texture.
		marker.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		marker.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(name);
		return marker;
	}

	static void FreeAgentDrag(GameObject slot, GameObject gameControl, GameObject purchasedPlayersDeck, GameObject cardDictionary, GameObject freeAgentDeck, GameObject sentToMinorsDeck)
	{
		// The drag gets the three free-agent piles. The Animator call also gives the slot its
		// ObjectAnimator at CardSpeed.
		FreeAgentCardDrag drag = slot.AddComponent<FreeAgentCardDrag>();
		drag.gameController = gameControl;
		drag.purchasedPlayerDeck = purchasedPlayersDeck;
		drag.cardDictionary = cardDictionary;
		drag.freeAgentDeck = freeAgentDeck;
		drag.freeAgentSentToMinorsDeck = sentToMinorsDeck;
		Animator(slot, CardSpeed);
	}

	static GameObject Arrow(string name, GameObject parent, float x, int segment, bool right, GameObject buyDeck)
	{
		GameObject arrow = Marker(name, parent, new Vector3(x, 1, 0));
		SceneKit.Collider(arrow, null);
		// The indicator records which segment it belongs to, and right selects which of the two
		// tap scripts the arrow gets.
		FreeAgentBuyDeckMoveIndicatorController indicator = arrow.AddComponent<FreeAgentBuyDeckMoveIndicatorController>();
		indicator.indicatorOnSegment = segment;
		indicator.freeAgentBuyDeck = buyDeck;
		if (right) {
			arrow.AddComponent<FreeAgentBuyDeckMoveRightTap>().freeAgentBuyDeck = buyDeck;
		} else {
			arrow.AddComponent<FreeAgentBuyDeckMoveLeftTap>().freeAgentBuyDeck = buyDeck;
		}
		return arrow;
	}

	// A prompt carries its message itself: the controllers size it in Start, when it is already
	// hidden and its children are out of reach.
	static GameObject Prompt(string name, GameObject canvas, string message)
	{
		// Every Prompt is 800 by 300, with a Text component on the prompt panel itself rather than
		// on a child.
		GameObject prompt = SceneKit.Panel(name, canvas, 800, 300);
		prompt.AddComponent<Text>().text = message;
		return prompt;
	}

	/// <summary>
	/// Called once per menu. Each call makes a new button but points it at the same quit dialog.
	/// </summary>
	static Button QuitMenuButton(GameObject menu, GameObject quitDialog)
	{
		Button button = SceneKit.Button("QuitButton", menu, "Quit", null);
		QuitGameButton quit = button.gameObject.AddComponent<QuitGameButton>();
		quit.quitGameDialog = quitDialog;
		button.onClick.AddListener(quit.ButtonPressed);
		return button;
	}

	static Button SettingsMenuButton(GameObject menu, GameObject audioSource, GameObject mainCamera, GameObject settingsUI, GameObject settingsToolbar, GameObject placeholder, Slider volumeSlider, Toggle fastAnimationsToggle)
	{
		Button button = SceneKit.Button("SettingsButton", menu, "Settings", null);
		SettingsButton settings = button.gameObject.AddComponent<SettingsButton>();
		settings.audioSource = audioSource;
		settings.mainCamera = mainCamera;
		settings.settingsUI = settingsUI;
		settings.toolbarUI = settingsToolbar;
		// The toolbar goes to toolbarUI, while the placeholder inside it goes to
		// settingsToolbarUI.
		settings.settingsToolbarUI = placeholder;
		settings.audioVolumeSlider = volumeSlider.gameObject;
		settings.fastAnimationsToggle = fastAnimationsToggle.gameObject;
		button.onClick.AddListener(settings.ButtonPressed);
		return button;
	}
}
