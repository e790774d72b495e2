/*
 * Drives a running game through the harness `h` to check the special plays and the in-game menus.
 * Each test starts a game, either hot-seat or solo against the computer. It stages hands, scores,
 * on-deck cards, discards and dugouts directly on controllers looked up by scene path, and then
 * issues drag and click commands through `Next` with a wait in seconds. `Ready` hands the device
 * over between the two players. `PlayLastCards`, `PlayExtraInning` and `WinTheSeries` script the
 * longer exchanges that several tests share. Each test then asserts the game state, card counts,
 * pawns and which prompts are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The special plays of a hot-seat game (pinch hitters, the visitor's save, extra innings, clone,
/// gamble and replace) and the in-game menus. Positions are staged through the game's own
/// controllers once play has begun.
/// </summary>
public class SpecialPlaysTests : GameTest
{
	// Player1 (Boston) visits. None of these but the last has an immediate action.
	const int PinchHitter = 41;         // BOS ROOKIE CYBORG 11: a Walk, pinch hitter
	const int Walk = 20;                // LA ROOKIE NATURAL 5: a Walk, pinch hitter
	const int HomeRun = 158;            // DANTE ROWE: one home run
	const int CancelOneHit = 151;       // KANE ASHFORD: Defensive, cancels one hit

	/// <summary>
	/// Looks up a scene object by its hierarchy path through the harness and returns its component
	/// of type `T`.
	/// </summary>
	T Get<T>(string path) where T : Component
	{
		return h.Find(path).GetComponent<T>();
	}

	/// <summary>
	/// Paths are built from the player number, so `Hand(2)` reads the component at "Player2/Hand".
	/// </summary>
	HandController Hand(int player)
	{
		return Get<HandController>("Player" + player + "/Hand");
	}

	ScoreIndicatorController Score(int player)
	{
		return Get<ScoreIndicatorController>("Player" + player + "/ScoreTrack/ScoreIndicator");
	}

	OnDeckController OnDeck(int player)
	{
		return Get<OnDeckController>("Player" + player + "/OnDeck");
	}

	/// <summary>
	/// Each side holds only the card given, the scores are set, and both play it; the visitor,
	/// Player1, is then left with its save.
	/// </summary>
	void PlayLastCards(int card1, int card2, int score1, int score2)
	{
		Hand(1).AddCards(new int[] { card1 });
		Hand(2).AddCards(new int[] { card2 });
		Score(1).SetScore(score1);
		Score(2).SetScore(score2);
		// In a solo game only Player1 drags a card, and the 40-second wait also covers the
		// computer's turn. In hot seat each side drags its own card and then `Ready` hands the
		// device over.
		if (Game(h).numPlayers == 1) {
			Next(h, "drag Player1/Hand/Card0 Player1/Discards", 40);
		} else {
			Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
			Next(h, Ready, 3);
			Next(h, "drag Player2/Hand/Card0 Player2/Discards", 15);
			Next(h, Ready, 3);
		}
		// Every caller therefore starts at the visitor's save prompt, which it either declines
		// with NoThanksButton or answers by dragging the on-deck card to the dugout.
		Assert.Equal(GameControlScript.GameStates.VisitorSave, Game(h).gameState);
	}

	// A game against the computer, which is at home; the human visitor saves a pinch hitter.
	void StartSolo()
	{
		// With the default setup of one player against the computer, three start buttons launch
		// the game. The 8-second wait lets the scene load before the human saves Card0 as the
		// pinch hitter.
		Start();
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
		h.Wait(8);
		Next(h, "drag Player1/Hand/Card0 Player1/OnDeck", 20);
		Assert.Equal(GameControlScript.GameStates.NormalPlay, Game(h).gameState);
	}

	[Fact]
	public void PinchHitsWithTheOnDeckCard()
	{
		StartHotSeat();
		// Player1 saves an on-deck card, which hides the prompt. After the handover Player2 clicks
		// the prompt instead, which leaves Player2 with no on-deck card.
		Next(h, Ready, 5);
		Assert.True(Shown("Canvas/PinchHitterPrompt"));
		Next(h, "drag Player1/Hand/Card0 Player1/OnDeck", 5);
		Assert.False(Shown("Canvas/PinchHitterPrompt"));
		Next(h, Ready, 3);
		Assert.True(Shown("Canvas/PinchHitterPrompt"));
		Next(h, "click Canvas/PinchHitterPrompt", 2);
		Next(h, Ready, 3);
		Assert.Equal(GameControlScript.GameStates.NormalPlay, Game(h).gameState);
		Assert.Equal(1, OnDeck(1).cardCount);
		Assert.Equal(0, OnDeck(2).cardCount);

		int onDeckCard = OnDeck(1).GetCard();
		// The pinch hitter is staged first so that it is Card0. Dragging it to the dugout enters
		// SelectPinchHitter instead of ending the turn.
		Hand(1).AddCards(new int[] { PinchHitter, 31, 32 });
		Next(h, "drag Player1/Hand/Card0 Player1/Dugout", 1);
		Assert.Equal(GameControlScript.GameStates.SelectPinchHitter, Game(h).gameState);
		Assert.True(Shown("Canvas/PinchHitter2Prompt"));
		Assert.Equal(PinchHitter, Get<DugoutController>("Player1/Dugout").cards[0].GetComponent<DugoutCardController>().cardId);

		// Discarding the on-deck card completes the pinch hit. The three staged cards lose the
		// pinch hitter, leaving two, and the turn passes to Player2.
		Next(h, "drag Player1/OnDeck/Card0 Player1/Discards", 15);
		Assert.False(Shown("Canvas/PinchHitter2Prompt"));
		Assert.Equal(onDeckCard, Get<DiscardsController>("Player1/Discards").GetTopCardId());
		Assert.Equal(0, OnDeck(1).cardCount);
		Assert.Equal(2, Hand(1).cardCount);
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
		AssertNoErrors();
	}

	[Fact]
	public void PinchHitWithAnEmptyDeckRefillsItFromTheDugout()
	{
		StartHotSeat();
		StartPlay(h);
		OnDeck(1).AddCard(32, true);
		Hand(1).AddCards(new int[] { PinchHitter, 31 });
		DeckController deck = Get<DeckController>("Player1/Deck");
		// The deck is emptied and the dugout holds one card, so the pinch hit has no deck to draw
		// from.
		deck.DeleteAllCards();
		Get<DugoutController>("Player1/Dugout").AddCard(33);

		Next(h, "drag Player1/Hand/Card0 Player1/Dugout", 1);
		Assert.True(Shown("Canvas/PinchHitter2Prompt"));
		// The empty deck now holds two cards and the dugout none.
		Assert.Equal(2, deck.cardCount);
		Assert.Equal(0, Get<DugoutController>("Player1/Dugout").cardCount);

		// Here the card to discard is taken from the deck. Afterwards the deck holds one card, the
		// discards one, and the on-deck slot is filled again.
		Next(h, "drag Player1/Deck/Card0 Player1/Discards", 15);
		Assert.Equal(1, deck.cardCount);
		Assert.Equal(1, Get<DiscardsController>("Player1/Discards").cardCount);
		Assert.Equal(1, OnDeck(1).cardCount);
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
	}

	[Fact]
	public void OnDeckCardsAreDiscardedToTheDugoutOrTheDeckAfterAGame()
	{
		StartHotSeat();
		StartPlay(h);
		OnDeck(1).AddCard(32, true);
		OnDeck(2).AddCard(17, true);
		// Walk against Walk with a 2-0 lead means Player1 wins once the save is declined.
		PlayLastCards(Walk, Walk, 2, 0);
		Next(h, "click Canvas/VisitorSavePrompt/NoThanksButton", 10);

		Assert.Equal(GameControlScript.GameStates.TwoPlayerDeviceTransfer, Game(h).gameState);
		Next(h, Ready, 3);
		// At the end of a hot-seat game each side in turn is asked to put away its on-deck card.
		Assert.Equal(GameControlScript.GameStates.VisitorDiscardOnDeck, Game(h).gameState);
		Assert.True(Shown("Canvas/DiscardPinchHitterPrompt"));
		int dugoutCount = Get<DugoutController>("Player1/Dugout").cardCount;
		Next(h, "drag Player1/OnDeck/Card0 Player1/Dugout", 1);
		Assert.Equal(dugoutCount + 1, Get<DugoutController>("Player1/Dugout").cardCount);
		Next(h, Ready, 3);
		Assert.Equal(GameControlScript.GameStates.HomeDiscardOnDeck, Game(h).gameState);
		int deckCount = Get<DeckController>("Player2/Deck").cardCount;
		// The visitor's card went to the dugout and the home card goes to the deck; the test
		// accepts both destinations.
		Next(h, "drag Player2/OnDeck/Card0 Player2/Deck", 1);
		Assert.Equal(deckCount + 1, Get<DeckController>("Player2/Deck").cardCount);
		Assert.Equal(0, OnDeck(1).cardCount + OnDeck(2).cardCount);
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
		Assert.Equal(1, Get<GamesWonIndicatorScript>("Player1/GamesWonTrack/GamesWon").gamesWon);
	}

	[Fact]
	public void TheComputerDiscardsItsOnDeckCardAfterTheHuman()
	{
		StartSolo();
		// The computer's on-deck slot is reset to hold only card 4.
		OnDeck(2).DeleteAllCards();
		OnDeck(2).AddCard(4, true);
		PlayLastCards(Walk, 3, 5, 0);
		Next(h, "click Canvas/VisitorSavePrompt/NoThanksButton", 10);
		Assert.Equal(GameControlScript.GameStates.VisitorDiscardOnDeck, Game(h).gameState);
		// Once the human has put away its card, the computer's on-deck card is removed without
		// input and the game reaches Idle. No device-transfer state comes in between as it does in
		// hot seat.
		Next(h, "drag Player1/OnDeck/Card0 Player1/Dugout", 15);
		Assert.Equal(0, OnDeck(2).cardCount);
		Assert.Equal(GameControlScript.GameStates.Idle, Game(h).gameState);
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
	}

	[Fact]
	public void VisitorSavesWithItsOnDeckCard()
	{
		StartHotSeat();
		StartPlay(h);
		OnDeck(1).AddCard(CancelOneHit, true);
		// With a 1-0 score, the home run leaves one pawn on Player2's home plate, which would tie
		// the game.
		PlayLastCards(Walk, HomeRun, 1, 0);
		Assert.True(Shown("Canvas/VisitorSavePrompt"));
		Assert.Equal(1, Get<HomePlatePawnController>("Player2/Field/HomePlatePawns").pawnCount);

		// Dragging the on-deck card to the dugout plays it as the save. The home side stays at 0,
		// so the visitor wins 1-0 and the save is counted and shown at the end.
		Next(h, "drag Player1/OnDeck/Card0 Player1/Dugout", 20);
		Assert.False(Shown("Canvas/VisitorSavePrompt"));
		Assert.Equal(CancelOneHit, Get<DugoutController>("Player1/Dugout").cards[0].GetComponent<DugoutCardController>().cardId);
		Assert.Equal(1, Score(1).score);
		Assert.Equal(0, Score(2).score);
		Assert.Equal(1, Game(h).player1VisitorSaves);
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
		Assert.Contains("1", TextOf("Canvas/EndOfGamePrompt/Player1Saves"));
	}

	[Fact]
	public void DecliningTheSaveLetsTheHomeHitsScore()
	{
		StartHotSeat();
		StartPlay(h);
		// With no save from 0-0, the home run scores 1 for Player2, which wins the game.
		PlayLastCards(Walk, HomeRun, 0, 0);
		Next(h, "click Canvas/VisitorSavePrompt/NoThanksButton", 20);
		Assert.False(Shown("Canvas/VisitorSavePrompt"));
		Assert.Equal(1, Score(2).score);
		Assert.Equal(0, Game(h).player1VisitorSaves);
		Assert.Equal(1, Get<GamesWonIndicatorScript>("Player2/GamesWonTrack/GamesWon").gamesWon);
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
	}

	[Fact]
	public void ASaveThatWasNotNeededIsNotCounted()
	{
		StartHotSeat();
		StartPlay(h);
		OnDeck(1).AddCard(CancelOneHit, true);
		// With a 3-0 lead, the single home run could not change the result, so playing the card
		// does not add to the save count.
		PlayLastCards(Walk, HomeRun, 3, 0);
		Next(h, "drag Player1/OnDeck/Card0 Player1/Dugout", 20);
		Assert.Equal(3, Score(1).score);
		Assert.Equal(0, Game(h).player1VisitorSaves);
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
	}

	// Both sides play an extra-inning card, the home side without seeing the visitor's; the last
	// hand-over comes before the resolution.
	void PlayExtraInning(int slot)
	{
		// The visitor plays first. After the handover its card lies face down (Back) on top of its
		// discards while the home side chooses.
		Next(h, "drag Player1/Hand/Card" + slot + " Player1/Discards", 5);
		Next(h, Ready, 3);
		Assert.Equal(GameControlScript.GameStates.ExtraInningHome, Game(h).gameState);
		Assert.True(Shown("Canvas/ExtraInningPrompt"));
		DiscardsController visitorDiscards = Get<DiscardsController>("Player1/Discards");
		Assert.Equal(DiscardsCardController.DisplayType.Back, visitorDiscards.cards[visitorDiscards.cardCount - 1].GetComponent<DiscardsCardController>().display);
		Next(h, "drag Player2/Hand/Card" + slot + " Player2/Discards", 5);
		// The 20-second wait covers resolving both cards.
		Next(h, Ready, 20);
	}

	[Fact]
	public void ATieGoesToExtraInningsUntilOneSideLeads()
	{
		StartHotSeat();
		StartPlay(h);
		// A 1-1 score with Walk against Walk ties the game.
		PlayLastCards(Walk, Walk, 1, 1);
		Next(h, "click Canvas/VisitorSavePrompt/NoThanksButton", 5);
		Next(h, Ready, 10);
		Assert.Equal(GameControlScript.GameStates.ExtraInningVisitor, Game(h).gameState);
		Assert.True(Shown("Canvas/ExtraInningPrompt"));
		// Each side is dealt three cards for extra innings.
		Assert.Equal(3, Hand(1).cardCount);
		Assert.Equal(3, Hand(2).cardCount);

		// The hands hold only these staged cards. In the first round a Walk meets a Walk, so no
		// one leads and another round follows with one card left each. In the second round the
		// home run makes the score 2-1.
		Hand(1).AddCards(new int[] { PinchHitter, HomeRun });
		Hand(2).AddCards(new int[] { Walk, Walk });
		PlayExtraInning(0);
		Assert.Equal(GameControlScript.GameStates.TwoPlayerDeviceTransfer, Game(h).gameState);
		Next(h, Ready, 10);
		Assert.Equal(GameControlScript.GameStates.ExtraInningVisitor, Game(h).gameState);
		Assert.Equal(1, Hand(1).cardCount);

		PlayExtraInning(1);
		Assert.Equal(2, Score(1).score);
		Assert.Equal(1, Score(2).score);
		Assert.Equal(1, Game(h).player1ExtraInningWins);
		Assert.False(Shown("Canvas/ExtraInningPrompt"));
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
	}

	const int Cloning = 163;    // MIRROR MK1
	const int Replace = 162;    // UNDERSTUDY X2
	const int Gambler = 166;    // DICE-O-MATIC: always useful
	const int Rally = 179;      // MORRIS LYLE: a Single and a Double at once while behind

	[Fact]
	public void CloningRunsTheDiscardChosenInTheSelector()
	{
		StartHotSeat();
		StartPlay(h);
		Get<DiscardsController>("Player1/Discards").AddCards(new int[] { Gambler, Rally });
		Hand(1).AddCards(new int[] { Cloning, 31 });
		// Player2's score of 2 puts Player1 behind, so both discards are useful to clone. Two
		// buttons are active, Rally is on Button1 and no Button2 is shown.
		Score(2).SetScore(2);
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 3);
		Assert.True(Shown("Canvas/CloneSelector"));
		Assert.Equal(2, Get<CloneSelector>("Canvas/CloneSelector").activeButtonCnt);
		Assert.Contains("MORRIS LYLE", TextOf("Canvas/CloneSelector/ButtonPanel/Button1"));
		Assert.False(Shown("Canvas/CloneSelector/ButtonPanel/Button2"));

		Next(h, "click Canvas/CloneSelector/ButtonPanel/Button1", 1);
		Assert.False(Shown("Canvas/CloneSelector"));
		// The chosen card appears in the clone area until it resolves.
		Assert.True(Shown("Player1/Clone/Card0"));
		Assert.Equal(Rally, Get<DiscardsCardController>("Player1/Clone/Card0").cardId);
		h.Wait(15);
		Assert.False(Shown("Player1/Clone/Card0"));
		// The Double from Rally leaves a pawn on second base.
		Assert.True(Get<PawnController>("Player1/Field/SecondBase").isActiveAndEnabled);
		// Cloning leaves the copied card in place and goes on top of the discards itself.
		Assert.Equal(new int[] { Gambler, Rally, Cloning }, Get<DiscardsController>("Player1/Discards").GetCards());
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
		AssertNoErrors();
	}

	[Fact]
	public void ASingleUsefulDiscardIsClonedWithoutTheSelector()
	{
		StartHotSeat();
		StartPlay(h);
		// Not behind, so the Rally is of no use and only the Gambler is left to clone.
		Get<DiscardsController>("Player1/Discards").AddCards(new int[] { Rally, Gambler });
		Hand(1).AddCards(new int[] { Cloning, 31 });
		// With only one useful discard no choice is asked, and the 15-second wait covers the clone
		// resolving on its own.
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		Assert.False(Shown("Canvas/CloneSelector"));
		Assert.Equal(1, Get<CloneSelector>("Canvas/CloneSelector").activeButtonCnt);
		Assert.Equal(Gambler, Get<CloneSelector>("Canvas/CloneSelector").buttons[0].GetComponent<CloneSelectorButton>().cardId);
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
		Assert.False(Get<PawnController>("Player1/Field/FirstBase").isActiveAndEnabled);
	}

	/// <summary>
	/// Returns the dictionary's threats for a card with the Walk and None entries dropped, so the
	/// result can be compared with the hit types on home plate.
	/// </summary>
	CardController.HitTypes[] RealHits(int cardId)
	{
		System.Collections.Generic.List<CardController.HitTypes> hits = new System.Collections.Generic.List<CardController.HitTypes>();
		foreach (CardController.HitTypes hit in Get<CardDictionaryController>("CardDictionary").GetThreats(cardId))
			if (hit != CardController.HitTypes.Walk && hit != CardController.HitTypes.None)
				hits.Add(hit);
		return hits.ToArray();
	}

	[Fact]
	public void TheGamblerTakesTheHitsOfAFreeAgentFromThePile()
	{
		StartHotSeat();
		StartPlay(h);
		Hand(1).AddCards(new int[] { Gambler, 31 });
		// The 1.5-second wait catches the drawn card while it is still shown, before it resolves.
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 1.5f);
		Assert.True(Shown("Player1/ReplaceGamble/Card0"));
		int freeAgent = Get<ReplaceGambleCardController>("Player1/ReplaceGamble/Card0").cardId;
		Assert.Equal(CardController.Teams.FreeAgents, Get<CardDictionaryController>("CardDictionary").GetTeamId(freeAgent));

		h.Wait(15);
		Assert.False(Shown("Player1/ReplaceGamble/Card0"));
		Assert.Equal(RealHits(freeAgent), Get<HomePlatePawnController>("Player1/Field/HomePlatePawns").GetThreats());
		// The gambler takes the free agent's hits, but the gambler itself is what ends up on the
		// discards.
		Assert.Equal(Gambler, Get<DiscardsController>("Player1/Discards").GetTopCardId());
	}

	[Fact]
	public void ReplaceSwapsAFreeAgentFromThePileIntoTheDiscards()
	{
		StartHotSeat();
		StartPlay(h);
		Hand(1).AddCards(new int[] { Replace, 31 });
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 1.5f);
		int freeAgent = Get<ReplaceGambleCardController>("Player1/ReplaceGamble/Card0").cardId;

		h.Wait(15);
		Assert.False(Shown("Player1/ReplaceGamble/Card0"));
		// After the swap the discards hold only the free agent, not the Replace card.
		Assert.Equal(new int[] { freeAgent }, Get<DiscardsController>("Player1/Discards").GetCards());
		Assert.Equal(RealHits(freeAgent), Get<HomePlatePawnController>("Player1/Field/HomePlatePawns").GetThreats());
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
	}

	const int RallyNext = 137;  // JAX PELLETIER: a Double; while behind, a Single for the next card
	const int Single = 4;       // SF ROOKIE ROBOT 4: one single, no immediate action

	CardController.HitTypes[] Player1Threats()
	{
		return Get<HomePlatePawnController>("Player1/Field/HomePlatePawns").GetThreats();
	}

	[Fact]
	public void ANextCardRallyTakenByTheGamblerIsNotGivenAgain()
	{
		StartHotSeat();
		StartPlay(h);
		Hand(1).AddCards(new int[] { RallyNext, Gambler, Single });
		Hand(2).AddCards(new int[] { Single, Single, Single });
		// Player2's score of 2 keeps Player1 behind, so the rally's next-card Single applies.
		Score(2).SetScore(2);
		// Two rounds play the rally card and then the gambler, with both sides answering with
		// Singles.
		for (int i = 0; i < 2; i++) {
			Next(h, "drag Player1/Hand/Card" + i + " Player1/Discards", 20);
			Next(h, Ready, 3);
			Next(h, "drag Player2/Hand/Card" + i + " Player2/Discards", 15);
			Next(h, Ready, 3);
		}
		Next(h, "drag Player1/Hand/Card2 Player1/Discards", 15);
		// The final Single gives exactly one Single, so no hit is added again for the rally the
		// gambler took.
		Assert.Equal(new CardController.HitTypes[] { CardController.HitTypes.Single }, Player1Threats());
	}

	[Fact]
	public void ACloneOfANextCardRallyGivesItsHitToTheFollowingCard()
	{
		StartHotSeat();
		StartPlay(h);
		Get<DiscardsController>("Player1/Discards").AddCards(new int[] { RallyNext });
		Hand(1).AddCards(new int[] { Cloning, Single, 31 });
		Hand(2).AddCards(new int[] { Single, Single });
		Score(2).SetScore(2);
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 20);
		Next(h, Ready, 3);
		Next(h, "drag Player2/Hand/Card0 Player2/Discards", 15);
		Next(h, Ready, 3);
		// The clone copied the rally from the discards, so the following Single gets its own
		// Single plus the rally's.
		Next(h, "drag Player1/Hand/Card1 Player1/Discards", 15);
		Assert.Equal(new CardController.HitTypes[] { CardController.HitTypes.Single, CardController.HitTypes.Single }, Player1Threats());
	}

	[Fact]
	public void ACancelHitAnimationHidesThePawnAndEnds()
	{
		StartHotSeat();
		StartPlay(h);
		HomePlatePawnController homePlate = Get<HomePlatePawnController>("Player1/Field/HomePlatePawns");
		homePlate.AddPawn(CardController.Speed.Average, CardController.HitTypes.Single);
		GameObject pawn = homePlate.pawns[0];
		PawnAnimationManager manager = Get<PawnAnimationManager>("GameControl");
		System.Collections.Generic.List<PawnAnimation> animations = new System.Collections.Generic.List<PawnAnimation>();
		animations.Add(new PawnAnimation(PawnAnimation.AnimationType.CancelHit, pawn));
		// Runs a list holding one CancelHit animation through the manager's coroutine for Player1.
		// After 3 seconds the pawn has stopped and been deactivated.
		manager.StartCoroutine(manager.RunAnimations(animations, GameControlScript.Players.Player1));
		h.Wait(3);
		Assert.False(pawn.GetComponent<ObjectAnimator>().moving);
		Assert.False(pawn.activeSelf);
	}

	[Fact]
	public void InGameSettingsAreSavedAppliedAndSharedWithTheMainMenu()
	{
		StartHotSeat();
		StartPlay(h);
		Next(h, "click Canvas/GameplayMenu/SettingsButton", 1);
		Assert.True(Shown("Canvas/SettingsUI"));
		// The harness replies to slide and toggle commands with text starting "slid" and
		// "toggled".
		Assert.StartsWith("slid", h.Run("slide Canvas/SettingsUI/VolumeSlider 0.25"));
		Assert.StartsWith("toggled", h.Run("toggle Canvas/SettingsUI/FastAnimationsToggle"));
		Next(h, "click Canvas/SettingsToolbar/ReturnButton", 1);
		Assert.False(Shown("Canvas/SettingsUI"));
		// The values are written to PlayerPrefs and applied at once: the audio volume, and a
		// position speed of 300 with fast animations on.
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("audioVolume"));
		Assert.Equal(1, PlayerPrefs.GetInt("fastAnimations"));
		Assert.Equal(0.25f, Get<AudioSource>("Audio").volume);
		Assert.Equal(300f, Get<ObjectAnimator>("Player1/Field/FirstBase").positionSpeed);

		// Quitting back to the main menu shows that its settings panel reads the same saved
		// values.
		Click("Canvas/GameplayMenu/QuitButton", "Canvas/QuitGameDialog/YesButton");
		h.Wait(1);
		Next(h, "click Canvas/MainMenuToolbar/SettingsButton", 1);
		Assert.Equal(0.25f, Get<Slider>("Canvas/SettingsUI/VolumeSlider").value);
		Assert.True(Get<Toggle>("Canvas/SettingsUI/FastAnimationsToggle").isOn);
	}

	[Fact]
	public void TheQuitDialogGoesBackToTheMenuOrOnWithTheGame()
	{
		StartHotSeat();
		StartPlay(h);
		Next(h, "click Canvas/GameplayMenu/QuitButton", 0.5f);
		Assert.True(Shown("Canvas/QuitGameDialog"));
		// No closes the dialog and play goes on: the next drag still lands in the discards.
		Next(h, "click Canvas/QuitGameDialog/NoButton", 0.5f);
		Assert.False(Shown("Canvas/QuitGameDialog"));
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		Assert.Equal(1, Get<DiscardsController>("Player1/Discards").cardCount);
		Next(h, Ready, 3);

		Next(h, "click Canvas/GameplayMenu/QuitButton", 0.5f);
		Next(h, "click Canvas/QuitGameDialog/YesButton", 1);
		// Yes loads the main menu, where Resume can be used.
		Assert.Equal("SplashIntro", h.Run("scene"));
		Assert.True(Get<Button>("Canvas/MainMenuUI/ResumeButton").interactable);
	}

	// Player1 has won three games of the World Series and wins the seventh.
	void WinTheSeries()
	{
		StartSolo();
		// Leaving preseason with both sides at three games makes this the seventh game of the
		// series.
		Game(h).preseason = false;
		Get<GamesWonIndicatorScript>("Player1/GamesWonTrack/GamesWon").gamesWon = 3;
		Get<GamesWonIndicatorScript>("Player2/GamesWonTrack/GamesWon").gamesWon = 3;
		OnDeck(1).DeleteAllCards();
		OnDeck(2).DeleteAllCards();
		// A 5-0 lead means the visitor wins once the save is declined, which ends the series.
		PlayLastCards(Walk, 3, 5, 0);
		Next(h, "click Canvas/VisitorSavePrompt/NoThanksButton", 15);
		Assert.Equal(GameControlScript.GameStates.EndOfSeries, Game(h).gameState);
		Next(h, "click Canvas/EndOfGamePrompt/ContinueButton", 1);
	}

	[Fact]
	public void WinningTheSeries4To3AsksForARating()
	{
		WinTheSeries();
		Assert.True(Shown("Canvas/RateAppDialog"));
		Next(h, "click Canvas/RateAppDialog/YesButton", 1);
		Assert.False(Shown("Canvas/RateAppDialog"));
		Assert.Contains(log, l => l.Contains("OpenURL: market://"));
		// Answering the dialog opens the store page and raises the prompt count to 1, and the game
		// scene stays loaded.
		Assert.Equal(1, PlayerPrefs.GetInt("rateAppPromptCount"));
		Assert.Equal("GamePlay", h.Run("scene"));
	}

	[Fact]
	public void TheRatingIsAskedForAtMostThreeTimes()
	{
		PlayerPrefs.Reload();
		// With the count already at 3 no rating dialog appears. Continuing goes straight to the
		// main menu, where Resume is disabled.
		PlayerPrefs.SetInt("rateAppPromptCount", 3);
		PlayerPrefs.Save();
		WinTheSeries();
		Assert.Equal("SplashIntro", h.Run("scene"));
		Assert.False(Get<Button>("Canvas/MainMenuUI/ResumeButton").interactable);
	}
}
