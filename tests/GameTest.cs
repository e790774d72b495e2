using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on a fresh player-prefs file for each test and keeps the lines it logs; what the
/// tests share to drive it.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
	protected readonly List<string> log = new List<string>();
	readonly Action<string> oldSink;
	protected HostSession h;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		oldSink = EngineLoop.LogSink;
		EngineLoop.LogSink = log.Add;
	}

	protected HostSession Start(string scene = "SplashIntro", bool phone = false, int seed = 1)
	{
		h = new HostSession(scene, phone, seed);
		return h;
	}

	public void Dispose()
	{
		EngineLoop.LogSink = oldSink;
		File.Delete(prefsFile);
	}

	protected const string Ready = "click Canvas/DeviceTransferPrompt/ReadyButton";

	protected HostSession StartHotSeat()
	{
		HostSession h = Start();
		Assert.StartsWith("clicked", h.Run("click Canvas/MainMenuUI/StartButton"));
		h.Wait(1);
		Assert.StartsWith("clicked", h.Run("click Canvas/ConfigureUI/NumPlayersButton"));
		Assert.StartsWith("clicked", h.Run("click Canvas/ConfigureToolbar/StartButton"));
		Assert.StartsWith("clicked", h.Run("click Canvas/SelectExpansionsDialog/StartButton"));
		h.Wait(1);
		Assert.Equal("GamePlay", h.Run("scene"));
		return h;
	}

	// Both players decline a pinch hitter; play begins with the visitor, Player1.
	protected static void StartPlay(HostSession h)
	{
		Next(h, Ready, 5);
		Next(h, "click Canvas/PinchHitterPrompt", 2);
		Next(h, Ready, 3);
		Next(h, "click Canvas/PinchHitterPrompt", 2);
		Next(h, Ready, 3);
	}

	// In a hot-seat game each side plays its six hand cards in turn, with the hand-over between.
	protected static void PlayBothHands(HostSession h)
	{
		for (int i = 0; i < 6; i++) {
			Next(h, "drag Player1/Hand/Card" + i + " Player1/Discards", 15);
			Next(h, Ready, 3);
			Next(h, "drag Player2/Hand/Card" + i + " Player2/Discards", 15);
			Next(h, Ready, 3);
		}
	}

	protected bool Shown(string path)
	{
		GameObject go = h.Find(path);
		return go != null && go.activeInHierarchy;
	}

	protected string TextOf(string path)
	{
		return h.Find(path).GetComponentInChildren<Text>().text;
	}

	protected void Click(params string[] paths)
	{
		foreach (string path in paths)
			Assert.StartsWith("clicked", h.Run("click " + path));
	}

	protected void AssertNoErrors()
	{
		Assert.DoesNotContain(log, l => l.StartsWith("[error]"));
	}

	/// <summary>
	/// Runs a click or drag that must succeed, then lets the game run for a while.
	/// </summary>
	protected static void Next(HostSession h, string command, float seconds)
	{
		string result = h.Run(command);
		Assert.True(result.StartsWith("clicked") || result.StartsWith("dragged"), result);
		h.Wait(seconds);
	}

	protected static GameControlScript Game(HostSession h)
	{
		return h.Find("GameControl").GetComponent<GameControlScript>();
	}
}
