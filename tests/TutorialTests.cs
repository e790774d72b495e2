/*
 * Plays each tutorial lesson from the splash scene to its reward through the calls on h, the same
 * way every time. StartLesson assigns h and opens a lesson. NextTo and Move then move it on, with
 * NextTo pressing Next and Move performing the one move a locked step waits for. AssertLessonDone
 * checks the finished state. Every helper reads the current step again from Tutorial(), so the
 * helpers can be called in any order a lesson's script needs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Steps = TutorialControl.TutorialSteps;

/// <summary>
/// The tutorial from the main menu: each lesson from its first step to its end with Next and the
/// user's own moves, its reward, and the way back to the main menu.
/// </summary>
public class TutorialTests : GameTest
{
	/// <summary>
	/// Shared by NextTo, Move and the exit test, so it must match the panel's button path in every
	/// lesson.
	/// </summary>
	const string NextButton = "Canvas/TutorialPanel/NextButton";

	/// <summary>
	/// Looked up anew on each call, so it always reads the controller in whichever scene is loaded
	/// at that moment.
	/// </summary>
	TutorialControl Tutorial()
	{
		return h.Find("GameControl").GetComponent<TutorialControl>();
	}

	/// <summary>
	/// The player number is joined into the path, so 1 reads "Player1/ScoreTrack/ScoreIndicator"
	/// and 2 reads Player2's.
	/// </summary>
	int Score(int player)
	{
		return h.Find("Player" + player + "/ScoreTrack/ScoreIndicator").GetComponent<ScoreIndicatorController>().score;
	}

	/// <summary>
	/// Every lesson test must call this first, because it assigns h; phone is passed on to Start
	/// for the small-screen layout.
	/// </summary>
	void StartLesson(int lesson, bool phone = false)
	{
		h = Start("SplashIntro", phone);
		Click("Canvas/MainMenuUI/TutorialButton");
		h.Wait(1);
		Assert.Equal("Tutorial", h.Run("scene"));
		Click("Canvas/CourseMenu/Course" + lesson + "/StartButton");
		h.Wait(1);
		Assert.True(Shown("Canvas/TutorialPanel"));
		Assert.False(Shown("Canvas/CourseMenu") || Shown("Canvas/TutorialToolbar"));
	}

	// Presses Next whenever it can be pressed, until the lesson has reached the step.
	void NextTo(Steps step)
	{
		Button next = h.Find(NextButton).GetComponent<Button>();
		// The loop stops after 100 one-tick waits. A lesson that never reaches the step, for
		// example one blocked on a move nobody makes, fails at the assert below instead of
		// hanging.
		for (int i = 0; i < 100 && Tutorial().currentStep != step; i++) {
			// Steps that wait for the user leave Next locked, so the loop only waits through them.
			if (next.interactable)
				Click(NextButton);
			h.Wait(1);
		}
		Assert.Equal(step, Tutorial().currentStep);
	}

	// A step that waits for the user locks Next; only the move it asks for takes the lesson on.
	void Move(string command, Steps waiting)
	{
		// Lets the step settle before checking that it is the one expected and that Next is
		// locked.
		h.Wait(3);
		Assert.Equal(waiting, Tutorial().currentStep);
		Assert.False(h.Find(NextButton).GetComponent<Button>().interactable);
		string result = h.Run(command);
		// The command's result is passed as the failure message, so a rejected move shows what
		// went wrong.
		Assert.True(result.StartsWith("clicked") || result.StartsWith("dragged") || result.StartsWith("held") || result.StartsWith("tapped"), result);
		h.Wait(1);
		// The move must have done something: either the step moved on or Next was unlocked for it.
		Assert.True(Tutorial().currentStep != waiting || h.Find(NextButton).GetComponent<Button>().interactable);
	}

	/// <summary>
	/// Only active cards are searched, because hidden slots can keep an old cardId.
	/// </summary>
	string HandSlot(int cardId)
	{
		HandController hand = h.Find("Player1/Hand").GetComponent<HandController>();
		for (int i = 0; i < hand.cards.Length; i++)
			if (hand.cards[i].activeSelf && hand.cards[i].GetComponent<HandCardController>().cardId == cardId)
				return "Player1/Hand/Card" + i;
		// Not a hand path, so the command built from it names no card.
		return "no card " + cardId;
	}

	void AssertLessonDone(int lesson)
	{
		// Called after the lesson's last step. It checks the panel is hidden, the reward and
		// toolbar are shown, the camera is back on Tutorial, and the PlayerPrefs flag is 1.
		h.Wait(1);
		Assert.False(Shown("Canvas/TutorialPanel"));
		Assert.True(Shown("Canvas/CourseMenu/Course" + lesson + "/Reward"));
		Assert.True(Shown("Canvas/TutorialToolbar/MainMenuButton"));
		Assert.Equal(CameraController.Display.Tutorial, h.Find("Main Camera").GetComponent<CameraController>().displayShown);
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial" + lesson + "Done"));
		AssertNoErrors();
	}

	[Fact]
	public void LessonOneBasics()
	{
		StartLesson(1);
		Assert.StartsWith("Welcome to the tutorial", TextOf("Canvas/TutorialPanel"));
		NextTo(Steps.Basics2);
		Assert.True(Shown("Player1/DeckHighlighter"));
		NextTo(Steps.Basics13);
		Assert.Contains("NELLIE MCGHEE", TextOf("Canvas/TutorialPanel"));
		// Another card dropped on the board is not the move asked for: it goes back to the hand.
		h.Wait(3);
		Assert.StartsWith("dragged", h.Run("drag Player1/Hand/Card0 Player1/Discards"));
		h.Wait(1);
		Assert.Equal(Steps.Basics13, Tutorial().currentStep);
		// The wrong card came back, so the hand still holds all 5 cards.
		Assert.Equal(5, h.Find("Player1/Hand").GetComponent<HandController>().cardCount);
		Move("drag " + HandSlot(76) + " Player1/Discards", Steps.Basics13);
		NextTo(Steps.Navigation6);
		// The top discard sits at index cardCount - 1, so with 3 discards it is Card2. The
		// trailing 1.2 is passed on with the hold command.
		Move("hold Player1/Discards/Card" + (h.Find("Player1/Discards").GetComponent<DiscardsController>().cardCount - 1) + " 1.2", Steps.Navigation6);
		Assert.True(Shown("Canvas/ZoomPanel"));
		// The hold moved the lesson to Navigation7, so closing the zoom panel is the move that
		// step waits for.
		Move("click Canvas/ZoomPanel/CloseButton", Steps.Navigation7);
		NextTo(Steps.End1);
		AssertLessonDone(1);
	}

	[Fact]
	public void OnAPhoneTheCardToPlayIsSwipedToTheMiddle()
	{
		StartLesson(1, true);
		NextTo(Steps.Basics13);
		h.Wait(3);
		SmallScreenHandController hand = h.Find("Player1/SmallScreenHand").GetComponent<SmallScreenHandController>();
		// Card 76 starts in slot 4, away from the middle slot 2.
		Assert.Equal(76, hand.cards[4].GetComponent<HandCardController>().cardId);
		// Only the middle card plays; the swipe brings NELLIE there with the lesson's mark on it.
		Assert.StartsWith("dragged", h.Run("drag Player1/SmallScreenHand/Card4 Player1/SmallScreenHand/Card2"));
		Assert.Equal(76, hand.cards[2].GetComponent<HandCardController>().cardId);
		Assert.True(hand.cards[2].GetComponent<DeckCardDrag>().tutorialStepTarget);
		Move("drag Player1/SmallScreenHand/Card2 Player1/Discards", Steps.Basics13);
		Assert.Equal(76, h.Find("Player1/Discards").GetComponent<DiscardsController>().GetTopCardId());
		AssertNoErrors();
	}

	[Fact]
	public void LessonTwoImmediateActions()
	{
		StartLesson(2);
		NextTo(Steps.PlayerTypes1);
		Assert.True(Shown("Player1/Hand/HandCard3ImmediateActionHighlighter"));
		// Paired by index with cards below, so i = 3 waits at ImmAction7_2 and drags card 21.
		Steps[] plays = { Steps.ImmAction2_1, Steps.ImmAction5_1, Steps.ImmAction6_1, Steps.ImmAction7_2, Steps.ImmAction8_1, Steps.ImmAction9_1, Steps.ImmAction10_1, Steps.ImmAction11, Steps.ImmAction12_1, Steps.ImmAction13_1 };
		int[] cards = { 27, 16, 85, 21, 61, 17, 80, 26, 100, 30 };
		for (int i = 0; i < plays.Length; i++) {
			NextTo(plays[i]);
			Move("drag " + HandSlot(cards[i]) + " Player1/Discards", plays[i]);
		}
		NextTo(Steps.End2);
		AssertLessonDone(2);
	}

	[Fact]
	public void LessonThreePinchHitting()
	{
		StartLesson(3);
		// No Next is pressed here; the highlighter must appear on the lesson's first step alone.
		h.Wait(2);
		Assert.True(Shown("Player1/Hand/Player1Card1PinchHitterHighlighter"));
		NextTo(Steps.PinchHit1_3);
		Move("drag Player1/Hand/Card0 Player1/Dugout", Steps.PinchHit1_3);
		NextTo(Steps.OnDeck1);
		// The pinch hitter's draw, BIG MO, ties the game with his Quick Eye home run.
		Assert.Equal(1, Score(1));
		Assert.Equal(1, Score(2));
		NextTo(Steps.End3);
		AssertLessonDone(3);
	}

	[Fact]
	public void LessonFourVisitorSave()
	{
		StartLesson(4);
		NextTo(Steps.VisitorSave3_6);
		h.Wait(1);
		Assert.True(Shown("Canvas/VisitorSavePrompt"));
		// No Thanks is locked, so the save on deck is the only way on.
		Assert.False(h.Find("Canvas/VisitorSavePrompt/NoThanksButton").GetComponent<Button>().interactable);
		Move("drag Player1/OnDeck/Card0 Player1/Dugout", Steps.VisitorSave3_6);
		NextTo(Steps.VisitorSave4);
		// The ROOKIE's Glove cancels the single that would have scored two.
		Assert.Equal(3, Score(1));
		Assert.Equal(2, Score(2));
		NextTo(Steps.End4);
		AssertLessonDone(4);
		Assert.False(Shown("Canvas/EndOfGamePrompt"));
	}

	[Fact]
	public void LessonFiveExtraInnings()
	{
		StartLesson(5);
		NextTo(Steps.ExtraInning2_1);
		DeckController deck = h.Find("Player1/Deck").GetComponent<DeckController>();
		// The top card of the deck is at index cardCount - 1.
		Move("drag Player1/Deck/Card" + (deck.cardCount - 1) + " Player1/Dugout", Steps.ExtraInning2_1);
		NextTo(Steps.ExtraInning2_3);
		Assert.Equal(3, Score(2));
		NextTo(Steps.ExtraInning5_3);
		Move("drag " + HandSlot(61) + " Player1/Discards", Steps.ExtraInning5_3);
		NextTo(Steps.ExtraInning5_9);
		Move("drag " + HandSlot(80) + " Player1/Discards", Steps.ExtraInning5_9);
		NextTo(Steps.End5);
		Assert.Equal(4, Score(1));
		Assert.Equal(3, Score(2));
		// The 4–3 win counts as one game won.
		Assert.Equal(1, h.Find("Player1/GamesWonTrack/GamesWon").GetComponent<GamesWonIndicatorScript>().gamesWon);
		AssertLessonDone(5);
	}

	[Fact]
	public void LessonSixFreeAgents()
	{
		StartLesson(6);
		Assert.Equal(CameraController.Display.FreeAgent, h.Find("Main Camera").GetComponent<CameraController>().displayShown);
		NextTo(Steps.FreeAgent4);
		Assert.True(Shown("FreeAgents/BuyDeckArrows/FreeAgentRightArrowHighlighter"));
		NextTo(Steps.FreeAgent4_1);
		Move("tap FreeAgents/BuyDeckArrows/Set1Right", Steps.FreeAgent4_1);
		Assert.Equal(2, h.Find("FreeAgents/FreeAgentBuyDeck").GetComponent<FreeAgentBuyDeckController>().segmentShown);
		Assert.True(Shown("FreeAgents/FreeAgentHand/RevenueHighlighter"));
		NextTo(Steps.End6);
		// Lesson six only browses free agents; nothing is bought.
		Assert.Equal(0, h.Find("FreeAgents/PurchasedPlayersDeck").GetComponent<PurchasedPlayersDeckController>().cardCount);
		AssertLessonDone(6);
	}

	[Fact]
	public void RewardsStayAndExitReturnsToTheMainMenu()
	{
		h = Start();
		// The flag is set before opening the menu, so only Course3 shows its reward.
		PlayerPrefs.SetInt("tutorial3Done", 1);
		Click("Canvas/MainMenuUI/TutorialButton");
		h.Wait(1);
		Assert.True(Shown("Canvas/CourseMenu/Course3/Reward"));
		Assert.False(Shown("Canvas/CourseMenu/Course1/Reward"));
		Assert.False(Shown("Canvas/TutorialPanel"));

		// Exit in the middle of a lesson, and Main menu from the lesson menu
		Click("Canvas/CourseMenu/Course1/StartButton", NextButton, "Canvas/TutorialPanel/ExitButton");
		h.Wait(1);
		Assert.Equal("SplashIntro", h.Run("scene"));
		Assert.Equal(0, PlayerPrefs.GetInt("tutorial1Done"));
		Click("Canvas/MainMenuUI/TutorialButton");
		h.Wait(1);
		Click("Canvas/TutorialToolbar/MainMenuButton");
		h.Wait(1);
		Assert.Equal("SplashIntro", h.Run("scene"));
		Assert.True(Shown("Canvas/MainMenuUI/TutorialButton"));
		AssertNoErrors();
	}
}
