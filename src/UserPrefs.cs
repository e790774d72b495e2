using UnityEngine;

/// <summary>
/// Writes the user's settings to the player prefs.
/// </summary>
public static class UserPrefs
{
	public static void SaveUserPrefs(float audioVolume, int fastAnimations)
	{
		PlayerPrefs.SetFloat("audioVolume", audioVolume);
		PlayerPrefs.SetInt("fastAnimations", fastAnimations);
		Debug.Log("Wrote audioVolume = " + audioVolume + " and fastAnimations = " + fastAnimations + " to userPrefs");
		PlayerPrefs.Save();
	}
}
