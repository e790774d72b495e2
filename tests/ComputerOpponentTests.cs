using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The computer opponent (Player2): a game against it from the main menu in which the player acts
/// only on the player's own turns, and its choices on positions staged on the board once play has
/// begun, the way the AI test panel stages them.
/// </summary>
public class ComputerOpponentTests : GameTest
{
	const GameControlScript.Players Player = GameControlScript.Players.Player1;
	const GameControlScript.Players Computer = GameControlScript.Players.Player2;

	// None of these has an immediate action but the Closer.
	const int Single = 4;       // SF ROOKIE ROBOT 4: one single
	const int HomeRun = 78;     // MOOSE GIAMBI: one home run
	const int PinchHitter = 12; // SF ROOKIE CYBORG 12: a walk, pinch hitter
	const int Closer = 103;     // DUKE ABERNATHY: Defensive, cancels every hit while ahead

	static readonly GameControlScript.AIDifficulty[] Difficulties = { GameControlScript.AIDifficulty.Easy, GameControlScript.AIDifficulty.Normal };

	T Get<T>(string path) where T : Component
	{
		return h.Find(path).GetComponent<T>();
	}

	AI Ai()
	{
		return Get<AI>("GameControl");
	}

	// A one-player game against the computer, with the menu's settings: Normal difficulty, the
	// computer at home in the first game.
	void FromTheMenu(int seed)
	{
		Start(seed: seed);
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
	}

	// The visitor's pinch hitter refused: play begins with the player.
	void StartVsComputer()
	{
		FromTheMenu(1);
		h.Wait(6);
		Next(h, "click Canvas/PinchHitterPrompt", 20);
		Assert.Equal(GameControlScript.GameStates.NormalPlay, Game(h).gameState);
		Assert.Equal(Player, Game(h).activeTeam);
	}

	/// <summary>
	/// Clears both sides' discards, on-deck cards and pawns, then sets the scores and the
	/// computer's hand; the computer is to move in the given state.
	/// </summary>
	void Stage(GameControlScript.GameStates state, int playerScore, int computerScore, params int[] computerHand)
	{
		for (int p = 1; p <= 2; p++) {
			Get<DiscardsController>("Player" + p + "/Discards").DeleteAllCards();
			Get<OnDeckController>("Player" + p + "/OnDeck").DeleteAllCards();
			Get<HomePlatePawnController>("Player" + p + "/Field/HomePlatePawns").ClearAllPawns();
			foreach (string b in new string[] { "FirstBase", "SecondBase", "ThirdBase" })
				Get<PawnController>("Player" + p + "/Field/" + b).Hide();
		}
		Get<ScoreIndicatorController>("Player1/ScoreTrack/ScoreIndicator").SetScore(playerScore);
		Get<ScoreIndicatorController>("Player2/ScoreTrack/ScoreIndicator").SetScore(computerScore);
		Get<HandController>("Player2/Hand").AddCards(computerHand);
		Game(h).gameState = state;
		Game(h).activeTeam = Computer;
	}

	void Runner(int player, string onBase)
	{
		Get<PawnController>("Player" + player + "/Field/" + onBase).Show(CardController.Speed.Average, CardController.HitTypes.None);
	}

	void Threat(int player, CardController.HitTypes hit)
	{
		Get<HomePlatePawnController>("Player" + player + "/Field/HomePlatePawns").AddPawn(CardController.Speed.Average, hit);
	}

	/// <summary>
	/// The player's move, or null while the computer is at it or nothing is to be done. The player
	/// saves a pinch hitter in the first game and refuses one in the second.
	/// </summary>
	string PlayersMove(int game)
	{
		GameControlScript control = Game(h);
		if (control.activeTeam != Player || control.cardBeingPlayed)
			return null;
		if (Shown("Canvas/FreeAgentBuyPointPrompt/DoneButton"))
			return "click Canvas/FreeAgentBuyPointPrompt/DoneButton";
		switch (control.gameState) {
			case GameControlScript.GameStates.VisitorOnDeck:
			case GameControlScript.GameStates.HomeOnDeck:
				if (!Shown("Canvas/PinchHitterPrompt"))
					return null;
				return game == 0 ? "drag Player1/Hand/Card0 Player1/OnDeck" : "click Canvas/PinchHitterPrompt";
			case GameControlScript.GameStates.NormalPlay:
			case GameControlScript.GameStates.ExtraInningVisitor:
			case GameControlScript.GameStates.ExtraInningHome:
				for (int i = 0; i < HandController.maxHandSize; i++)
					if (Shown("Player1/Hand/Card" + i))
						return "drag Player1/Hand/Card" + i + " Player1/Discards";
				return null;
			case GameControlScript.GameStates.VisitorSave:
				return "drag Player1/Deck/Card0 Player1/Dugout";
			case GameControlScript.GameStates.VisitorDiscardOnDeck:
			case GameControlScript.GameStates.HomeDiscardOnDeck:
				return "drag Player1/OnDeck/Card0 Player1/Dugout";
		}
		return null;
	}

