/*
 * Drives the hot-seat game through the host session's text commands and checks scene objects that
 * it finds by path. Most tests start a game with the base class's StartHotSeat or Start, then
 * alternate a click or drag with a wait through Next. They read controllers off named objects to
 * assert counts, game states and which side each card shows. The small static helpers at the top
 * resolve those objects from a player number, so every test that uses them depends on the scene's
 * object names. A few tests call pile controllers directly, without commands, to check how a pile
 * fills the gap left by a removed card.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The hot-seat game from the main menu: the start, a whole game into the next one, the hand-over
/// between the players, the views and the zoom.
/// </summary>
public class GamePlayTests : GameTest
{
	/// <summary>
	/// Looks the controller up on every call, so it always reads the camera of the session passed
	/// in.
	/// </summary>
	static CameraController Camera(HostSession h)
	{
		return h.Find("Main Camera").GetComponent<CameraController>();
	}

	/// <summary>
	/// Builds the path from the player number, so 1 gives Player1/Hand; these tests pass only 1 and
	/// 2.
	/// </summary>
	static HandController Hand(HostSession h, int player)
	{
		return h.Find("Player" + player + "/Hand").GetComponent<HandController>();
	}

	/// <summary>
	/// Only active cards are checked, so slots emptied by a played card don't count; a hand with no
	/// active card passes for any display type.
	/// </summary>
	static bool HandShows(HostSession h, int player, HandCardController.DisplayType display)
	{
		foreach (GameObject card in Hand(h, player).cards)
			if (card.activeSelf && card.GetComponent<HandCardController>().display != display)
				return false;
		return true;
	}

	static int GamesWon(HostSession h, int player)
	{
		return h.Find("Player" + player + "/GamesWonTrack/GamesWon").GetComponent<GamesWonIndicatorScript>().gamesWon;
	}

	[Fact]
	public void StartsAHotSeatGameFromTheMenu()
	{
		HostSession h = StartHotSeat();
		// The prompt first names Player 1, whose hand shows its faces once Ready is clicked.
		Assert.Contains("Player 1", h.Run("show Canvas/DeviceTransferPrompt"));
		Next(h, Ready, 5);

		Assert.Equal(GameControlScript.GameStates.VisitorOnDeck, Game(h).gameState);
		Assert.Equal(6, Hand(h, 1).cardCount);
		Assert.Equal(6, Hand(h, 2).cardCount);
		Assert.True(HandShows(h, 1, HandCardController.DisplayType.Face));
		Assert.True(HandShows(h, 2, HandCardController.DisplayType.Back));
		// After the deal of six cards, nine are left in Player1's deck.
		Assert.Equal(9, h.Find("Player1/Deck").GetComponent<DeckController>().cardCount);
		Assert.Equal(CardController.Teams.LosAngeles, h.Find("Player2/Deck").GetComponent<DeckController>().team);

		// Each player saves a pinch hitter and gets a card in its place.
		Next(h, "drag Player1/Hand/Card0 Player1/OnDeck", 5);
		Assert.Equal(1, h.Find("Player1/OnDeck").GetComponent<OnDeckController>().cardCount);
		Assert.Equal(6, Hand(h, 1).cardCount);
		Next(h, Ready, 3);
		Assert.Equal(GameControlScript.GameStates.HomeOnDeck, Game(h).gameState);
		Next(h, "drag Player2/Hand/Card0 Player2/OnDeck", 5);
		Assert.Equal(1, h.Find("Player2/OnDeck").GetComponent<OnDeckController>().cardCount);
		Next(h, Ready, 3);

		// After both on-deck phases and their hand-overs, Player1 is the active team and the
		// camera shows that team's board.
		Assert.Equal(GameControlScript.GameStates.NormalPlay, Game(h).gameState);
		Assert.Equal(GameControlScript.Players.Player1, Game(h).activeTeam);
		Assert.True(Camera(h).isShowingActiveTeam());
	}

	[Fact]
	public void PlaysAGameThroughIntoTheNextOne()
	{
		HostSession h = StartHotSeat();
		StartPlay(h);
		// Twelve plays in alternating turns empty both hands, which leaves the game waiting for
		// the visitor's save.
		PlayBothHands(h);
		Assert.Equal(GameControlScript.GameStates.VisitorSave, Game(h).gameState);
		Assert.Equal(0, Hand(h, 1).cardCount + Hand(h, 2).cardCount);

		// Both hands are empty: the visitor's last card comes from the deck, as a save.
		Next(h, "drag Player1/Deck/Card0 Player1/Dugout", 20);
		Assert.True(h.Find("Canvas/EndOfGamePrompt").activeSelf);
		int score1 = h.Find("Player1/ScoreTrack/ScoreIndicator").GetComponent<ScoreIndicatorController>().score;
		int score2 = h.Find("Player2/ScoreTrack/ScoreIndicator").GetComponent<ScoreIndicatorController>().score;
		// The scores must differ, so exactly one player is credited with a win by the two checks
		// that follow.
		Assert.NotEqual(score1, score2);
		Assert.Equal(score1 > score2 ? 1 : 0, GamesWon(h, 1));
		Assert.Equal(score2 > score1 ? 1 : 0, GamesWon(h, 2));
		// Index 0 of the season scores holds the first game's score.
		Assert.Equal(score1, Game(h).player1SeasonScores[0]);

		// Continue: each player's buy round, then the second game of the season, Player2 visiting.
		Next(h, "click Canvas/EndOfGamePrompt/ContinueButton", 3);
		Assert.Equal(CameraController.Display.FreeAgent, Camera(h).displayShown);
		// Done is clicked twice, once for each player's buy round.
		Next(h, "click Canvas/FreeAgentBuyPointPrompt/DoneButton", 3);
		Next(h, "click Canvas/FreeAgentBuyPointPrompt/DoneButton", 3);
		Next(h, Ready, 8);
		Assert.Equal(GameControlScript.GameStates.VisitorOnDeck, Game(h).gameState);
		Assert.Equal(GameControlScript.Players.Player2, Game(h).visitingTeam);
		Assert.Equal(6, Hand(h, 1).cardCount);
		Assert.Equal(6, Hand(h, 2).cardCount);
		// The score resets for the new game, but games won carry over, so their sum stays at one.
		Assert.Equal(0, h.Find("Player1/ScoreTrack/ScoreIndicator").GetComponent<ScoreIndicatorController>().score);
		Assert.Equal(1, GamesWon(h, 1) + GamesWon(h, 2));
	}

	[Fact]
	public void HandOverHidesTheCardsUntilTheNextPlayerIsReady()
	{
		HostSession h = StartHotSeat();
		StartPlay(h);
		// In hot-seat play, a played card ends Player1's turn with a hand-over rather than a
		// direct switch to Player2.
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);

		Assert.Equal(GameControlScript.GameStates.TwoPlayerDeviceTransfer, Game(h).gameState);
		Assert.Contains("Player 2", h.Run("show Canvas/DeviceTransferPrompt"));
		Assert.True(HandShows(h, 1, HandCardController.DisplayType.Back));
		Assert.True(HandShows(h, 2, HandCardController.DisplayType.Back));
		// Nothing can be played while the device is being passed.
		h.Run("drag Player2/Hand/Card0 Player2/Discards");
		h.Wait(2);
		Assert.Equal(6, Hand(h, 2).cardCount);

		Next(h, Ready, 3);
		Assert.False(h.Find("Canvas/DeviceTransferPrompt").activeSelf);
		Assert.Equal(GameControlScript.GameStates.NormalPlay, Game(h).gameState);
		// After Ready, the camera turns to Player2, and only that player's hand shows faces.
		Assert.Equal(GameControlScript.Players.Player2, Camera(h).playerShown);
		Assert.True(HandShows(h, 2, HandCardController.DisplayType.Face));
		Assert.True(HandShows(h, 1, HandCardController.DisplayType.Back));
		Next(h, "drag Player2/Hand/Card0 Player2/Discards", 15);
		// Player2's play ends in another hand-over, this time back to Player 1.
		Assert.Equal(1, h.Find("Player2/Discards").GetComponent<DiscardsController>().cardCount);
		Assert.Contains("Player 1", h.Run("show Canvas/DeviceTransferPrompt"));
	}

	[Fact]
	public void ShowsTheOtherTeamAndTheFreeAgentsAndZoomsAPile()
	{
		HostSession h = StartHotSeat();
		StartPlay(h);
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		Next(h, Ready, 3);

		// Player2 is active here; the button turns the camera to Player1's board.
		Next(h, "click Canvas/GameplayMenu/OtherTeamButton", 1);
		Assert.Equal(GameControlScript.Players.Player1, Camera(h).playerShown);
		Assert.Equal(CameraController.Display.Field, Camera(h).displayShown);
		// Player2 is to play, but not while the camera shows Player1's board.
		h.Run("drag Player2/Hand/Card1 Player2/Discards");
		h.Wait(2);
		Assert.Equal(6, Hand(h, 2).cardCount);

		// Holding a discard for 1.2 seconds opens the zoom panel on that pile; the pile holds one
		// card, so the zoom shows one.
		Assert.StartsWith("held", h.Run("hold Player1/Discards/Card0 1.2"));
		ZoomPanel zoom = h.Find("Canvas/ZoomPanel").GetComponent<ZoomPanel>();
		Assert.True(zoom.gameObject.activeSelf);
		Assert.Equal(1, zoom.cardCount);
		int cardId = h.Find("Player1/Discards/Card0").GetComponent<DiscardsCardController>().cardId;
		// The zoomed card must carry the face texture that the card dictionary gives for the
		// discarded card's id.
		Assert.Equal(h.Find("CardDictionary").GetComponent<CardDictionaryController>().GetFace(cardId), zoom.cards[0].GetComponent<Renderer>().material.mainTexture);
		Next(h, "click Canvas/ZoomPanel/CloseButton", 0.1f);
		Assert.False(zoom.gameObject.activeSelf);

		Next(h, "click Canvas/GameplayMenu/FreeAgentsButton", 1);
		Assert.Equal(CameraController.Display.FreeAgent, Camera(h).displayShown);
		// From the free-agent view, the team button returns to the field of the board last shown,
		// which is still Player1's.
		Next(h, "click Canvas/FreeAgentMenu/TeamButton", 1);
		Assert.Equal(CameraController.Display.Field, Camera(h).displayShown);
		Assert.Equal(GameControlScript.Players.Player1, Camera(h).playerShown);
		// Turning back to Player2's board lets the drag refused earlier go through, so the hand
		// drops from six cards to five.
		Next(h, "click Canvas/GameplayMenu/OtherTeamButton", 1);
		Next(h, "drag Player2/Hand/Card1 Player2/Discards", 15);
		Assert.Equal(5, Hand(h, 2).cardCount);
	}

	[Fact]
	public void SettingsReturnToTheViewTheyWereOpenedFrom()
	{
		HostSession h = StartHotSeat();
		StartPlay(h);
		// Settings opened from the free-agent view must return to it, and the settings UI must be
		// hidden again.
		Next(h, "click Canvas/GameplayMenu/FreeAgentsButton", 1);
		Next(h, "click Canvas/FreeAgentMenu/SettingsButton", 1);
		Assert.Equal(CameraController.Display.Settings, Camera(h).displayShown);
		Next(h, "click Canvas/SettingsToolbar/ReturnButton", 1);
		Assert.Equal(CameraController.Display.FreeAgent, Camera(h).displayShown);
		Assert.False(h.Find("Canvas/SettingsUI").activeSelf);
	}

	[Fact]
	public void DirectLaunchOnAPhonePlaysFromTheSwipedHand()
	{
		// The test starts in the GamePlay scene, skipping the menu, yet a GameSettings object must
		// still exist.
		HostSession h = Start("GamePlay", phone: true);
		Assert.NotNull(GameObject.Find("GameSettings"));
		StartPlay(h);
		SmallScreenHandController hand = h.Find("Player1/SmallScreenHand").GetComponent<SmallScreenHandController>();
		Assert.False(h.Find("Player1/Hand").activeSelf);
		Assert.Equal(6, hand.cardCount);
		// Card2's id is kept so the test can check that the card lands on top of the discards.
		int middle = hand.cards[2].GetComponent<HandCardController>().cardId;

		Next(h, "drag Player1/SmallScreenHand/Card2 Player1/Discards", 15);
		Assert.Equal(5, hand.cardCount);
		Assert.Equal(middle, h.Find("Player1/Discards").GetComponent<DiscardsController>().GetTopCardId());
		// After the play, the active team moves to Player2.
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
	}

	[Fact]
	public void AnAnimatedDealToAFullHandIsRefused()
	{
		HostSession h = StartHotSeat();
		Next(h, Ready, 5);
		Assert.Equal(6, Hand(h, 1).cardCount);
		DeckController deck = h.Find("Player1/Deck").GetComponent<DeckController>();
		bool done = false;
		// Starts DealToHand directly as a coroutine while the hand holds six cards; done records
		// that the callback ran.
		deck.StartCoroutine(deck.DealToHand(1, true, true, () => done = true));
		h.Wait(3);
		Assert.True(done);
		// Neither the hand nor the deck changes, and no error is logged.
		Assert.Equal(6, Hand(h, 1).cardCount);
		Assert.Equal(9, deck.cardCount);
		AssertNoErrors();
	}

	[Fact]
	public void ADugoutCardTakenFromBelowTheLastShowsTheCardNowInItsSlot()
	{
		HostSession h = Start("GamePlay");
		DugoutController dugout = h.Find("Player1/Dugout").GetComponent<DugoutController>();
		// Removing 31 from slot 0 leaves two cards; slot 0 must then hold 33, the card that was
		// last, with its face texture to match.
		dugout.AddCard(31);
		dugout.AddCard(32);
		dugout.AddCard(33);
		dugout.RemoveCards(new int[] { 31 });
		Assert.Equal(2, dugout.cardCount);
		Assert.Equal(33, dugout.cards[0].GetComponent<DugoutCardController>().cardId);
		Assert.Equal(h.Find("CardDictionary").GetComponent<CardDictionaryController>().GetFace(33), dugout.cards[0].GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void ADiscardDeletedFromBelowTheTopShowsTheCardNowInItsSlot()
	{
		HostSession h = Start("GamePlay");
		DiscardsController discards = h.Find("Player1/Discards").GetComponent<DiscardsController>();
		// The third card is added with false as its second argument and ends up showing its back;
		// once 31 is deleted, slot 0 holds 33 and must use the dictionary's back texture.
		discards.AddCard(31);
		discards.AddCard(32);
		discards.AddCard(33, false);
		discards.DeleteCards(new int[] { 31 });
		DiscardsCardController slot = discards.cards[0].GetComponent<DiscardsCardController>();
		Assert.Equal(33, slot.cardId);
		Assert.Equal(DiscardsCardController.DisplayType.Back, slot.display);
		Assert.Equal(h.Find("CardDictionary").GetComponent<CardDictionaryController>().back, discards.cards[0].GetComponent<Renderer>().material.mainTexture);
	}

	[Fact]
	public void APhoneGameShowsNeitherLargeHand()
	{
		HostSession h = Start("GamePlay", phone: true);
		StartPlay(h);
		// On a phone neither large hand is active, while Player2's small-screen hand is.
		Assert.False(h.Find("Player1/Hand").activeSelf);
		Assert.False(h.Find("Player2/Hand").activeSelf);
		Assert.True(h.Find("Player2/SmallScreenHand").activeSelf);
	}

	[Fact]
	public void AHiddenShuffleOfAHandWithAGapKeepsItsCards()
	{
		HostSession h = StartHotSeat();
		StartPlay(h);
		// One play leaves Card0 inactive, so the hand has a gap in its first slot.
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		HandController hand = Hand(h, 1);
		int[] before = hand.GetCards();
		System.Array.Sort(before);
		// The shuffle may reorder ids, so both lists are sorted before comparing; the gap must
		// stay at Card0, with five cards counted.
		hand.HiddenShuffle();
		int[] after = hand.GetCards();
		System.Array.Sort(after);
		Assert.Equal(before, after);
		Assert.False(h.Find("Player1/Hand/Card0").activeSelf);
		Assert.Equal(5, hand.cardCount);
	}

	[Fact]
	public void RemovingACardSkipsAHiddenSlotThatStillHoldsItsId()
	{
		HostSession h = StartHotSeat();
		StartPlay(h);
		Next(h, "drag Player1/Hand/Card0 Player1/Discards", 15);
		HandController hand = Hand(h, 1);
		// The inactive slot 0 gets the same id as slot 3, so the removal must pass over the hidden
		// slot and take the active one.
		int cardId = hand.cards[3].GetComponent<HandCardController>().cardId;
		hand.cards[0].GetComponent<HandCardController>().cardId = cardId;
		hand.RemoveCard(cardId);
		Assert.False(hand.cards[3].activeSelf);
		Assert.Equal(4, hand.cardCount);
		// Four cards remain, and the id no longer appears among the hand's cards.
		Assert.DoesNotContain(cardId, hand.GetCards());
	}
}
