using UnityEngine;

/// <summary>
/// Shows the visitor's save prompt to a human visitor and handles its No Thanks button.
/// </summary>
public class VisitorSavePromptController : MonoBehaviour {

	public GameObject mainCamera;
	public GameObject visitorSavePrompt;

	void Awake ()
	{
		visitorSavePrompt.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		GameControlScript gameControl = gameObject.GetComponent<GameControlScript>();
		if ((gameControl.gameState == GameControlScript.GameStates.VisitorSave || gameControl.gameState == GameControlScript.GameStates.TutorialVisitorSave)
			&& !gameControl.AIIsVisitor() && mainCamera.GetComponent<CameraController>().isShowingActiveTeam()) {
			visitorSavePrompt.gameObject.SetActive(true);
		} else {
			visitorSavePrompt.gameObject.SetActive(false);
		}
	}

	public void NoThanksButtonPressed ()
	{
		// The same as the computer's decline in AI.PlayVisitorSave.
		gameObject.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.GameOver;
		StartCoroutine(gameObject.GetComponent<GameControlScript>().CheckEndOfGame(false, false, false));
	}
}
