using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the host on a fresh player-prefs file for each test.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
	}

	protected HostSession Start(string scene = "SplashIntro", bool phone = false, int seed = 1)
	{
		return new HostSession(scene, phone, seed);
	}

	public void Dispose()
	{
		File.Delete(prefsFile);
	}
}
