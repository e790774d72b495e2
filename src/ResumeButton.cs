using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu handler that resumes a saved game; its button only becomes clickable when a saved round
/// count exists in PlayerPrefs.
/// </summary>
public class ResumeButton : MonoBehaviour
{
	public GameObject gameSettings;
	public GameObject audioSource;

	// The UI buttons for the game menu
	public GameObject resumeButton;
	public GameObject startButton;
	public GameObject rulebookButton;
    public GameObject beginTutorialButton;
	public GameObject pleaseWaitDialog;
	public GameObject mainMenuToolbarUI;

	/// <summary>
	/// Start a Game. 
	/// </summary>
	public void ButtonPressed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
		// The launch type is set before the scene load so that the GamePlay scene can read it and
		// restore the saved game instead of starting fresh.
		gameSettings.GetComponent<GameSettings>().launchType = GameSettings.LaunchTypes.Resume;

		resumeButton.gameObject.SetActive(false);
		startButton.gameObject.SetActive(false);
		rulebookButton.gameObject.SetActive(false);
		beginTutorialButton.gameObject.SetActive(false);
		mainMenuToolbarUI.gameObject.SetActive(false);
		pleaseWaitDialog.gameObject.SetActive(true);
		// The dialog text is replaced here because the same dialog is shared with other menu
		// actions.
		pleaseWaitDialog.GetComponentInChildren<UnityEngine.UI.Text>().text = "Loading saved game. Please wait...";
		// LoadScene is synchronous, so the dialog shown above may not render before the scene
		// switch.
		SceneManager.LoadScene("GamePlay");
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		gameObject.GetComponent<UnityEngine.UI.Button>().interactable = false; // Disables Resume Game button by default

		// Note: default PlayerPrefs.GetInt() when key isn't found is zero, which has a meaning for preGameBuyRounds, so use -1 to test for key
		if(PlayerPrefs.GetInt("preGameBuyRounds", -1) != -1)
		{
			// The -1 default separates "no saved game" from a saved value of zero.
			gameObject.GetComponent<UnityEngine.UI.Button>().interactable = true; // Enables Resume Game button if there's saved game data
		}
			
	}
		
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{

	}
}
