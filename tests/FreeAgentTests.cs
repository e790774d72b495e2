using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Free-agent buying: the buy rounds before the first game when the preseason is skipped, a round
/// with its buys, pass, paging and send-downs (tablet and phone), the rounds after a game, the solo
/// standard game against the free-agent team, and the computer's buys.
/// </summary>
public class FreeAgentTests : GameTest
{
	const string TwoPlayers = "click Canvas/ConfigureUI/NumPlayersButton";
	const string SkipPreseason = "toggle Canvas/ConfigureUI/SkipPreseasonToggle";
	const string Done = "click Canvas/FreeAgentBuyPointPrompt/DoneButton";
	const string Purchased = "FreeAgents/PurchasedPlayersDeck";
	const string Minors = "FreeAgents/SentToMinorsDeck";

	// From the main menu into the game; the setup commands choose the kind of game.
	HostSession StartFromMenu(bool phone, params string[] setup)
	{
		Start(phone: phone);
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		foreach (string command in setup) {
			string result = h.Run(command);
			Assert.True(result.StartsWith("clicked") || result.StartsWith("toggled"), result);
		}
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
		h.Wait(3);
		Assert.Equal("GamePlay", h.Run("scene"));
		return h;
	}

	CardDictionaryController Cards()
	{
		return h.Find("CardDictionary").GetComponent<CardDictionaryController>();
	}

	int Points()
	{
		return h.Find("GameControl").GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend;
	}

	List<int> HandIds(string hand)
	{
		List<int> ids = new List<int>();
		foreach (GameObject card in h.Find(hand).GetComponent<FreeAgentHandController>().cards)
			if (card.activeSelf)
				ids.Add(card.GetComponent<FreeAgentHandCardController>().cardId);
		return ids;
	}

	List<int> BuyDeckIds(string buyDeck)
	{
		List<int> ids = new List<int>();
		foreach (GameObject card in h.Find(buyDeck).GetComponent<FreeAgentBuyDeckController>().cards)
			if (card.activeSelf)
				ids.Add(card.GetComponent<FreeAgentBuyDeckCardController>().cardId);
		return ids;
	}

	// The slot of the cheapest free agent the points pay for, or -1.
	int Cheapest(string hand)
	{
		int slot = -1;
		List<int> ids = HandIds(hand);
		for (int i = 0; i < ids.Count; i++)
			if (Cards().GetCost(ids[i]) <= Points() && (slot < 0 || Cards().GetCost(ids[i]) < Cards().GetCost(ids[slot])))
				slot = i;
		return slot;
	}

	// Buys the cheapest free agent, one at a time, until none is affordable; returns the ids bought.
	List<int> BuyAll(string hand)
	{
		List<int> bought = new List<int>();
		for (int slot = Cheapest(hand); slot >= 0; slot = Cheapest(hand)) {
			int id = HandIds(hand)[slot];
			int points = Points();
			Next(h, "drag " + hand + "/Card" + slot + " " + Purchased, 1);
			Assert.Equal(points - Cards().GetCost(id), Points());
			bought.Add(id);
		}
		return bought;
	}

	// A team's cards in its deck, dugout, hand and discards.
	List<int> TeamIds(int player)
	{
		List<int> ids = new List<int>();
		DeckController deck = h.Find("Player" + player + "/Deck").GetComponent<DeckController>();
		for (int i = 0; i < deck.cardCount; i++)
			ids.Add(deck.cards[i].GetComponent<DeckCardController>().cardId);
		DugoutController dugout = h.Find("Player" + player + "/Dugout").GetComponent<DugoutController>();
		for (int i = 0; i < dugout.cardCount; i++)
			ids.Add(dugout.cards[i].GetComponent<DugoutCardController>().cardId);
		ids.AddRange(DiscardIds(player));
		foreach (GameObject card in h.Find("Player" + player + "/Hand").GetComponent<HandController>().cards)
			if (card.activeInHierarchy)
				ids.Add(card.GetComponent<HandCardController>().cardId);
		return ids;
	}

