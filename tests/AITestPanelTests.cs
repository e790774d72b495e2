/*
 * Drives the AITest scene through the host session h by clicking the panel's numbered test
 * buttons, tapping hand cards and pawns, and pressing the other-team button. It checks the log
 * lines each click adds, the check or cross marks shown, the display state of the tapped objects
 * and which board the camera shows. Every test starts the scene afresh.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The AI test panel: each test button stages its position and shows the AI's verdict; taps cycle
/// the looks of hand cards and pawns.
/// </summary>
public class AITestPanelTests : GameTest
{
	/// <summary>
	/// Prefix for the test buttons; appending a number from 1 to 12 names a button, e.g.
	/// "Canvas/AITestPanel/Test12".
	/// </summary>
	const string Panel = "Canvas/AITestPanel/Test";

	[Fact]
	public void EachTestButtonShowsTheVerdictTheAIReached()
	{
		Start("AITest");
		for (int i = 1; i <= 12; i++) {
			// The log length before the click lets GetRange take only the lines this click
			// produced: with 40 lines before and 3 added, GetRange(40, 3). A verdict left by an
			// earlier test would otherwise count again.
			int from = log.Count;
			Click(Panel + i);
			List<string> lines = log.GetRange(from, log.Count - from);
			bool passed = lines.Contains("Test Passed");
			// At least one verdict line is required; the message names the test number when it is
			// missing.
			Assert.True(passed || lines.Contains("Test Failed"), "test " + i);
			// The green check must be shown exactly when the test passed, and the red X exactly
			// when it did not.
			Assert.Equal(passed, Shown(Panel + i + "/GreenCheck"));
			Assert.Equal(!passed, Shown(Panel + i + "/RedX"));
		}
		AssertNoErrors();
	}

	[Fact]
	public void TapsCycleAHandCardAndAPawn()
	{
		Start("AITest");
		// Test 1 stages a position that fills Player1's hand, so there is a card to tap.
		Click(Panel + "1");
		HandCardController card = h.Find("Player1/Hand/Card0").GetComponent<HandCardController>();
		Assert.Equal(HandCardController.DisplayType.Face, card.display);
		// A hand card cycles Face, Back, Face, still holding card 21, and a third tap deactivates
		// it.
		Tap("Player1/Hand/Card0");
		Assert.Equal(HandCardController.DisplayType.Back, card.display);
		Tap("Player1/Hand/Card0");
		Assert.Equal(HandCardController.DisplayType.Face, card.display);
		Assert.Equal(21, card.cardId);
		Tap("Player1/Hand/Card0");
		Assert.False(card.gameObject.activeSelf);

		PawnController pawn = h.Find("Player1/Field/ThirdBase").GetComponent<PawnController>();
		// A pawn cycles Average/Single, Fast/Double, Slow/HomeRun, and the fourth tap deactivates
		// it.
		Tap("Player1/Field/ThirdBase");
		Assert.Equal(CardController.Speed.Average, pawn.playerSpeed);
		Assert.Equal(CardController.HitTypes.Single, pawn.hitType);
		Tap("Player1/Field/ThirdBase");
		Assert.Equal(CardController.Speed.Fast, pawn.playerSpeed);
		Assert.Equal(CardController.HitTypes.Double, pawn.hitType);
		Tap("Player1/Field/ThirdBase");
		Assert.Equal(CardController.Speed.Slow, pawn.playerSpeed);
		Assert.Equal(CardController.HitTypes.HomeRun, pawn.hitType);
		Tap("Player1/Field/ThirdBase");
		Assert.False(pawn.gameObject.activeSelf);
		AssertNoErrors();
	}

	// A test stages its runners on the bases it names; the next test first clears the discards,
	// on-deck cards and pawns.
	[Fact]
	public void ATestStagesItsPositionOnAClearedBoard()
	{
		Start("AITest");
		// Test 12 puts Player1's runners on first and second and Player2's on second, with three
		// pawns at Player1's home plate.
		Click(Panel + "12");
		Assert.True(Shown("Player1/Field/FirstBase"));
		Assert.True(Shown("Player1/Field/SecondBase"));
		Assert.False(Shown("Player1/Field/ThirdBase"));
		Assert.True(Shown("Player2/Field/SecondBase"));
		Assert.Equal(3, h.Find("Player1/Field/HomePlatePawns").GetComponent<HomePlatePawnController>().pawnCount);

		// After test 4, none of test 12's runners remain, and the pawn count, discards and on-deck
		// cards are test 4's own, so the board was cleared before staging.
		Click(Panel + "4");
		Assert.False(Shown("Player1/Field/FirstBase"));
		Assert.False(Shown("Player1/Field/SecondBase"));
		Assert.False(Shown("Player2/Field/SecondBase"));
		Assert.Equal(1, h.Find("Player1/Field/HomePlatePawns").GetComponent<HomePlatePawnController>().pawnCount);
		Assert.Equal(6, h.Find("Player1/Discards").GetComponent<DiscardsController>().cardCount);
		Assert.Equal(0, h.Find("Player1/OnDeck").GetComponent<OnDeckController>().cardCount);
		Assert.Equal(42, h.Find("Player2/OnDeck").GetComponent<OnDeckController>().GetCard());
	}

	// The camera starts over Player1's board, so the first press shows Player2's.
	[Fact]
	public void OtherTeamButtonShowsTheOtherBoardAtTheFirstPress()
	{
		Start("AITest");
		// Before any press, Player2's deck cannot be tapped because the camera is over Player1's
		// board.
		Assert.StartsWith("object off screen", h.Run("tap Player2/Deck/Card0"));
		Next(h, "click Canvas/GameplayMenu/OtherTeamButton", 3);
		Assert.Equal(GameControlScript.Players.Player2, h.Find("Main Camera").GetComponent<CameraController>().playerShown);
		Assert.StartsWith("tapped", h.Run("tap Player2/Deck/Card0"));
		// A second press brings the camera back to Player1's board.
		Next(h, "click Canvas/GameplayMenu/OtherTeamButton", 3);
		Assert.StartsWith("tapped", h.Run("tap Player1/Deck/Card0"));
	}

	void Tap(string path)
	{
		// The last path segment is the name expected in the reply; with no slash, LastIndexOf
		// gives -1 and the whole path is used.
		string name = path.Substring(path.LastIndexOf('/') + 1);
		// "Player1/Hand/Card0" must answer "tapped Player1/Hand/Card0 (hit Card0)", so the tap has
		// to land on that very object and not on something over it.
		Assert.Equal("tapped " + path + " (hit " + name + ")", h.Run("tap " + path));
	}
}