	[Fact]
	public void PlaysTwoGamesAgainstTheComputerWithMovesOnlyOnThePlayersTurns()
	{
		FromTheMenu(3);
		HashSet<string> said = new HashSet<string>();
		int games = 0;
		for (float t = 0; games < 2; t += 0.25f) {
			Assert.True(t < 900, "stuck in " + Game(h).gameState + ", " + Game(h).activeTeam + " to move");
			h.Wait(0.25f);
			Assert.False(Game(h).activeTeam == Computer && Shown("Canvas/PinchHitterPrompt"));
			if (Shown("Canvas/AIInfoPrompt"))
				said.Add(TextOf("Canvas/AIInfoPrompt"));
			if (Shown("Canvas/EndOfGamePrompt/ContinueButton")) {
				games++;
				Assert.Equal(games, Get<GamesWonIndicatorScript>("Player1/GamesWonTrack/GamesWon").gamesWon + Get<GamesWonIndicatorScript>("Player2/GamesWonTrack/GamesWon").gamesWon);
				Click("Canvas/EndOfGamePrompt/ContinueButton");
				continue;
			}
			string move = PlayersMove(games);
			if (move != null)
				h.Run(move);
		}

		// Six cards a game at least, one a turn.
		Assert.True(log.FindAll(l => l.StartsWith("Playing card: ") && l.EndsWith(" for team: Player2")).Count >= 12);
		Assert.Contains("I'm deciding whether to save an On Deck player.", said);
		Assert.Contains("I'm discarding my On Deck player.", said);
		Assert.Contains("I'm choosing players to send to the minors.", said);
		Assert.Contains("I'm deciding whether to play a visitor's save.", said);
		Assert.Contains(said, s => s.StartsWith("I'm buying "));
		AssertNoErrors();
	}

	[Fact]
	public void PicksTheCardThatScoresAndTheOnDeckCardThatSavesTheGame()
	{
		StartVsComputer();
		foreach (GameControlScript.AIDifficulty difficulty in Difficulties) {
			Game(h).aiDifficulty = difficulty;

			// Extra innings, bases empty: the single scores nothing, the home run scores.
			Stage(GameControlScript.GameStates.ExtraInningHome, 2, 2, Single, HomeRun);
			AIBestPlay play = Ai().GetBestNormalPlay();
			Assert.Equal(HomeRun, play.card.cardId);
			Assert.Equal(AIBestPlay.Strategies.NormalPlay, play.strategy);

			// The computer visits and leads 3-2, but the player's last hits score two: its on-deck
			// closer cancels them.
			Stage(GameControlScript.GameStates.VisitorSave, 2, 3);
			Runner(1, "ThirdBase");
			Threat(1, CardController.HitTypes.HomeRun);
			Get<OnDeckController>("Player2/OnDeck").AddCard(Closer, true);
			Assert.Equal(AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin, Ai().GetBestVisitorSavePlay().strategy);
		}
	}

	// Behind 0-1 with the player's home run waiting, the computer's single keeps up only with the
	// bases loaded; otherwise it sends in its pinch hitter.
	[Fact]
	public void PinchHitsWhenItsCardCannotKeepUpWithThePlayersRuns()
	{
		StartVsComputer();
		foreach (GameControlScript.AIDifficulty difficulty in Difficulties) {
			Game(h).aiDifficulty = difficulty;
			Stage(GameControlScript.GameStates.NormalPlay, 1, 0, Single, PinchHitter);
			Threat(1, CardController.HitTypes.HomeRun);
			AIBestPlay play = Ai().GetBestNormalPlay();
			Assert.Equal(PinchHitter, play.card.cardId);
			Assert.Equal(AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense, play.strategy);

			Runner(2, "FirstBase");
			Runner(2, "SecondBase");
			Runner(2, "ThirdBase");
			play = Ai().GetBestNormalPlay();
			Assert.Equal(Single, play.card.cardId);
			Assert.Equal(AIBestPlay.Strategies.NormalPlay, play.strategy);
		}
	}

	// Leading 3-2 as the visitor: no save while the player's last hits leave it ahead; a save from
	// the deck when they do not and the on-deck card cannot stop them.
	[Fact]
	public void PlaysItsVisitorsSaveOnlyWhenThePlayersLastHitsCostTheLead()
	{
		StartVsComputer();
		Stage(GameControlScript.GameStates.VisitorSave, 2, 3);
		Threat(1, CardController.HitTypes.Single);
		Get<OnDeckController>("Player2/OnDeck").AddCard(Single, true);
		Assert.Equal(AIBestVisitorSavePlay.Strategies.NotNeededWin, Ai().GetBestVisitorSavePlay().strategy);

		Runner(1, "SecondBase");
		Runner(1, "ThirdBase");
		Assert.Equal(AIBestVisitorSavePlay.Strategies.DeckPreserveWin, Ai().GetBestVisitorSavePlay().strategy);
	}

	[Fact]
	public void DiscardingAnEmptyOnDeckAreaEndsWithTheMenuBack()
	{
		StartVsComputer();
		Get<OnDeckController>("Player2/OnDeck").DeleteAllCards();
		Ai().StartCoroutine(Ai().DiscardOnDeck());
		h.Wait(3);
		Assert.True(Get<UnityEngine.UI.Button>("Canvas/GameplayMenu/QuitButton").interactable);
		AssertNoErrors();
	}
}