	List<int> DiscardIds(int player)
	{
		List<int> ids = new List<int>();
		DiscardsController discards = h.Find("Player" + player + "/Discards").GetComponent<DiscardsController>();
		for (int i = 0; i < discards.cardCount; i++)
			ids.Add(discards.cards[i].GetComponent<DiscardsCardController>().cardId);
		return ids;
	}

	int Revenue(List<int> ids)
	{
		int sum = 0;
		foreach (int id in ids)
			sum += Cards().GetValue(id);
		return sum;
	}

	// How far the ids turned round, or -1 if they are not the same ids turned.
	static int Turn(List<int> before, List<int> after)
	{
		for (int k = 0; k < before.Count; k++) {
			bool same = after.Count == before.Count;
			for (int i = 0; same && i < before.Count; i++)
				same = after[(i + k) % before.Count] == before[i];
			if (same)
				return k;
		}
		return -1;
	}

	bool Interactable(string path)
	{
		return h.Find(path).GetComponent<Button>().interactable;
	}

	[Fact]
	public void SkippingThePreseasonGivesSixBuyRoundsBeforeTheFirstGame()
	{
		StartFromMenu(false, TwoPlayers, SkipPreseason);
		GameControlScript game = Game(h);
		Assert.False(game.preseason);

		// Each round shows six cards of the side's deck; their revenue is what it can spend.
		List<int> shown = BuyDeckIds("FreeAgents/FreeAgentBuyDeck");
		Assert.Equal(6, shown.Count);
		Assert.Equal(Revenue(shown), Points());
		Assert.Equal("You have " + Points() + " buy points left to spend.", TextOf("Canvas/FreeAgentBuyPointPrompt"));
		Assert.True(Shown("Canvas/FreeAgentBuyPointPrompt/PassButton"));
		Assert.Equal(6, HandIds("FreeAgents/FreeAgentHand").Count);

		string[] teams = { "Boston", "Los Angeles" };
		for (int round = 0; round < 6; round++) {
			Assert.Equal(round % 2 == 0 ? GameControlScript.Players.Player1 : GameControlScript.Players.Player2, game.activeTeam);
			Assert.Equal(teams[round % 2] + " - Buy round " + (round / 2 + 1) + " of 3.", TextOf("Canvas/FreeAgentBuyRoundPrompt"));
			Next(h, Done, 2);
		}

		// Then the first game, Player1 visiting.
		Assert.Contains("Player 1", h.Run("show Canvas/DeviceTransferPrompt"));
		Next(h, Ready, 5);
		Assert.Equal(GameControlScript.GameStates.VisitorOnDeck, game.gameState);
		Assert.Equal(6, h.Find("Player1/Hand").GetComponent<HandController>().cardCount);
		Assert.Equal(6, h.Find("Player2/Hand").GetComponent<HandController>().cardCount);
		Assert.False(Shown("Canvas/FreeAgentBuyPointPrompt"));
		AssertNoErrors();
	}

