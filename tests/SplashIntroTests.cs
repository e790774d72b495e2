/*
 * Drives the main menu scene through the harness `h`: it clicks through the menu, match setup,
 * settings, links and the expansion dialog. Tests check what is shown, button labels, the
 * GameSettings object handed to the game, and the captured `log`, which records audio, analytics
 * and OpenURL lines. PlayerPrefs values outlive a restart with `Start()`, so one test can change
 * settings and read them back after starting again. `AssertLoadRequested` treats a scene as loaded
 * if it became active, or if the log shows it was requested but not built.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu scene: the menu, match setup, settings, links and the launch of a game.
/// </summary>
public class SplashIntroTests : GameTest
{
	/// <summary>
	/// Path prefix of the match setup panel.
	/// </summary>
	const string Config = "Canvas/ConfigureUI/";

	void OpenConfigure()
	{
		// The 1-second wait lets the setup panel appear, and the check confirms it is showing
		// before later clicks target it.
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Assert.True(Shown(Config + "NumPlayersButton"));
	}

	void AssertLoadRequested(string scene)
	{
		// Either the scene is now active, or the log shows its load was asked for in a build
		// without it.
		Assert.True(log.Contains("Scene '" + scene + "' is not built here") || SceneManager.GetActiveScene().name == scene, scene + " was not loaded");
	}


	[Fact]
	public void StartShowsTheMainMenuAndAsksForIntroMusicOnce()
	{
		// A new program starts with no scene loaded yet.
		typeof(MainMenu).GetField("loadCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		h = Start();
		foreach (string b in new[] { "MainMenuUI/StartButton", "MainMenuUI/ResumeButton", "MainMenuUI/RulebookButton", "MainMenuUI/TutorialButton", "MainMenuToolbar/SettingsButton", "MainMenuToolbar/CreditsButton", "MainMenuToolbar/AddOnsButton" })
			Assert.True(Shown("Canvas/" + b), b);
		// The Resume button is shown but cannot be used on this start.
		Assert.False(h.Find("Canvas/MainMenuUI/ResumeButton").GetComponent<Button>().interactable);
		Assert.False(Shown("Canvas/ConfigureUI") || Shown("Canvas/SettingsUI"));
		Assert.Single(log, "[audio] introMusic");

		// Loading the scene again in the same program shows the menu, but intro music is still
		// asked for only once.
		SceneManager.LoadScene("SplashIntro");
		h.Wait(0.5f);
		Assert.True(Shown("Canvas/MainMenuUI/StartButton"));
		Assert.Single(log, "[audio] introMusic");
		AssertNoErrors();
	}

	[Fact]
	public void MatchSetupControlsWorkAndReturnToTheMainMenu()
	{
		h = Start();
		OpenConfigure();
		Assert.False(Shown("Canvas/MainMenuUI"));
		Assert.False(Shown(Config + "Player2Area"));

		// The player count toggles between 1 and 2. Two players means Hotseat with a Player2 area
		// and no difficulty.
		Click(Config + "NumPlayersButton");
		Assert.Equal("2", TextOf(Config + "NumPlayersButton"));
		Assert.True(Shown(Config + "Player2Area/Player2TeamButton"));
		Assert.Equal("Hotseat", TextOf(Config + "GameTypeButton"));
		Assert.False(Shown(Config + "DifficultyArea"));
		Click(Config + "WhatIsThisButton");
		Assert.True(Shown(Config + "HotSeatHelpDialog"));
		Click(Config + "HotSeatHelpDialog/CloseButton");
		Assert.False(Shown(Config + "HotSeatHelpDialog"));

		// Back at one player, the game type is "vs AI" with Normal difficulty and the
		// skip-preseason toggle shown.
		Click(Config + "NumPlayersButton");
		Assert.False(Shown(Config + "Player2Area"));
		Assert.Equal("vs AI", TextOf(Config + "GameTypeButton"));
		Assert.Equal("Normal", TextOf(Config + "DifficultyArea/DifficultyButton"));
		Assert.True(Shown(Config + "SkipPreseasonToggle"));

		// The game type toggles between "vs AI" and "Standard". Standard hides the skip-preseason
		// toggle, and the help button opens the dialog for the current type.
		Click(Config + "GameTypeButton");
		Assert.Equal("Standard", TextOf(Config + "GameTypeButton"));
		Assert.False(Shown(Config + "SkipPreseasonToggle"));
		Click(Config + "WhatIsThisButton");
		Assert.True(Shown(Config + "SoloStandardHelpDialog"));
		Click(Config + "SoloStandardHelpDialog/CloseButton");
		Click(Config + "GameTypeButton");
		Assert.Equal("vs AI", TextOf(Config + "GameTypeButton"));
		Assert.True(Shown(Config + "SkipPreseasonToggle"));
		Assert.Equal("toggled " + Config + "SkipPreseasonToggle to on", h.Run("toggle " + Config + "SkipPreseasonToggle"));

		// In a solo game, Next after Boston gives Los Angeles.
		Click(Config + "Player1TeamButton/Next");
		Assert.Equal("Los Angeles", TextOf(Config + "Player1TeamButton"));

		Click("Canvas/ConfigureToolbar/MainMenuButton");
		Assert.False(Shown("Canvas/ConfigureUI"));
		h.Wait(1);
		Assert.True(Shown("Canvas/MainMenuUI/StartButton"));
		AssertNoErrors();
	}

	[Fact]
	public void TeamButtonsSkipTheOtherTeamOnlyWithTwoPlayers()
	{
		h = Start();
		OpenConfigure();
		Click(Config + "NumPlayersButton");
		h.Wait(0.1f);
		Assert.Equal("Boston", TextOf(Config + "Player1TeamButton"));
		Assert.Equal("Los Angeles", TextOf(Config + "Player2Area/Player2TeamButton"));
		// With two players, Next from Boston skips Player2's Los Angeles and lands on New York.
		Click(Config + "Player1TeamButton/Next");
		Assert.Equal("New York", TextOf(Config + "Player1TeamButton"));
		Click(Config + "Player1TeamButton/Previous");
		Assert.Equal("Boston", TextOf(Config + "Player1TeamButton"));

		// Back at one player, Next from Boston gives Los Angeles again.
		Click(Config + "NumPlayersButton", Config + "Player1TeamButton/Next");
		Assert.Equal("Los Angeles", TextOf(Config + "Player1TeamButton"));
	}

	[Fact]
	public void DifficultyTogglesAgainstTheAIAndSetsTheBuyRoundsOfAStandardGame()
	{
		h = Start();
		OpenConfigure();
		string up = Config + "DifficultyArea/DifficultyButton/Up";
		// Against the AI, Up toggles between Normal and Easy.
		Click(up);
		Assert.Equal("Easy", TextOf(Config + "DifficultyArea/DifficultyButton"));
		Click(up);
		Assert.Equal("Normal", TextOf(Config + "DifficultyArea/DifficultyButton"));

		// In a Standard game, two presses of Up from Normal reach Very Hard, and one more wraps
		// round to Very Easy.
		Click(Config + "GameTypeButton", up, up);
		Assert.Equal("Very Hard", TextOf(Config + "DifficultyArea/DifficultyButton"));
		Click(up);
		Assert.Equal("Very Easy", TextOf(Config + "DifficultyArea/DifficultyButton"));

		GameSettings settings = h.Find("GameSettings").GetComponent<GameSettings>();
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
		Assert.Equal(GameTypeButton.GameTypes.SoloStandard, settings.gameType);
		Assert.Equal(CardController.Teams.FreeAgents, settings.player2team);
		// A Standard game on Very Easy starts with 4 buy rounds against the free agents and skips
		// preseason, though the toggle was hidden.
		Assert.Equal(4, settings.numBuyRounds);
		Assert.True(settings.skipPreseason);
	}

	[Fact]
	public void SettingsAreKeptAcrossARestart()
	{
		h = Start();
		Click("Canvas/MainMenuToolbar/SettingsButton");
		Assert.True(Shown("Canvas/SettingsUI/VolumeSlider"));
		// The volume starts at 1.
		Assert.Equal(1f, h.Find("Canvas/SettingsUI/VolumeSlider").GetComponent<Slider>().value);
		h.Run("slide Canvas/SettingsUI/VolumeSlider 0.25");
		h.Run("toggle Canvas/SettingsUI/FastAnimationsToggle");
		Click("Canvas/SettingsToolbar/MainMenuButton");
		Assert.True(Shown("Canvas/MainMenuUI/StartButton"));

		// Starting again keeps the volume and fast-animation choices made before the restart.
		h = Start();
		Assert.Equal(0.25f, h.Find("Audio").GetComponent<AudioSource>().volume);
		Click("Canvas/MainMenuToolbar/SettingsButton");
		Assert.Equal(0.25f, h.Find("Canvas/SettingsUI/VolumeSlider").GetComponent<Slider>().value);
		Assert.True(h.Find("Canvas/SettingsUI/FastAnimationsToggle").GetComponent<Toggle>().isOn);
	}

	[Fact]
	public void LinksPrintTheAddressTheyOpen()
	{
		h = Start();
		OpenConfigure();
		Click(Config + "BuyBoardgamePanel/BoardgameInfoButton");
		Assert.True(Shown("Canvas/BoardgameInfoDialog"));
		// Each link button only logs the address it opens, and the assertions below read those log
		// lines.
		Click("Canvas/BoardgameInfoDialog/BuyButton", "Canvas/BoardgameInfoDialog/VisitButton", "Canvas/BoardgameInfoDialog/CloseButton");
		Assert.False(Shown("Canvas/BoardgameInfoDialog"));
		Click("Canvas/ConfigureToolbar/MainMenuButton");
		h.Wait(1);
		Click("Canvas/MainMenuToolbar/SettingsButton", "Canvas/SettingsUI/RateAppButton");

		Assert.Contains("OpenURL: http://www.gamepublisher.example/SearchResults.asp?searching=Y&sort=2&search=baseball+highlights&show=60&page=1", log);
		Assert.Contains("OpenURL: http://www.boardgame-publisher.example/games/highlights/", log);
		Assert.Contains("OpenURL: market://details?id=com.examplestudio.BBall2045", log);
	}

	[Fact]
	public void StartOffersNoUnboughtExpansionAndLaunchesTheGame()
	{
		h = Start();
		OpenConfigure();
		GameSettings settings = h.Find("GameSettings").GetComponent<GameSettings>();
		Click("Canvas/ConfigureToolbar/StartButton");
		Assert.True(Shown("Canvas/SelectExpansionsDialog/StartButton"));
		// With no expansion bought, neither expansion panel is offered.
		Assert.False(Shown("Canvas/SelectExpansionsDialog/Expansion1Panel") || Shown("Canvas/SelectExpansionsDialog/Expansion2Panel"));

		Click("Canvas/SelectExpansionsDialog/StartButton");
		AssertLoadRequested("GamePlay");
		Assert.Equal(GameSettings.LaunchTypes.StartNew, settings.launchType);
		Assert.Equal(1, settings.numPlayers);
		Assert.Equal(GameTypeButton.GameTypes.SoloAI, settings.gameType);
		Assert.Equal(CardController.Teams.Boston, settings.player1team);
		Assert.NotEqual(CardController.Teams.Boston, settings.player2team);
		Assert.NotEqual(CardController.Teams.FreeAgents, settings.player2team);
		Assert.Equal(GameControlScript.AIDifficulty.Normal, settings.aiDifficulty);
		Assert.Equal(0, settings.numBuyRounds);
		Assert.False(settings.skipPreseason || settings.expansion1Used || settings.expansion2Used);
		// The default launch is a new solo game against the AI as Boston, with a different
		// non-free-agent opponent, Normal difficulty, no buy rounds, preseason played and no
		// expansions. The start is logged to analytics.
		Assert.Contains("[analytics] GameStart: gameType=SoloAI, numBuyRounds=0, aiDifficulty=Normal", log);
	}

	[Fact]
	public void ABoughtExpansionIsOfferedEnabled()
	{
		h = Start();
		// The purchase flag is set before setup opens, so the dialog offers the first expansion.
		PlayerPrefs.SetInt(Purchaser.expansion1, 1);
		OpenConfigure();
		GameSettings settings = h.Find("GameSettings").GetComponent<GameSettings>();
		Click("Canvas/ConfigureToolbar/StartButton");
		Assert.True(Shown("Canvas/SelectExpansionsDialog/Expansion1Panel"));
		Assert.False(Shown("Canvas/SelectExpansionsDialog/Expansion2Panel"));
		Assert.Equal("Enabled", TextOf("Canvas/SelectExpansionsDialog/Expansion1Panel/Button"));
		// The button toggles between Enabled and Disabled, and two clicks bring it back to Enabled
		// before starting.
		Click("Canvas/SelectExpansionsDialog/Expansion1Panel/Button");
		Assert.Equal("Disabled", TextOf("Canvas/SelectExpansionsDialog/Expansion1Panel/Button"));
		Click("Canvas/SelectExpansionsDialog/Expansion1Panel/Button", "Canvas/SelectExpansionsDialog/StartButton");
		Assert.True(settings.expansion1Used);
		Assert.False(settings.expansion2Used);
	}

	[Fact]
	public void ATwoPlayerLaunchKeepsPlayer2sTeamAndSkipsPreseason()
	{
		h = Start();
		OpenConfigure();
		GameSettings settings = h.Find("GameSettings").GetComponent<GameSettings>();
		Click(Config + "NumPlayersButton");
		h.Wait(0.1f);
		// Player2's Next from Los Angeles gives New York.
		Click(Config + "Player2Area/Player2TeamButton/Next");
		h.Run("toggle " + Config + "SkipPreseasonToggle");
		Click("Canvas/ConfigureToolbar/StartButton", "Canvas/SelectExpansionsDialog/StartButton");
		AssertLoadRequested("GamePlay");
		Assert.Equal(2, settings.numPlayers);
		Assert.Equal(GameTypeButton.GameTypes.Hotseat, settings.gameType);
		Assert.Equal(CardController.Teams.NewYork, settings.player2team);
		// This hot-seat launch starts with 6 buy rounds and skips preseason.
		Assert.Equal(6, settings.numBuyRounds);
		Assert.True(settings.skipPreseason);
	}

	[Fact]
	public void MenuButtonsLoadTheirScenes()
	{
		string[] buttons = { "MainMenuUI/RulebookButton", "MainMenuUI/TutorialButton", "MainMenuToolbar/CreditsButton", "MainMenuToolbar/AddOnsButton", "MainMenuUI/ResumeButton" };
		string[] scenes = { "UserManual", "Tutorial", "Credits", "AddOns", "GamePlay" };
		PlayerPrefs.Reload();
		// The saved buy-round count is set to 0 before the loop restarts the scene for each
		// button.
		PlayerPrefs.SetInt("preGameBuyRounds", 0);
		PlayerPrefs.Save();
		for (int i = 0; i < buttons.Length; i++) {
			h = Start();
			GameSettings settings = h.Find("GameSettings").GetComponent<GameSettings>();
			Click("Canvas/" + buttons[i]);
			AssertLoadRequested(scenes[i]);
			// Only Resume is checked for its launch type, which it sets to Resume rather than
			// StartNew.
			if (scenes[i] == "GamePlay")
				Assert.Equal(GameSettings.LaunchTypes.Resume, settings.launchType);
		}
	}

	[Fact]
	public void PhoneLayoutsOpenWithoutErrors()
	{
		// The second argument starts the scene in its phone layout, where the settings toolbar's
		// placeholder stays hidden.
		h = Start("SplashIntro", true);
		OpenConfigure();
		Click(Config + "WhatIsThisButton", "Canvas/ConfigureToolbar/MainMenuButton");
		h.Wait(1);
		Click("Canvas/MainMenuToolbar/SettingsButton");
		Assert.False(Shown("Canvas/SettingsToolbar/Placeholder"));
		Click("Canvas/SettingsToolbar/MainMenuButton");
		AssertNoErrors();
	}
}
