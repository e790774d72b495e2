/*
 * Builds the AI test scene on top of GameBoard.Build and turns on both expansions. It then hangs a
 * vertical panel of twelve buttons under the canvas and hands that panel's script the
 * GameControl's pawns, piles, scoreboards, on-deck cards and decks. Each button gets its own
 * AITestN component wired to its own pair of markers, so button i runs only test i+1. Last, every
 * hand slot gets a debug card behaviour, and every pawn gets a collider and a debug pawn
 * behaviour. GameBoard.Build has to run first, because everything here reads objects it made and
 * fields it filled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The AI test panel: the shared board with a column of twelve test buttons (Canvas/AITestPanel/
/// Test1..Test12), each of which stages a position, asks the computer for its play and shows its
/// GreenCheck or RedX. Hand cards and pawns have the debug behaviours, so a tap cycles their looks.
/// </summary>
public static class AITestScene
{
	public static void Build()
	{
		// Build returns the GameControl object. The GameControlScript and LayoutManager read from
		// it are the components Build added and filled, so their fields already name the board's
		// objects.
		GameObject gameControl = GameBoard.Build();
		GameControlScript gameControlScript = gameControl.GetComponent<GameControlScript>();
		LayoutManager layoutManager = gameControl.GetComponent<LayoutManager>();
		// The tests use expansion cards, which get AI values only with the expansions on.
		gameControlScript.useExpansion1 = true;
		gameControlScript.useExpansion2 = true;

		// GameObject.Find returns an active object of that name. Here that is the canvas
		// GameBoard.Build made, which it never deactivates.
		GameObject canvas = GameObject.Find("Canvas");
		GameObject testPanel = SceneKit.Panel("AITestPanel", canvas, 300, 1000);
		testPanel.AddComponent<VerticalLayoutGroup>();
		AITestPanel panel = testPanel.AddComponent<AITestPanel>();
		// The panel receives the very objects GameControlScript holds, not copies, so both scripts
		// refer to the same pawns, piles and decks.
		panel.gameControl = gameControl;
		panel.cardDictionary = gameControlScript.cardDictionary;
		panel.player1FirstBasePawn = gameControlScript.player1TeamFirstBasePawn;
		panel.player1SecondBasePawn = gameControlScript.player1TeamSecondBasePawn;
		panel.player1ThirdBasePawn = gameControlScript.player1TeamThirdBasePawn;
		panel.player1HomePlatePawns = gameControlScript.player1TeamHomePlatePawns;
		panel.player2FirstBasePawn = gameControlScript.player2TeamFirstBasePawn;
		panel.player2SecondBasePawn = gameControlScript.player2TeamSecondBasePawn;
		panel.player2ThirdBasePawn = gameControlScript.player2TeamThirdBasePawn;
		panel.player2HomePlatePawns = gameControlScript.player2TeamHomePlatePawns;
		panel.player1Discards = gameControlScript.player1TeamDiscards;
		panel.player2Discards = gameControlScript.player2TeamDiscards;
		panel.player1Scoreboard = gameControlScript.player1TeamScoreIndicator;
		panel.player2Scoreboard = gameControlScript.player2TeamScoreIndicator;
		panel.player1OnDeck = gameControlScript.player1OnDeckCard;
		panel.player2OnDeck = gameControlScript.player2OnDeckCard;
		panel.player1Deck = gameControlScript.player1TeamDeck;
		panel.player2Deck = gameControlScript.player2TeamDeck;

		// Each test button carries its result markers, hidden until the test has run.
		Button[] buttons = new Button[12];
		GameObject[] greenChecks = new GameObject[12];
		GameObject[] redXs = new GameObject[12];
		// The count 12 must match the twelve AITestN wirings below. Button i is named Test(i+1),
		// and each marker is a 40 by 40 child panel with an Image, switched off until a test shows
		// its result.
		for (int i = 0; i < 12; i++) {
			buttons[i] = SceneKit.Button("Test" + (i + 1), testPanel, "Test " + (i + 1), null);
			greenChecks[i] = SceneKit.Panel("GreenCheck", buttons[i].gameObject, 40, 40);
			greenChecks[i].AddComponent<Image>();
			greenChecks[i].SetActive(false);
			redXs[i] = SceneKit.Panel("RedX", buttons[i].gameObject, 40, 40);
			redXs[i].AddComponent<Image>();
			redXs[i].SetActive(false);
		}

		// Each test is wired in the same four steps: the component goes on its own button, takes
		// that button's two markers and the shared panel, and has its ButtonPressed added as the
		// click listener. Tests 2 to 12 repeat this with index n-1.
		AITest1 test1 = buttons[0].gameObject.AddComponent<AITest1>();
		test1.greenCheck = greenChecks[0];
		test1.redX = redXs[0];
		test1.testPanel = testPanel;
		buttons[0].onClick.AddListener(test1.ButtonPressed);

		AITest2 test2 = buttons[1].gameObject.AddComponent<AITest2>();
		test2.greenCheck = greenChecks[1];
		test2.redX = redXs[1];
		test2.testPanel = testPanel;
		buttons[1].onClick.AddListener(test2.ButtonPressed);

		AITest3 test3 = buttons[2].gameObject.AddComponent<AITest3>();
		test3.greenCheck = greenChecks[2];
		test3.redX = redXs[2];
		test3.testPanel = testPanel;
		buttons[2].onClick.AddListener(test3.ButtonPressed);

		AITest4 test4 = buttons[3].gameObject.AddComponent<AITest4>();
		test4.greenCheck = greenChecks[3];
		test4.redX = redXs[3];
		test4.testPanel = testPanel;
		buttons[3].onClick.AddListener(test4.ButtonPressed);

		AITest5 test5 = buttons[4].gameObject.AddComponent<AITest5>();
		test5.greenCheck = greenChecks[4];
		test5.redX = redXs[4];
		test5.testPanel = testPanel;
		buttons[4].onClick.AddListener(test5.ButtonPressed);

		AITest6 test6 = buttons[5].gameObject.AddComponent<AITest6>();
		test6.greenCheck = greenChecks[5];
		test6.redX = redXs[5];
		test6.testPanel = testPanel;
		buttons[5].onClick.AddListener(test6.ButtonPressed);

		AITest7 test7 = buttons[6].gameObject.AddComponent<AITest7>();
		test7.greenCheck = greenChecks[6];
		test7.redX = redXs[6];
		test7.testPanel = testPanel;
		buttons[6].onClick.AddListener(test7.ButtonPressed);

		AITest8 test8 = buttons[7].gameObject.AddComponent<AITest8>();
		test8.greenCheck = greenChecks[7];
		test8.redX = redXs[7];
		test8.testPanel = testPanel;
		buttons[7].onClick.AddListener(test8.ButtonPressed);

		AITest9 test9 = buttons[8].gameObject.AddComponent<AITest9>();
		test9.greenCheck = greenChecks[8];
		test9.redX = redXs[8];
		test9.testPanel = testPanel;
		buttons[8].onClick.AddListener(test9.ButtonPressed);

		AITest10 test10 = buttons[9].gameObject.AddComponent<AITest10>();
		test10.greenCheck = greenChecks[9];
		test10.redX = redXs[9];
		test10.testPanel = testPanel;
		buttons[9].onClick.AddListener(test10.ButtonPressed);

		AITest11 test11 = buttons[10].gameObject.AddComponent<AITest11>();
		test11.greenCheck = greenChecks[10];
		test11.redX = redXs[10];
		test11.testPanel = testPanel;
		buttons[10].onClick.AddListener(test11.ButtonPressed);

		AITest12 test12 = buttons[11].gameObject.AddComponent<AITest12>();
		test12.greenCheck = greenChecks[11];
		test12.redX = redXs[11];
		test12.testPanel = testPanel;
		buttons[11].onClick.AddListener(test12.ButtonPressed);

		// Debug looks: every hand card, and every pawn with a collider so a tap reaches it.
		GameObject[] hands = { layoutManager.player1Hand, layoutManager.player2Hand, layoutManager.player1SmallScreenHand, layoutManager.player2SmallScreenHand };
		// The list holds the tablet and phone hands of both players, so every hand slot carries
		// the debug behaviour whichever layout is showing. GetComponent<HandController> also finds
		// the phone hands' SmallScreenHandController, which GameBoard itself treats as a
		// HandController.
		foreach (GameObject hand in hands) {
			foreach (GameObject card in hand.GetComponent<HandController>().cards) {
				card.AddComponent<DebugCardBehavior>();
			}
		}
		GameObject[] homePlates = { gameControlScript.player1TeamHomePlatePawns, gameControlScript.player2TeamHomePlatePawns };
		// Each side's home-plate pawns come from its HomePlatePawnController's pawns array,
		// HomePlatePawnController.maxPawnCount of them. The six base pawns are handled one by one
		// below.
		foreach (GameObject homePlate in homePlates) {
			foreach (GameObject pawn in homePlate.GetComponent<HomePlatePawnController>().pawns) {
				DebugPawn(pawn);
			}
		}
		DebugPawn(gameControlScript.player1TeamFirstBasePawn);
		DebugPawn(gameControlScript.player1TeamSecondBasePawn);
		DebugPawn(gameControlScript.player1TeamThirdBasePawn);
		DebugPawn(gameControlScript.player2TeamFirstBasePawn);
		DebugPawn(gameControlScript.player2TeamSecondBasePawn);
		DebugPawn(gameControlScript.player2TeamThirdBasePawn);
	}

	/// <summary>
	/// The collider is added before the debug behaviour. GameBoard.Pawn adds no collider of its
	/// own, so without this step a tap on a pawn would have nothing to hit.
	/// </summary>
	static void DebugPawn(GameObject pawn)
	{
		SceneKit.Collider(pawn, null);
		pawn.AddComponent<DebugPawnBehavior>();
	}
}