	[Fact]
	public void ABoughtFreeAgentJoinsTheBuyersTeamForTheNextGame()
	{
		StartFromMenu(false, TwoPlayers, SkipPreseason);
		GameControlScript game = Game(h);
		int points = Points();
		List<int> hand = HandIds("FreeAgents/FreeAgentHand");
		int tooDear = hand.FindIndex(id => Cards().GetCost(id) > points);
		Assert.True(tooDear >= 0);

		// A card the points do not cover stays in the hand.
		Next(h, "drag FreeAgents/FreeAgentHand/Card" + tooDear + " " + Purchased, 1);
		Assert.Equal(0, h.Find(Purchased).GetComponent<PurchasedPlayersDeckController>().cardCount);
		Assert.Equal(points, Points());

		// The card dragged is the one bought, and the hand fills up again; then Pass is off.
		// (Not the first card: every card's drag script sees the drop.)
		int slot = Cheapest("FreeAgents/FreeAgentHand");
		Assert.NotEqual(0, slot);
		List<int> bought = BuyAll("FreeAgents/FreeAgentHand");
		Assert.Equal(hand[slot], bought[0]);
		Assert.Equal(bought[0], h.Find(Purchased + "/Card0").GetComponent<PurchasedPlayerDeckCardController>().cardId);
		Assert.Equal(6, HandIds("FreeAgents/FreeAgentHand").Count);
		Assert.DoesNotContain(bought[0], HandIds("FreeAgents/FreeAgentHand"));
		Assert.False(Interactable("Canvas/FreeAgentBuyPointPrompt/PassButton"));

		// Nothing is affordable any more: the round moves on to the minors by itself.
		Assert.Equal(GameControlScript.GameStates.FreeAgentSendToMinors1, game.gameState);
		Assert.Equal("You must send " + bought.Count + " player(s) to the minors.", TextOf("Canvas/FreeAgentSendToMinorsPrompt"));
		Assert.False(Interactable("Canvas/FreeAgentBuyPointPrompt/DoneButton"));
		List<int> sent = new List<int>();
		for (int i = 0; i < bought.Count; i++) {
			string card = "FreeAgents/FreeAgentBuyDeck/Card" + (5 - i);
			sent.Add(h.Find(card).GetComponent<FreeAgentBuyDeckCardController>().cardId);
			Next(h, "drag " + card + " " + Minors, 2);
		}

		// The round ends: the buys go on top of the buyer's deck, the other cards to its dugout.
		Assert.Equal(GameControlScript.Players.Player2, game.activeTeam);
		DeckController deck = h.Find("Player1/Deck").GetComponent<DeckController>();
		Assert.Equal(bought[bought.Count - 1], deck.cards[deck.cardCount - 1].GetComponent<DeckCardController>().cardId);
		Assert.True(deck.cards[deck.cardCount - 1].GetComponent<DeckCardController>().isFaceUp);
		List<int> team = TeamIds(1);
		Assert.Equal(15, team.Count);
		Assert.Subset(new HashSet<int>(team), new HashSet<int>(bought));
		Assert.Empty(sent.FindAll(team.Contains));

		for (int round = 1; round < 6; round++)
			Next(h, Done, 2);
		Next(h, Ready, 5);
		Assert.Equal(GameControlScript.GameStates.VisitorOnDeck, game.gameState);
		team = TeamIds(1);
		Assert.Equal(15, team.Count);
		Assert.Subset(new HashSet<int>(team), new HashSet<int>(bought));
		Assert.Empty(sent.FindAll(team.Contains));
		AssertNoErrors();
	}

	[Fact]
	public void PassLetsTheOtherSideBuyFirst()
	{
		StartFromMenu(false, TwoPlayers, SkipPreseason);
		GameControlScript game = Game(h);
		List<int> passed = BuyDeckIds("FreeAgents/FreeAgentBuyDeck");
		int points = Points();

		Next(h, "click Canvas/FreeAgentBuyPointPrompt/PassButton", 2);
		Assert.Equal(GameControlScript.Players.Player2, game.activeTeam);
		Assert.Equal(6, h.Find("Player1/Discards").GetComponent<DiscardsController>().cardCount);
		Assert.Empty(passed.FindAll(BuyDeckIds("FreeAgents/FreeAgentBuyDeck").Contains));
		Assert.False(Shown("Canvas/FreeAgentBuyPointPrompt/PassButton"));

		// Player1 buys second, from the same cards and points; it cannot pass again.
		Next(h, Done, 2);
		Assert.Equal(GameControlScript.Players.Player1, game.activeTeam);
		Assert.Equal(GameControlScript.GameStates.FreeAgentBuy2, game.gameState);
		Assert.Equal(passed, BuyDeckIds("FreeAgents/FreeAgentBuyDeck"));
		Assert.Equal(points, Points());
		Assert.Equal("Boston - Buy round 1 of 3.", TextOf("Canvas/FreeAgentBuyRoundPrompt"));
		Assert.False(Shown("Canvas/FreeAgentBuyPointPrompt/PassButton"));
		AssertNoErrors();
	}

