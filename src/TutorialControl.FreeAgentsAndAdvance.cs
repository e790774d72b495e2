/*
 * Runs the free-agent lessons, the course endings, the step dispatcher and the scene setup for the
 * tutorial. Each call to Advance moves currentStep on by one and runs the matching step method.
 * When that method is itself a coroutine, Advance waits for it to finish. The steps share
 * tutorialText, nextButton, cameraController and a set of highlighters, and a highlighter switched
 * on in one step is switched off in a later one, so the steps must run in order. Each ending
 * stores a "tutorialNDone" flag in PlayerPrefs, and Start reads these flags to show the earned
 * course rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public partial class TutorialControl : MonoBehaviour {

	/// <summary>
	/// Placements passed to SetTutorialPanelPosition; in this file only CenterLeft is used, in
	/// DoFreeAgent5_1.
	/// </summary>
	enum TutorialPanelPosition { TopRight, Center, CenterRight, CenterLeft, BottomLeft, BottomRight, BottomCenter };

	/// <summary>
	/// Teaches the free-agent navigation arrows on tablets only. Elsewhere it starts Advance at
	/// once, so the player never sees this step.
	/// </summary>
	private void DoFreeAgent4() {
		// On tablets the text is shown and the right arrow is highlighted; the highlight is
		// stopped and hidden again in DoFreeAgent4_1.
		if ( MainMenu.isTablet () ) {
			tutorialText.GetComponentInChildren<Text>().text = "You can navigate back and forth between groups of 6 players by using the navigation arrows that appear when needed. ";
			freeAgentRightArrowHighlighter.gameObject.SetActive(true);
			freeAgentRightArrowHighlighter.GetComponent<Highlighter>().HighlightStart();
		}
		else {
			// This nested Advance runs DoFreeAgent4_1, which on non-tablets starts Advance again.
			// For example, a phone goes from FreeAgent4 through FreeAgent4_1 to FreeAgent5 in one
			// call from the player.
			StartCoroutine( Advance() );
		}
	}

	/// <summary>
	/// On tablets, makes the player press the navigation arrow before moving on. On other devices
	/// it only hands over to the next step.
	/// </summary>
	private IEnumerator DoFreeAgent4_1() {
		if ( MainMenu.isTablet () ) {
			// Disabling Next means the player can only leave this step through the arrow;
			// DoFreeAgent5 enables it again.
			nextButton.GetComponent<Button>().interactable = false;
			freeAgentRightArrowHighlighter.GetComponent<Highlighter>().HighlightStop();
			freeAgentRightArrowHighlighter.gameObject.SetActive(false);
			tutorialText.GetComponentInChildren<Text>().text = "Press the navigation arrow to see the heroes of our last game!";
			// Checked once per frame. Both conditions must hold: the camera must show the
			// free-agent display and the buy deck must show segment 2. Moving to another segment
			// or leaving the display keeps the loop waiting.
			while ( cameraController.GetComponent<CameraController>().displayShown != CameraController.Display.FreeAgent
				|| freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().segmentShown != 2 ) {
				yield return null;
			}
		}
		// Started rather than yielded, so this coroutine ends at once and the Advance that awaited
		// it finishes. The new Advance increments currentStep first, so it lands on FreeAgent5.
		StartCoroutine( Advance () );
	}

	private void DoFreeAgent5() {
		// Undoes the lock set in DoFreeAgent4_1. On non-tablets the button was never disabled, so
		// this changes nothing there.
		nextButton.GetComponent<Button>().interactable = true;
		tutorialText.GetComponentInChildren<Text>().text = "Each player has a revenue value that indicates how much the fans enjoy watching them play. The revenue value appears in a green circle on the right side of all player cards.";
		// The revenue highlighter stays visible through DoFreeAgent5_1 and is hidden in
		// DoFreeAgent6.
		GetComponent<LayoutManager>().GetRevenueHighlighter().SetActive(true);
	}

	/// <summary>
	/// Zooms the camera onto one free-agent card while its revenue is explained. Advance waits
	/// until the zoom coroutine finishes.
	/// </summary>
	private IEnumerator DoFreeAgent5_1() {
		SetTutorialPanelPosition(TutorialPanelPosition.CenterLeft);
		// Only when the active hand is the small-screen one is it shifted. This happens before
		// GetCard, so the card position used below is read after the shift.
		if (GetComponent<LayoutManager>().GetFreeAgentHand().Equals(GetComponent<LayoutManager>().smallScreenFreeAgentHand)) {
			GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().Shift(2);
		}
		tutorialText.GetComponentInChildren<Text>().text = "SONIC BAT would bring in 2 revenue whenever he appears in a game.";
		FreeAgentHandCardController card = GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().GetCard(99);
		// The target takes the card's x and z and keeps the main camera's current y.
		Vector3 zoomTarget = new Vector3(card.gameObject.transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, card.gameObject.transform.position.z);
		// Yielding here keeps the Advance coroutine, and anything waiting on it, paused until Zoom
		// completes.
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
	}

	private void DoFreeAgent6() {
		// Hides the revenue highlighter shown since DoFreeAgent5.
		GetComponent<LayoutManager>().GetRevenueHighlighter().SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "Add up all the revenue values for all the players that appeared in the last game. That is how many points you may spend for new free agents. ";
	}

	private void DoFreeAgent7() {
		tutorialText.GetComponentInChildren<Text>().text = "All of the free agents have a cost which appears in a red diamond on the right side of the player cards. SONIC BAT costs 5 points to purchase.";
		// The cost highlighter stays on until DoFreeAgent7_1 hides it.
		GetComponent<LayoutManager>().GetCostHighlighter().SetActive(true);
	}

	/// <summary>
	/// Returns the camera from the card zoom and points the player to the buy slot.
	/// </summary>
	private IEnumerator DoFreeAgent7_1() {
		GetComponent<LayoutManager>().GetCostHighlighter().SetActive(false);
		// Unzoom is awaited before AnimateToFreeAgent, so the free-agent view animation starts
		// only after the zoom made in DoFreeAgent5_1 has been undone.
		yield return StartCoroutine(cameraController.GetComponent<CameraController>().Unzoom());
		cameraController.GetComponent<CameraController>().AnimateToFreeAgent();
		tutorialText.GetComponentInChildren<Text>().text = "To purchase a free agent, drag the card to the Buy Free Agents slot.";
		// Activated before HighlightStart is called on it; DoFreeAgent8 stops the highlight first
		// and then deactivates it, in reverse order.
		buyFreeAgentSlotHighlighter.SetActive(true);
		buyFreeAgentSlotHighlighter.GetComponent<Highlighter>().HighlightStart();
	}

	private void DoFreeAgent8() {
		buyFreeAgentSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
		buyFreeAgentSlotHighlighter.SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "The free agents which you purchase go to the top of your deck, so you are guaranteed to see them in the next game.";
	}

	private void DoFreeAgent9() {
		tutorialText.GetComponentInChildren<Text>().text = "For every free agent that you purchase, you must release one of the players that you used in your last game.";
	}

	private void DoFreeAgent9_1() {
		tutorialText.GetComponentInChildren<Text>().text = "To release a player, drag the card to the Send to Minors Leagues slot.";
		// Shown here and hidden by DoFreeAgent10. DoFreeAgent11 and DoFreeAgent12 repeat the same
		// stop-and-hide calls before changing the text.
		minorLeauesSlotHighlighter.SetActive(true);
		minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStart();
	}

	private void DoFreeAgent10() {
		minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
		minorLeauesSlotHighlighter.SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "The players that you release are permanently removed from the game.";
	}

	private void DoFreeAgent11() {
		minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
		minorLeauesSlotHighlighter.SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "If you don't see any players that you like, you may press the Pass button to let the AI choose first. This option is only available in Solo versus AI or 2-Player games.";
	}

	private void DoFreeAgent12() {
		minorLeauesSlotHighlighter.GetComponent<Highlighter>().HighlightStop();
		minorLeauesSlotHighlighter.SetActive(false);
		tutorialText.GetComponentInChildren<Text>().text = "If you are happy with your team you may press the I'm Done button to skip your turn and not buy any new players.";
	}

	/// <summary>
	/// Ending of course 1: closes the dialog, brings back the course selection buttons and toolbar,
	/// returns the camera to the tutorial view and shows the reward.
	/// </summary>
	private void DoEnd1() {
		tutorialDialog.gameObject.SetActive(false);
		tutorialSelectionButtons.gameObject.SetActive(true);
		toolbarPanel.gameObject.SetActive(true);
		cameraController.GetComponent<CameraController>().ShowTutorial();
		course1Reward.gameObject.SetActive (true);
		// A nonzero value is what Start checks to show this reward again on a later load.
		PlayerPrefs.SetInt ("tutorial1Done", 1);
	}

	/// <summary>
	/// Same ending as DoEnd1 for course 2, with its own reward and "tutorial2Done" key.
	/// </summary>
	private void DoEnd2() {
		tutorialDialog.gameObject.SetActive(false);
		tutorialSelectionButtons.gameObject.SetActive(true);
		toolbarPanel.gameObject.SetActive(true);
		cameraController.GetComponent<CameraController>().ShowTutorial();
		course2Reward.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("tutorial2Done", 1);
	}

	/// <summary>
	/// Same ending as DoEnd1 for course 3, using the "tutorial3Done" key.
	/// </summary>
	private void DoEnd3() {
		tutorialDialog.gameObject.SetActive(false);
		tutorialSelectionButtons.gameObject.SetActive(true);
		toolbarPanel.gameObject.SetActive(true);
		cameraController.GetComponent<CameraController>().ShowTutorial();
		course3Reward.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("tutorial3Done", 1);
	}

	/// <summary>
	/// Ending of course 4. Unlike courses 1–3 and 6, it also disables the end-of-game prompt on
	/// gameControl before restoring the selection screen.
	/// </summary>
	private void DoEnd4() {
		tutorialDialog.gameObject.SetActive(false);
		gameControl.GetComponent<EndOfGamePromptController>().Disable();
		tutorialSelectionButtons.gameObject.SetActive(true);
		toolbarPanel.gameObject.SetActive(true);
		cameraController.GetComponent<CameraController>().ShowTutorial();
		course4Reward.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("tutorial4Done", 1);
	}

	/// <summary>
	/// Ending of course 5. Like DoEnd4, it disables the end-of-game prompt before showing the
	/// reward and setting "tutorial5Done".
	/// </summary>
	private void DoEnd5() {
		tutorialDialog.gameObject.SetActive(false);
		gameControl.GetComponent<EndOfGamePromptController>().Disable();
		tutorialSelectionButtons.gameObject.SetActive(true);
		toolbarPanel.gameObject.SetActive(true);
		cameraController.GetComponent<CameraController>().ShowTutorial();
		course5Reward.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("tutorial5Done", 1);
	}

	/// <summary>
	/// Same ending as DoEnd1 for course 6, using the "tutorial6Done" key.
	/// </summary>
	private void DoEnd6() {
		tutorialDialog.gameObject.SetActive(false);
		tutorialSelectionButtons.gameObject.SetActive(true);
		toolbarPanel.gameObject.SetActive(true);
		cameraController.GetComponent<CameraController>().ShowTutorial();
		course6Reward.gameObject.SetActive (true);
		PlayerPrefs.SetInt ("tutorial6Done", 1);
	}

	/// <summary>
	/// Moves the tutorial forward by one step and runs that step's method.
	/// </summary>
	public IEnumerator Advance() {
		// Incrementing an enum adds one to its underlying value, so the next step is whichever
		// TutorialSteps value follows the current one. A value with no case below does nothing,
		// and that call leaves the tutorial without an action.
		currentStep++;
		switch (currentStep) {
		case TutorialSteps.Basics1: DoBasics1 (); break;
		case TutorialSteps.Basics2: DoBasics2 (); break;
		case TutorialSteps.Basics3: DoBasics3 (); break;
		case TutorialSteps.Basics4: DoBasics4 (); break;
		case TutorialSteps.Basics5: DoBasics5 (); break;
		case TutorialSteps.Basics5_1: DoBasics5_1 (); break;
		// Coroutine steps are run with yield return, so this Advance does not complete until the
		// step's animation or wait has finished. Plain steps complete in the same frame.
		case TutorialSteps.Basics5_2: yield return StartCoroutine(DoBasics5_2()); break;
		case TutorialSteps.Basics5_3: yield return StartCoroutine(DoBasics5_3()); break;
		case TutorialSteps.Basics5_4: DoBasics5_4 (); break;
		case TutorialSteps.Basics6: yield return StartCoroutine(DoBasics6()); break;
		case TutorialSteps.Basics7: DoBasics7 (); break;
		case TutorialSteps.Basics8: DoBasics8 (); break;
		case TutorialSteps.Basics9: yield return StartCoroutine (DoBasics9 ()); break;
		case TutorialSteps.Basics10: yield return StartCoroutine (DoBasics10 ()); break;
		case TutorialSteps.Basics11: yield return StartCoroutine (DoBasics11 ()); break;
		case TutorialSteps.Basics11_1: DoBasics11_1 (); break;
		case TutorialSteps.Basics12: yield return StartCoroutine (DoBasics12 ()); break;
		case TutorialSteps.Basics13: yield return StartCoroutine (DoBasics13 ()); break;
		case TutorialSteps.Basics14: yield return StartCoroutine (DoBasics14 ()); break;
		case TutorialSteps.Basics15: yield return StartCoroutine (DoBasics15 ()); break;
		case TutorialSteps.Basics16: yield return StartCoroutine (DoBasics16 ()); break;
		case TutorialSteps.Basics17: yield return StartCoroutine (DoBasics17 ()); break;
		case TutorialSteps.Basics18: DoBasics18(); break;
		case TutorialSteps.Basics19: DoBasics19(); break;
		case TutorialSteps.Basics20: DoBasics20(); break;
		case TutorialSteps.HitTypes1: yield return StartCoroutine(DoHitTypes1()); break;
		case TutorialSteps.HitTypes2: yield return StartCoroutine(DoHitTypes2()); break;
		case TutorialSteps.HitTypes3: yield return StartCoroutine(DoHitTypes3()); break;
		case TutorialSteps.HitTypes3_1: yield return StartCoroutine(DoHitTypes3_1()); break;
		case TutorialSteps.HitTypes4: yield return StartCoroutine(DoHitTypes4()); break;
		case TutorialSteps.HitTypes4_1: yield return StartCoroutine(DoHitTypes4_1()); break;
		case TutorialSteps.HitTypes5: yield return StartCoroutine(DoHitTypes5()); break;
		case TutorialSteps.HitTypes5_1: yield return StartCoroutine(DoHitTypes5_1()); break;
		case TutorialSteps.Baserunning1: yield return StartCoroutine(DoBaserunning1()); break;
		case TutorialSteps.Baserunning2: yield return StartCoroutine(DoBaserunning2()); break;
		case TutorialSteps.Baserunning2_1: yield return StartCoroutine(DoBaserunning2_1()); break;
		case TutorialSteps.Baserunning3: DoBaserunning3(); break;
		case TutorialSteps.Baserunning4: yield return StartCoroutine(DoBaserunning4()); break;
		case TutorialSteps.Baserunning5: DoBaserunning5(); break;
		case TutorialSteps.Baserunning6: yield return StartCoroutine(DoBaserunning6()); break;
		case TutorialSteps.Baserunning7: yield return StartCoroutine(DoBaserunning7()); break;
		case TutorialSteps.Baserunning7_1: yield return StartCoroutine(DoBaserunning7_1()); break;
		case TutorialSteps.Baserunning8: yield return StartCoroutine(DoBaserunning8()); break;
		case TutorialSteps.Baserunning8_1: yield return StartCoroutine(DoBaserunning8_1()); break;
		case TutorialSteps.Navigation6: yield return StartCoroutine(DoNavigation6()); break;
		case TutorialSteps.Navigation7: yield return StartCoroutine(DoNavigation7()); break;
		// The ending cases follow the last step of each course. A further Advance after one of
		// them moves on to the next enum value.
		case TutorialSteps.End1: DoEnd1 (); break;
		case TutorialSteps.ImmAction1: DoImmAction1(); break;
		case TutorialSteps.ImmAction2: yield return StartCoroutine(DoImmAction2()); break;
		case TutorialSteps.ImmAction2_1: yield return StartCoroutine(DoImmAction2_1()); break;
		case TutorialSteps.ImmAction2_2: yield return StartCoroutine(DoImmAction2_2()); break;
		case TutorialSteps.ImmAction2_3: DoImmAction2_3(); break;
		case TutorialSteps.ImmAction5: yield return StartCoroutine(DoImmAction5()); break;
		case TutorialSteps.ImmAction5_1: yield return StartCoroutine(DoImmAction5_1()); break;
		case TutorialSteps.ImmAction5_2: yield return StartCoroutine(DoImmAction5_2()); break;
		case TutorialSteps.ImmAction6: yield return StartCoroutine(DoImmAction6()); break;
		case TutorialSteps.ImmAction6_1: yield return StartCoroutine(DoImmAction6_1()); break;
		case TutorialSteps.ImmAction6_2: yield return StartCoroutine(DoImmAction6_2()); break;
		case TutorialSteps.ImmAction7: yield return StartCoroutine(DoImmAction7()); break;
		case TutorialSteps.ImmAction7_1: yield return StartCoroutine(DoImmAction7_1()); break;
		case TutorialSteps.ImmAction7_2: yield return StartCoroutine(DoImmAction7_2()); break;
		case TutorialSteps.ImmAction7_3: yield return StartCoroutine(DoImmAction7_3()); break;
		case TutorialSteps.ImmAction8: yield return StartCoroutine(DoImmAction8()); break;
		case TutorialSteps.ImmAction8_1: yield return StartCoroutine(DoImmAction8_1()); break;
		case TutorialSteps.ImmAction8_2: yield return StartCoroutine(DoImmAction8_2()); break;
		case TutorialSteps.ImmAction9: yield return StartCoroutine(DoImmAction9()); break;
		case TutorialSteps.ImmAction9_1: yield return StartCoroutine(DoImmAction9_1()); break;
		case TutorialSteps.ImmAction9_2: yield return StartCoroutine(DoImmAction9_2()); break;
		case TutorialSteps.ImmAction10: yield return StartCoroutine(DoImmAction10()); break;
		case TutorialSteps.ImmAction10_1: yield return StartCoroutine(DoImmAction10_1()); break;
		case TutorialSteps.ImmAction10_2: yield return StartCoroutine(DoImmAction10_2()); break;
		case TutorialSteps.ImmAction11: yield return StartCoroutine(DoImmAction11()); break;
		case TutorialSteps.ImmAction11_1: yield return StartCoroutine(DoImmAction11_1()); break;
		case TutorialSteps.ImmAction12: yield return StartCoroutine(DoImmAction12()); break;
		case TutorialSteps.ImmAction12_1: yield return StartCoroutine(DoImmAction12_1()); break;
		case TutorialSteps.ImmAction12_2: yield return StartCoroutine(DoImmAction12_2()); break;
		case TutorialSteps.ImmAction13: yield return StartCoroutine(DoImmAction13()); break;
		case TutorialSteps.ImmAction13_1: yield return StartCoroutine(DoImmAction13_1()); break;
		case TutorialSteps.ImmAction13_2: yield return StartCoroutine(DoImmAction13_2()); break;
		case TutorialSteps.End2: DoEnd2 (); break;
		case TutorialSteps.PlayerTypes1: yield return StartCoroutine(DoPlayerTypes1()); break;
		case TutorialSteps.PlayerTypes2: DoPlayerTypes2(); break;
		case TutorialSteps.PlayerTypes3: DoPlayerTypes3(); break;
		case TutorialSteps.PinchHit1: yield return StartCoroutine(DoPinchHit1()); break;
		case TutorialSteps.PinchHit1_2: yield return StartCoroutine(DoPinchHit1_2()); break;
		case TutorialSteps.PinchHit1_3: yield return StartCoroutine(DoPinchHit1_3()); break;
		case TutorialSteps.PinchHit1_4: yield return StartCoroutine(DoPinchHit1_4()); break;	
		case TutorialSteps.OnDeck1: DoOnDeck1(); break;
		case TutorialSteps.OnDeck2: yield return StartCoroutine(DoOnDeck2()); break;
		case TutorialSteps.OnDeck3: DoOnDeck3(); break;
		case TutorialSteps.OnDeck4: DoOnDeck4(); break;
		case TutorialSteps.OnDeck5: DoOnDeck5(); break;
		case TutorialSteps.End3: DoEnd3 (); break;
		case TutorialSteps.VisitorSave1: yield return StartCoroutine(DoVisitorSave1()); break;
		case TutorialSteps.VisitorSave2: DoVisitorSave2(); break;
		case TutorialSteps.VisitorSave3: DoVisitorSave3(); break;
		case TutorialSteps.VisitorSave3_1: DoVisitorSave3_1(); break;
		case TutorialSteps.VisitorSave3_2: yield return StartCoroutine(DoVisitorSave3_2()); break;
		case TutorialSteps.VisitorSave3_3: yield return StartCoroutine(DoVisitorSave3_3()); break;
		case TutorialSteps.VisitorSave3_4: yield return StartCoroutine(DoVisitorSave3_4()); break;
		case TutorialSteps.VisitorSave3_5: DoVisitorSave3_5(); break;
		case TutorialSteps.VisitorSave3_6: yield return StartCoroutine(DoVisitorSave3_6()); break;
		case TutorialSteps.VisitorSave3_7: yield return StartCoroutine(DoVisitorSave3_7()); break;
		case TutorialSteps.VisitorSave4: DoVisitorSave4(); break;
		case TutorialSteps.End4: DoEnd4 (); break;
		case TutorialSteps.ExtraInning1: yield return StartCoroutine(DoExtraInning1()); break;
		case TutorialSteps.ExtraInning2: DoExtraInning2(); break;
		case TutorialSteps.ExtraInning2_1: yield return StartCoroutine(DoExtraInning2_1()); break;
		case TutorialSteps.ExtraInning2_2: yield return StartCoroutine(DoExtraInning2_2()); break;
		case TutorialSteps.ExtraInning2_3: yield return StartCoroutine(DoExtraInning2_3()); break;
		case TutorialSteps.ExtraInning3: DoExtraInning3(); break;
		case TutorialSteps.ExtraInning4: DoExtraInning4(); break;
		case TutorialSteps.ExtraInning5: DoExtraInning5(); break;
		case TutorialSteps.ExtraInning5_0: DoExtraInning5_0(); break;
		case TutorialSteps.ExtraInning5_1: yield return StartCoroutine(DoExtraInning5_1()); break;
		case TutorialSteps.ExtraInning5_2: yield return StartCoroutine(DoExtraInning5_2()); break;
		case TutorialSteps.ExtraInning5_3: yield return StartCoroutine(DoExtraInning5_3()); break;
		case TutorialSteps.ExtraInning5_4: DoExtraInning5_4(); break;
		case TutorialSteps.ExtraInning5_5: yield return StartCoroutine(DoExtraInning5_5()); break;
		case TutorialSteps.ExtraInning5_6: yield return StartCoroutine(DoExtraInning5_6()); break;
		case TutorialSteps.ExtraInning5_7: yield return StartCoroutine(DoExtraInning5_7()); break;
		case TutorialSteps.ExtraInning5_8: yield return StartCoroutine(DoExtraInning5_8()); break;
		case TutorialSteps.ExtraInning5_8_1: DoExtraInning5_8_1(); break;
		case TutorialSteps.ExtraInning5_9: yield return StartCoroutine(DoExtraInning5_9()); break;
		case TutorialSteps.ExtraInning5_10: DoExtraInning5_10(); break;
		case TutorialSteps.ExtraInning5_11: yield return StartCoroutine(DoExtraInning5_11()); break;
		case TutorialSteps.ExtraInning5_12: yield return StartCoroutine(DoExtraInning5_12()); break;
		case TutorialSteps.ExtraInning5_13: yield return StartCoroutine(DoExtraInning5_13()); break;
		case TutorialSteps.ExtraInning5_14: yield return StartCoroutine(DoExtraInning5_14()); break;
		case TutorialSteps.ExtraInning6: DoExtraInning6(); break;
		case TutorialSteps.End5: DoEnd5 (); break;
		// FreeAgent4 and FreeAgent4_1 can start Advance themselves, so one call from the player
		// may pass through more than one of these cases.
		case TutorialSteps.FreeAgent1: DoFreeAgent1(); break;
		case TutorialSteps.FreeAgent2: DoFreeAgent2(); break;
		case TutorialSteps.FreeAgent3: DoFreeAgent3(); break;
		// Not awaited because DoFreeAgent4 is a plain method. Any Advance it starts runs as a
		// separate coroutine.
		case TutorialSteps.FreeAgent4: DoFreeAgent4(); break;
		case TutorialSteps.FreeAgent4_1: yield return StartCoroutine(DoFreeAgent4_1()); break;
		case TutorialSteps.FreeAgent5: DoFreeAgent5(); break;
		case TutorialSteps.FreeAgent5_1: yield return StartCoroutine(DoFreeAgent5_1()); break;
		case TutorialSteps.FreeAgent6: DoFreeAgent6(); break;
		case TutorialSteps.FreeAgent7: DoFreeAgent7(); break;
		case TutorialSteps.FreeAgent7_1: yield return StartCoroutine(DoFreeAgent7_1()); break;
		case TutorialSteps.FreeAgent8: DoFreeAgent8(); break;
		case TutorialSteps.FreeAgent9: DoFreeAgent9(); break;
		case TutorialSteps.FreeAgent9_1: DoFreeAgent9_1(); break;
		case TutorialSteps.FreeAgent10: DoFreeAgent10(); break;
		case TutorialSteps.FreeAgent11: DoFreeAgent11(); break;
		case TutorialSteps.FreeAgent12: DoFreeAgent12(); break;
		case TutorialSteps.End6: DoEnd6 (); break;
		}
	}

	// Use this for initialization
	void Start () {
		// Every highlighter starts hidden, so each one appears only when its step switches it on.
		DisableAllCardTaps();
		deckHighlighter.gameObject.SetActive(false);
		inPlayHighlighter.gameObject.SetActive(false);
		dugoutHighlighter.gameObject.SetActive(false);
		ondeckHighlighter.gameObject.SetActive(false);
		card1ImmediateActionHighlighter.gameObject.SetActive(false);
		card2ImmediateActionHighlighter.gameObject.SetActive(false);
		player2HomePlatePawnsHighlighter.gameObject.SetActive(false);
		player2ThreatenedHitsHighlighter.gameObject.SetActive(false);
		player1ThreatenedHitsHighlighter.gameObject.SetActive(false);
		GetComponent<LayoutManager>().GetHandCard3ImmediateActionHighlighter().SetActive(false);
		GetComponent<LayoutManager>().GetHandCard3PlayerTypeHighlighter().SetActive(false);
		player1BatterThreatenedHitsHighlighter.gameObject.SetActive(false);
		player1BatterPlayerSpeedHighlighter.gameObject.SetActive(false);
		GetComponent<LayoutManager>().GetPlayer1Card1PinchHitterHighlighter().SetActive(false);
		freeAgentRightArrowHighlighter.gameObject.SetActive(false);
		freeAgentLeftArrowHighlighter.gameObject.SetActive(false);
		GetComponent<LayoutManager>().GetRevenueHighlighter().gameObject.SetActive(false);
		GetComponent<LayoutManager>().GetCostHighlighter().gameObject.SetActive(false);
		buyFreeAgentSlotHighlighter.gameObject.SetActive(false);
		minorLeauesSlotHighlighter.gameObject.SetActive(false);
		player1HudHighlighter.gameObject.SetActive(false);
		// Deals the free-agent hand at startup. DoFreeAgent5_1 later looks up a card in this hand.
		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand();
		// PlayerPrefs.GetInt returns 0 for a key that was never set, so a course that was never
		// finished keeps its reward hidden. Any nonzero value stored by the DoEnd methods shows
		// it.
		if ( PlayerPrefs.GetInt ("tutorial1Done") != 0 )
			course1Reward.gameObject.SetActive(true);
		if ( PlayerPrefs.GetInt ("tutorial2Done") != 0 )
			course2Reward.gameObject.SetActive(true);
		if ( PlayerPrefs.GetInt ("tutorial3Done") != 0 )
			course3Reward.gameObject.SetActive(true);
		if ( PlayerPrefs.GetInt ("tutorial4Done") != 0 )
			course4Reward.gameObject.SetActive(true);
		if ( PlayerPrefs.GetInt ("tutorial5Done") != 0 )
			course5Reward.gameObject.SetActive(true);
		if ( PlayerPrefs.GetInt ("tutorial6Done") != 0 )
			course6Reward.gameObject.SetActive(true);
		// On non-tablet screens, the dialog is enlarged from its current rect. For example, a
		// 500×300 rect becomes a sizeDelta of 610×402.
		if ( !MainMenu.isTablet() ) {
			tutorialDialog.GetComponent<RectTransform>().sizeDelta = new Vector2(tutorialDialog.GetComponent<RectTransform>().rect.width * 1.22f, tutorialDialog.GetComponent<RectTransform>().rect.height * 1.34f);
			// Best-fit is turned on for every Text under the dialog, so long step texts shrink to
			// fit the resized box instead of overflowing it.
			Text[] texts = tutorialDialog.GetComponentsInChildren<Text>();
			foreach ( Text text in texts )
				text.resizeTextForBestFit = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
