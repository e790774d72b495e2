using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes of the game, each built in code and registered by its name.
/// </summary>
public static class GameScenes
{
	public static void RegisterAll()
	{
	}
}