	[Fact]
	public void ArrowsPageTheBuyDeckOnATablet()
	{
		StartFromMenu(false, TwoPlayers, SkipPreseason);
		FreeAgentBuyDeckController buyDeck = h.Find("FreeAgents/FreeAgentBuyDeck").GetComponent<FreeAgentBuyDeckController>();
		Assert.False(Shown("FreeAgents/BuyDeckArrows/Set1Right"));

		// More than six cards, as after a game with extra innings: three more from the deck.
		h.Find("Player1/Deck").GetComponent<DeckController>().DealToFreeAgentBuyDeck(3);
		h.Wait(0.1f);
		Assert.True(h.Find("FreeAgents/BuyDeckArrows/Set1Right").GetComponent<Renderer>().enabled);
		Assert.False(h.Find("FreeAgents/BuyDeckArrows/Set2Left").GetComponent<Renderer>().enabled);

		Assert.Contains("hit Set1Right", h.Run("tap FreeAgents/BuyDeckArrows/Set1Right"));
		h.Wait(1);
		Assert.Equal(2, buyDeck.segmentShown);
		Assert.Equal(3, BuyDeckIds("FreeAgents/FreeAgentBuyDeck").Count);
		Assert.True(Shown("FreeAgents/FreeAgentBuyDeck/Card8"));
		Assert.False(Shown("FreeAgents/FreeAgentBuyDeck/Card0"));
		Assert.True(h.Find("FreeAgents/BuyDeckArrows/Set2Left").GetComponent<Renderer>().enabled);
		Assert.False(h.Find("FreeAgents/BuyDeckArrows/Set1Right").GetComponent<Renderer>().enabled);

		Assert.Contains("hit Set2Left", h.Run("tap FreeAgents/BuyDeckArrows/Set2Left"));
		h.Wait(1);
		Assert.Equal(1, buyDeck.segmentShown);
		Assert.Equal(6, BuyDeckIds("FreeAgents/FreeAgentBuyDeck").Count);
		Assert.False(Shown("FreeAgents/FreeAgentBuyDeck/Card6"));

		// A hidden arrow takes no taps.
		h.Run("tap FreeAgents/BuyDeckArrows/Set2Left");
		h.Wait(1);
		Assert.Equal(1, buyDeck.segmentShown);
		AssertNoErrors();
	}

	[Fact]
	public void SwipesTurnTheBuyDeckAndTheFreeAgentsOnAPhone()
	{
		StartFromMenu(true, TwoPlayers, SkipPreseason);
		// On phones the expansion dialog's Start fails in the menu (SelectExpansionPanel.cs:56).
		log.Clear();
		Assert.False(h.Find("FreeAgents/FreeAgentBuyDeck").activeSelf);
		string buyDeck = "FreeAgents/SmallScreenFreeAgentBuyDeck";
		string hand = "FreeAgents/SmallScreenFreeAgentHand";

		List<int> before = BuyDeckIds(buyDeck);
		Assert.StartsWith("panned", h.Run("pan " + buyDeck + "/Card0 200 0"));
		Assert.True(Turn(before, BuyDeckIds(buyDeck)) > 0);

		// Buy until nothing is affordable; the hand turns while the round waits for the minors.
		List<int> bought = BuyAll(hand);
		Assert.NotEmpty(bought);
		Assert.Equal(GameControlScript.GameStates.FreeAgentSendToMinors1, Game(h).gameState);
		before = HandIds(hand);
		Assert.StartsWith("panned", h.Run("pan " + hand + "/Card0 200 0"));
		Assert.True(Turn(before, HandIds(hand)) > 0);

		// The last card of the row: a drag across the others would turn them under it.
		List<int> kept = BuyDeckIds(buyDeck);
		for (int i = 0; i < bought.Count; i++) {
			string card = buyDeck + "/Card" + (kept.Count - 1);
			kept.Remove(h.Find(card).GetComponent<FreeAgentBuyDeckCardController>().cardId);
			Next(h, "drag " + card + " " + Minors, 2);
		}
		Assert.Equal(GameControlScript.Players.Player2, Game(h).activeTeam);
		List<int> team = TeamIds(1);
		Assert.Subset(new HashSet<int>(team), new HashSet<int>(bought));
		Assert.Subset(new HashSet<int>(team), new HashSet<int>(kept));
		Assert.Equal(15, team.Count);
		AssertNoErrors();
	}

