using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes of the game, each built in code and registered by its name.
/// </summary>
public static class GameScenes
{
	public static void RegisterAll()
	{
		SceneManager.RegisterScene("SplashIntro", SplashIntroScene.Build);
		SceneManager.RegisterScene("GamePlay", GamePlayScene.Build);
		SceneManager.RegisterScene("Tutorial", TutorialScene.Build);
		SceneManager.RegisterScene("Credits", CreditsScene.Build);
		SceneManager.RegisterScene("AddOns", AddOnsScene.Build);
		SceneManager.RegisterScene("UserManual", UserManualScene.Build);
		SceneManager.RegisterScene("AITest", AITestScene.Build);
	}
}
