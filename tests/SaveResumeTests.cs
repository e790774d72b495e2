/*
 * Checks that a game saved to the prefs file comes back exactly after a new session starts on the
 * same file. State renders the game controller, the camera, every pile and pawn, the free-agent
 * piles and the canvas into one string. A test takes that string before Restart and compares it
 * after, so any field the save leaves out shows up as a text difference. Restart builds a new host
 * session on the prefs file the base class set for this test, then clicks Resume. Some tests play
 * on after resuming to check that moves still work, and one checks which prefs keys survive the
 * game's wipe.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Saving and resuming a game: the game is saved as it is played, the program is quit and started
/// again on the same prefs file, and the main menu's Resume goes on from the same point.
/// </summary>
public class SaveResumeTests : GameTest
{
	/// <summary>
	/// This is the main menu's Resume button, which can't be clicked while no game is saved.
	/// </summary>
	const string Resume = "Canvas/MainMenuUI/ResumeButton";

	// The program is quit and started again; Resume loads the saved game.
	void Restart(bool phone = false)
	{
		// Start replaces the session in h, so later Game, Find and State calls read the new run.
		Start("SplashIntro", phone);
		Click(Resume);
		h.Wait(3);
		Assert.Equal("GamePlay", h.Run("scene"));
	}

	/// <summary>
	/// Joins ids with commas; an empty sequence gives an empty string.
	/// </summary>
	static string Ids(IEnumerable<int> ids)
	{
		return string.Join(",", ids.Select(i => i.ToString()).ToArray());
	}

	// What the issue lists, as text: a resumed game must give the same.
	string State()
	{
		GameControlScript g = Game(h);
		CameraController camera = h.Find("Main Camera").GetComponent<CameraController>();
		StringBuilder s = new StringBuilder();
		// One line holds the controller's fields, the camera's view and position, and the points
		// left in the buy prompt; both State calls must use the same order.
		s.AppendLine(string.Join(" ", new object[] { g.gameType, g.numPlayers, g.gameState, g.activeTeam, g.visitingTeam, g.preseason,
			g.useExpansion1, g.useExpansion2, g.player1BuyPoints, g.player2BuyPoints, g.numBuyRounds, g.maxBuyRounds,
			g.player1Hits, g.player2Hits, g.player1HomeRuns, g.player2HomeRuns, g.player1CancelledHits, g.player2CancelledHits,
			g.player1VisitorSaves, g.player2VisitorSaves, Ids(g.player1SeasonScores), Ids(g.player2SeasonScores),
			g.player1ImmediateActionNextCardId, g.player2ImmediateActionNextCardId,
			camera.displayShown, camera.playerShown, Camera.main.transform.position,
			g.GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend }));
		foreach (string p in new string[] { "Player1", "Player2" }) {
			foreach (string pile in new string[] { "Deck", "Hand", "Discards", "Dugout", "OnDeck", "Field" })
				s.AppendLine(h.Run("show " + p + "/" + pile));
			GameObject board = h.Find(p);
			// Ids are listed in the order the components are found, so a change of order after
			// resume also shows as a difference.
			s.AppendLine(Ids(board.GetComponentsInChildren<DeckCardController>().Select(c => c.cardId)));
			s.AppendLine(Ids(board.GetComponentsInChildren<HandCardController>().Select(c => c.cardId)));
			s.AppendLine(Ids(board.GetComponentsInChildren<OnDeckCardController>().Select(c => c.cardId)));
			foreach (PawnController pawn in board.GetComponentsInChildren<PawnController>())
				s.Append(pawn.name).Append(pawn.playerSpeed).Append(pawn.transform.parent.name == "HomePlatePawns" ? pawn.hitType.ToString() : "").Append(' ');
			s.Append(board.GetComponentInChildren<ScoreIndicatorController>().score).Append(' ');
			s.AppendLine(board.GetComponentInChildren<GamesWonIndicatorScript>().gamesWon.ToString());
		}
		foreach (string pile in new string[] { "FreeAgentHand", "PurchasedPlayersDeck", "SentToMinorsDeck" })
			s.AppendLine(h.Run("show FreeAgents/" + pile));
		// The buy deck and free-agent deck are sorted, so only which cards they hold is compared;
		// the free-agent deck is cut to its card count first.
		s.AppendLine(Ids(h.Find("FreeAgents/FreeAgentBuyDeck").GetComponentsInChildren<FreeAgentBuyDeckCardController>().Select(c => c.cardId).OrderBy(i => i)));
		FreeAgentDeckController freeAgentDeck = h.Find("FreeAgents/FreeAgentDeck").GetComponent<FreeAgentDeckController>();
		s.AppendLine(Ids(freeAgentDeck.cards.Take(freeAgentDeck.cardCount).Select(c => c.GetComponent<FreeAgentDeckCardController>().cardId).OrderBy(i => i)));
		// The canvas dump records which prompts are open.
		s.AppendLine(h.Run("show Canvas"));
		return s.ToString();
	}

	[Fact]
	public void AGameSavedInOneRunGoesOnInTheNext()
	{
		// Reload reads this test's prefs file before the expansion flags are set, so the hot-seat
		// game starts with both flags already saved.
		PlayerPrefs.Reload();
		PlayerPrefs.SetInt(Purchaser.expansion1, 1);
		PlayerPrefs.SetInt(Purchaser.expansion2, 1);
		PlayerPrefs.Save();
		h = StartHotSeat();
		// Player1 declines a pinch hitter and Player2 saves Card0 on deck, so the rounds below
		// start at Card1.
		Next(h, Ready, 5);
		Next(h, "click Canvas/PinchHitterPrompt", 2);
		Next(h, Ready, 3);
		Next(h, "drag Player2/Hand/Card0 Player2/OnDeck", 5);
		Next(h, Ready, 3);
		// Four rounds, playing Cards 1 to 4, leave Card5 in Player1's hand for after the resume.
		for (int i = 1; i < 5; i++) {
			Next(h, "drag Player1/Hand/Card" + i + " Player1/Discards", 15);
			Next(h, Ready, 3);
			Next(h, "drag Player2/Hand/Card" + i + " Player2/Discards", 15);
			Next(h, Ready, 3);
		}
		// Runners on the field, hits and buy points must exist, so the saved state covers more
		// than an empty board.
		Assert.True(Shown("Player1/Field/FirstBase") && Shown("Player2/Field/HomePlatePawns/Pawn0"));
		Assert.True(Game(h).player2Hits > 0 && Game(h).player1BuyPoints > 0);
		string state = State();

		Restart();
		Assert.Equal(state, State());
		Assert.Equal(10, h.Find("FreeAgents/FreeAgentHand").GetComponent<FreeAgentHandController>().maxHandSize);

		// Player1 plays on from there, and the device goes to Player2.
		Next(h, "drag Player1/Hand/Card5 Player1/Discards", 15);
		// There are five discards: the four played before the restart and Card5.
		Assert.Equal(5, h.Find("Player1/Discards").GetComponent<DiscardsController>().cardCount);
		Assert.Equal(GameControlScript.GameStates.TwoPlayerDeviceTransfer, Game(h).gameState);
		AssertNoErrors();
	}

	[Fact]
	public void QuittingKeepsTheSaveForResume()
	{
		h = Start();
		// With no save on the fresh prefs file, Resume can't be clicked.
		Assert.StartsWith("not interactable", h.Run("click " + Resume));

		h = StartHotSeat();
		StartPlay(h);
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		Next(h, Ready, 3);
		string state = State();
		// Quitting through the menu returns to SplashIntro in the same session, and Resume must
		// rebuild the same state from the save.
		Click("Canvas/GameplayMenu/QuitButton", "Canvas/QuitGameDialog/YesButton");
		h.Wait(1);
		Assert.Equal("SplashIntro", h.Run("scene"));
		Click(Resume);
		h.Wait(3);
		Assert.Equal(state, State());
	}

	[Fact]
	public void TheWipeBeforeASaveKeepsOnlyTheSettingsAndPurchases()
	{
		PlayerPrefs.Reload();
		PlayerPrefs.SetFloat("audioVolume", 0.25f);
		PlayerPrefs.SetInt("rateAppPromptCount", 2);
		PlayerPrefs.SetInt("fastAnimations", 1);
		PlayerPrefs.SetInt(Purchaser.expansion2, 1);
		PlayerPrefs.SetInt("tutorial3Done", 1);
		// Left by an earlier save: a runner on third and a rally for every later card.
		PlayerPrefs.SetInt("player2ThirdBasePawnSpeed", 2);
		PlayerPrefs.SetInt("player2ImmediateActionNextAllCardIdsPlayedCardId0", 140);
		PlayerPrefs.SetInt("player2ImmediateActionNextAllCardIdsImmActionCardId0", 140);
		PlayerPrefs.Save();
		h = StartHotSeat();
		Next(h, Ready, 5);

		// Reloading reads back what the game left in the file after Ready.
		PlayerPrefs.Reload();
		// The settings, counters, the expansion2 purchase and tutorial3Done survive; expansion1
		// and tutorial1Done, never set here, stay absent, and the leftover runner key is gone.
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("audioVolume"));
		Assert.Equal(2, PlayerPrefs.GetInt("rateAppPromptCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("fastAnimations"));
		Assert.Equal(1, PlayerPrefs.GetInt(Purchaser.expansion2));
		Assert.Equal(1, PlayerPrefs.GetInt("tutorial3Done"));
		Assert.False(PlayerPrefs.HasKey(Purchaser.expansion1) || PlayerPrefs.HasKey("tutorial1Done"));
		Assert.False(PlayerPrefs.HasKey("player2ThirdBasePawnSpeed"));
		Restart();
		// After the resume, neither the old runner on third nor the old carry-over appears.
		Assert.False(Shown("Player2/Field/ThirdBase"));
		Assert.Empty(Game(h).player2ImmediateActionNextAllCardIds);
	}

	[Fact]
	public void ABuyDeckWithAGapComesBackWhole()
	{
		// Solo standard, very easy: the visitor buys before the first game.
		h = Start();
		// After the game type button, Up is clicked three times.
		string up = "Canvas/ConfigureUI/DifficultyArea/DifficultyButton/Up";
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Click("Canvas/ConfigureUI/GameTypeButton", up, up, up);
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
		h.Wait(3);
		// Buying two cards from the free-agent hand moves the game to the second send-to-minors
		// state.
		Next(h, "drag FreeAgents/FreeAgentHand/Card0 FreeAgents/PurchasedPlayersDeck", 3);
		Next(h, "drag FreeAgents/FreeAgentHand/Card5 FreeAgents/PurchasedPlayersDeck", 3);
		Assert.Equal(GameControlScript.GameStates.FreeAgentSendToMinors2, Game(h).gameState);
		// The first of the six goes down and leaves its slot empty; one more must follow.
		Next(h, "drag FreeAgents/FreeAgentBuyDeck/Card0 FreeAgents/SentToMinorsDeck", 3);
		// Card0's slot is hidden rather than refilled, and the save must keep that gap.
		Assert.False(Shown("FreeAgents/FreeAgentBuyDeck/Card0"));
		string state = State();

		Restart();
		Assert.Equal(state, State());
		// Read after the resume, the prompt still asks for one more card.
		Assert.Contains("1 player(s)", TextOf("Canvas/FreeAgentSendToMinorsPrompt"));
		Next(h, "drag FreeAgents/FreeAgentBuyDeck/Card0 FreeAgents/SentToMinorsDeck", 3);
		// The round is over: the next one begins.
		Assert.Equal(GameControlScript.GameStates.FreeAgentBuy2, Game(h).gameState);
		// The buy-round prompt shows round 2 of 4.
		Assert.Contains("round 2 of 4", TextOf("Canvas/FreeAgentBuyRoundPrompt"));
	}

	[Fact]
	public void CarryOversComeBackAndAddTheirHits()
	{
		h = StartHotSeat();
		StartPlay(h);
		// Player2 played rally cards while behind: a single for its next card, and a single for
		// every later card this game, twice (the second time through a clone).
		GameControlScript g = Game(h);
		// The carry-overs are set directly on the controller; one play and a hand-over follow
		// before the restart.
		g.player2ImmediateActionNextCardId = 137;
		g.player2ImmediateActionNextAllCardIds.Add(new ImmediateActionNextAllCardIds(140, 140));
		g.player2ImmediateActionNextAllCardIds.Add(new ImmediateActionNextAllCardIds(145, 140));
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		Next(h, Ready, 3);

		Restart();
		g = Game(h);
		Assert.Equal(137, g.player2ImmediateActionNextCardId);
		// Both entries come back in order, each pairing its played card id with its action card id
		// as set.
		Assert.Equal("140/140 145/140", string.Join(" ", g.player2ImmediateActionNextAllCardIds.Cast<ImmediateActionNextAllCardIds>().Select(a => a.playedCardId + "/" + a.immActionCardId).ToArray()));
		int cardId = h.Find("Player2/Hand/Card0").GetComponent<HandCardController>().cardId;
		Next(h, "drag Player2/Hand/Card0 Player2/Discards", 15);
		int threats = h.Find("CardDictionary").GetComponent<CardDictionaryController>().GetThreats(cardId).Count;
		// Player2's next card puts its threats on home plate plus three more: one from the
		// next-card carry-over and one for each of the two list entries.
		Assert.Equal(threats + 3, h.Find("Player2/Field/HomePlatePawns").GetComponent<HomePlatePawnController>().pawnCount);
	}

	[Fact]
	public void AGameQuitWhileTheComputerActsGoesOnFromThePlayersLastStep()
	{
		// One player against the computer, at home in the first game: the player refuses a pinch
		// hitter, the computer puts one on deck, and the program is quit before play begins.
		h = Start(seed: 3);
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
		h.Wait(6);
		// The wait is zero seconds so the computer's choice can be polled below, for up to fifty
		// steps of 0.1 seconds each.
		Next(h, "click Canvas/PinchHitterPrompt", 0);
		OnDeckController computersOnDeck = h.Find("Player2/OnDeck").GetComponent<OnDeckController>();
		for (int i = 0; i < 50 && computersOnDeck.cardCount == 0; i++)
			h.Wait(0.1f);
		Assert.Equal(1, computersOnDeck.cardCount);
		h.Wait(0.3f);

		// The player is asked again, and the computer's choice follows as before.
		Restart();
		// After the resume the prompt is clicked again; twenty seconds later play is under way,
		// Player1 is active, and the computer has exactly one on-deck card.
		Next(h, "click Canvas/PinchHitterPrompt", 20);
		Assert.Equal(GameControlScript.GameStates.NormalPlay, Game(h).gameState);
		Assert.Equal(GameControlScript.Players.Player1, Game(h).activeTeam);
		Assert.Equal(1, h.Find("Player2/OnDeck").GetComponent<OnDeckController>().cardCount);
	}

	[Fact]
	public void APhoneHandIsLaidOutAgain()
	{
		h = Start("GamePlay", phone: true);
		StartPlay(h);
		// Two rounds of playing each side's Card2 change the small-screen hand before it is saved.
		for (int i = 0; i < 2; i++) {
			Next(h, "drag Player1/SmallScreenHand/Card2 Player1/Discards", 15);
			Next(h, Ready, 3);
			Next(h, "drag Player2/SmallScreenHand/Card2 Player2/Discards", 15);
			Next(h, Ready, 3);
		}
		SmallScreenHandController hand = h.Find("Player1/SmallScreenHand").GetComponent<SmallScreenHandController>();
		// The layout is the ids in slot order plus the positions of the hand and its Card2, all as
		// text.
		string layout = Ids(hand.cards.Select(c => c.GetComponent<HandCardController>().cardId)) + hand.transform.position + hand.cards[2].transform.position;

		Restart(true);
		hand = h.Find("Player1/SmallScreenHand").GetComponent<SmallScreenHandController>();
		// The resumed hand must match those ids and positions, and its Card2 must still be the
		// card that lands on the discards.
		Assert.Equal(layout, Ids(hand.cards.Select(c => c.GetComponent<HandCardController>().cardId)) + hand.transform.position + hand.cards[2].transform.position);
		int middle = hand.cards[2].GetComponent<HandCardController>().cardId;
		Next(h, "drag Player1/SmallScreenHand/Card2 Player1/Discards", 15);
		Assert.Equal(middle, h.Find("Player1/Discards").GetComponent<DiscardsController>().GetTopCardId());
	}
}