	[Fact]
	public void AfterAGameEachSideBuysWithTheRevenueOfItsPlayedCards()
	{
		// Without skipping the preseason, the first game starts at once.
		StartFromMenu(false, TwoPlayers);
		GameControlScript game = Game(h);
		Assert.True(game.preseason);
		Assert.False(Shown("Canvas/FreeAgentBuyPointPrompt"));
		StartPlay(h);
		PlayBothHands(h);
		Next(h, "drag Player1/Deck/Card0 Player1/Dugout", 20);
		Assert.True(Shown("Canvas/EndOfGamePrompt"));
		List<int> played1 = DiscardIds(1);
		List<int> played2 = DiscardIds(2);
		Assert.Equal(Revenue(played1), game.player1BuyPoints);
		Assert.Equal(Revenue(played2), game.player2BuyPoints);

		// The side that earned less buys first, from its own played cards.
		int first = Revenue(played1) < Revenue(played2) ? 1 : 2;
		if (Revenue(played1) == Revenue(played2))
			first = h.Find("Player1/ScoreTrack/ScoreIndicator").GetComponent<ScoreIndicatorController>().score < h.Find("Player2/ScoreTrack/ScoreIndicator").GetComponent<ScoreIndicatorController>().score ? 1 : 2;
		Next(h, "click Canvas/EndOfGamePrompt/ContinueButton", 3);
		foreach (int player in new int[] { first, 3 - first }) {
			List<int> played = player == 1 ? played1 : played2;
			Assert.Equal(player == 1 ? GameControlScript.Players.Player1 : GameControlScript.Players.Player2, game.activeTeam);
			Assert.Equal(Revenue(played), Points());
			List<int> shown = BuyDeckIds("FreeAgents/FreeAgentBuyDeck");
			shown.Sort();
			played.Sort();
			Assert.Equal(played, shown);
			Assert.EndsWith("Buy round 1 of 1.", TextOf("Canvas/FreeAgentBuyRoundPrompt"));
			Next(h, Done, 3);
		}
		Next(h, Ready, 8);
		Assert.Equal(GameControlScript.GameStates.VisitorOnDeck, game.gameState);
		Assert.True(game.preseason);
		AssertNoErrors();
	}

	[Fact]
	public void SoloStandardBuysAsManyRoundsAsTheDifficultyAgainstTheFreeAgentTeam()
	{
		// Standard, one step down from Normal: Easy, three rounds.
		StartFromMenu(false, "click Canvas/ConfigureUI/GameTypeButton", "click Canvas/ConfigureUI/DifficultyArea/DifficultyButton/Down");
		GameControlScript game = Game(h);
		Assert.Equal(3, game.maxBuyRounds);

		// The computer's team is fifteen free agents dealt from the free-agent deck.
		DeckController deck = h.Find("Player2/Deck").GetComponent<DeckController>();
		Assert.Equal(CardController.Teams.FreeAgents, deck.team);
		Assert.Equal(15, deck.cardCount);
		List<int> team = TeamIds(2);
		Assert.Equal(15, new HashSet<int>(team).Count);
		Assert.True(team.TrueForAll(id => Cards().GetTeamId(id) == CardController.Teams.FreeAgents));
		Assert.Empty(team.FindAll(HandIds("FreeAgents/FreeAgentHand").Contains));
		Assert.Equal(60 - 15 - 6, h.Find("FreeAgents/FreeAgentDeck").GetComponent<FreeAgentDeckController>().cardCount);

		// Every round is the player's, and none can be passed.
		for (int round = 1; round <= 3; round++) {
			Assert.Equal(GameControlScript.Players.Player1, game.activeTeam);
			Assert.Equal(GameControlScript.GameStates.FreeAgentBuy2, game.gameState);
			Assert.Equal("Boston - Buy round " + round + " of 3.", TextOf("Canvas/FreeAgentBuyRoundPrompt"));
			Assert.False(Shown("Canvas/FreeAgentBuyPointPrompt/PassButton"));
			Next(h, Done, 2);
		}
		h.Wait(5);
		Assert.Equal(GameControlScript.GameStates.VisitorOnDeck, game.gameState);
		Assert.Equal(6, h.Find("Player1/Hand").GetComponent<HandController>().cardCount);
		AssertNoErrors();
	}

	[Fact]
	public void TheComputerMakesItsOwnBuys()
	{
		StartFromMenu(false, SkipPreseason);
		GameControlScript game = Game(h);
		Assert.Equal(GameTypeButton.GameTypes.SoloAI, game.gameType);
		Next(h, Done, 0.5f);

		// The computer's round: no prompt for it, and the player's drags do nothing.
		Assert.Equal(GameControlScript.Players.Player2, game.activeTeam);
		Assert.False(Shown("Canvas/FreeAgentBuyPointPrompt"));
		Assert.Equal("I'm selecting a free agent to buy. I have " + game.player2BuyPoints + " points.", TextOf("Canvas/AIInfoPrompt"));
		// At Normal it takes the dearest card it can pay for.
		List<int> hand = HandIds("FreeAgents/FreeAgentHand");
		int pick = -1;
		foreach (int id in hand)
			if (Cards().GetCost(id) <= game.player2BuyPoints && (pick < 0 || Cards().GetCost(id) > Cards().GetCost(pick) || (Cards().GetCost(id) == Cards().GetCost(pick) && Cards().GetValue(id) > Cards().GetValue(pick))))
				pick = id;
		Assert.True(pick > 0);
		h.Run("drag FreeAgents/FreeAgentHand/Card0 " + Purchased);
		Assert.Equal(0, h.Find(Purchased).GetComponent<PurchasedPlayersDeckController>().cardCount);

		h.Wait(60);
		Assert.Equal(GameControlScript.Players.Player1, game.activeTeam);
		Assert.Equal("Boston - Buy round 2 of 3.", TextOf("Canvas/FreeAgentBuyRoundPrompt"));
		List<int> team = TeamIds(2);
		Assert.Equal(15, team.Count);
		Assert.Contains(pick, team);
		AssertNoErrors();
	}

	[Fact]
	public void ACardAddedWhileTheBuyDeckShowsItsSecondSegmentKeepsTheHiddenCards()
	{
		StartFromMenu(false, TwoPlayers, SkipPreseason);
		FreeAgentBuyDeckController buyDeck = h.Find("FreeAgents/FreeAgentBuyDeck").GetComponent<FreeAgentBuyDeckController>();
		DeckController deck = h.Find("Player1/Deck").GetComponent<DeckController>();
		deck.DealToFreeAgentBuyDeck(3);
		h.Wait(0.1f);
		Assert.Contains("hit Set1Right", h.Run("tap FreeAgents/BuyDeckArrows/Set1Right"));
		h.Wait(1);
		List<int> held = new List<int>();
		foreach (GameObject card in buyDeck.cards)
			held.Add(card.GetComponent<FreeAgentBuyDeckCardController>().cardId);
		held.RemoveAll(id => id == 0);
		Assert.Equal(9, held.Count);

		// The six cards of segment 1 are hidden now, but they still hold their slots.
		deck.DealToFreeAgentBuyDeck(1);
		h.Wait(0.1f);
		List<int> after = new List<int>();
		foreach (GameObject card in buyDeck.cards)
			after.Add(card.GetComponent<FreeAgentBuyDeckCardController>().cardId);
		after.RemoveAll(id => id == 0);
		Assert.Equal(10, after.Count);
		Assert.Subset(new HashSet<int>(after), new HashSet<int>(held));
		Assert.Equal(4, BuyDeckIds("FreeAgents/FreeAgentBuyDeck").Count);
		AssertNoErrors();
	}

	[Fact]
	public void ADragFromBesideTheBuyDeckCardsOnAPhoneStartsAtTheFirstCardReached()
	{
		StartFromMenu(true, TwoPlayers, SkipPreseason);
		log.Clear();
		string buyDeck = "FreeAgents/SmallScreenFreeAgentBuyDeck";
		List<int> before = BuyDeckIds(buyDeck);
		Assert.StartsWith("dragged", h.Run("drag " + buyDeck + "/Card0 " + buyDeck + "/Card1"));
		Assert.Equal(1, Turn(before, BuyDeckIds(buyDeck)));

		// The deck's middle lies past the six cards; the finger ends on the last card only.
		before = BuyDeckIds(buyDeck);
		Assert.StartsWith("dragged", h.Run("drag " + buyDeck + " " + buyDeck + "/Card5"));
		Assert.Equal(before, BuyDeckIds(buyDeck));
		AssertNoErrors();
	}

	[Fact]
	public void ATapOnThePurchasedDeckAfterACardWasPutBackBuysNothing()
	{
		StartFromMenu(false, TwoPlayers, SkipPreseason);
		int points = Points();
		List<int> hand = HandIds("FreeAgents/FreeAgentHand");
		int slot = Cheapest("FreeAgents/FreeAgentHand");
		Assert.True(slot >= 0);

		// A card picked up and let go where it lay goes back into the hand.
		Assert.StartsWith("tapped", h.Run("tap FreeAgents/FreeAgentHand/Card" + slot));
		h.Wait(1);
		Assert.StartsWith("tapped", h.Run("tap " + Purchased));
		h.Wait(1);
		Assert.Equal(0, h.Find(Purchased).GetComponent<PurchasedPlayersDeckController>().cardCount);
		Assert.Equal(points, Points());
		Assert.Equal(hand, HandIds("FreeAgents/FreeAgentHand"));
		AssertNoErrors();
	}

	[Fact]
	public void SwipingAPhoneHandOfFewerCardsThanItsSlotsTurnsOnlyTheCardsHeld()
	{
		StartFromMenu(true, TwoPlayers, SkipPreseason);
		log.Clear();
		string hand = "FreeAgents/SmallScreenFreeAgentHand";
		Assert.NotEmpty(BuyAll(hand));
		Assert.Equal(GameControlScript.GameStates.FreeAgentSendToMinors1, Game(h).gameState);

		// Five cards, as when the free-agent deck has run out and the last card was bought.
		FreeAgentHandController handController = h.Find(hand).GetComponent<FreeAgentHandController>();
		handController.cards[5].GetComponent<FreeAgentHandCardController>().HideCard();
		handController.cardCount = 5;
		List<int> before = HandIds(hand);
		Assert.StartsWith("panned", h.Run("pan " + hand + "/Card0 200 0"));
		Assert.True(Turn(before, HandIds(hand)) > 0);
		AssertNoErrors();
	}

	[Fact]
	public void DealingToTheFreeAgentTeamStopsWhenOnlyCardsNeverDealtAreLeft()
	{
		StartFromMenu(false, "click Canvas/ConfigureUI/GameTypeButton");
		FreeAgentDeckController freeAgentDeck = h.Find("FreeAgents/FreeAgentDeck").GetComponent<FreeAgentDeckController>();
		DeckController deck = h.Find("Player2/Deck").GetComponent<DeckController>();
		int deckCount = deck.cardCount;

		// The two cards left are both of the ids never dealt to the team; a hang fails the test.
		freeAgentDeck.cards[0].GetComponent<FreeAgentDeckCardController>().cardId = 163;
		freeAgentDeck.cards[1].GetComponent<FreeAgentDeckCardController>().cardId = 164;
		freeAgentDeck.cardCount = 2;
		System.Threading.Thread deal = new System.Threading.Thread(() => freeAgentDeck.DealToPlayerDeck(1, deck));
		deal.IsBackground = true;
		deal.Start();
		Assert.True(deal.Join(5000));
		Assert.Equal(2, freeAgentDeck.cardCount);
		Assert.Equal(deckCount, deck.cardCount);
		AssertNoErrors();
	}
}
