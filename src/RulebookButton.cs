using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu handler that hides the menu buttons and opens the UserManual scene.
/// </summary>
public class RulebookButton : MonoBehaviour
{
	// The UI buttons for the game menu
	public GameObject resumeButton;
	public GameObject startButton;
	public GameObject rulebookButton;
	public GameObject beginTutorialButton;
	public GameObject pleaseWaitDialog;
	public GameObject mainMenuToolbarUI;

	public GameObject audioSource;

	public void ButtonPressed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
		// Unlike resume and tutorial, no please-wait dialog is shown before this load.
		resumeButton.gameObject.SetActive(false);
		startButton.gameObject.SetActive(false);
		rulebookButton.gameObject.SetActive(false);
		beginTutorialButton.gameObject.SetActive(false);
		mainMenuToolbarUI.gameObject.SetActive(false);

		SceneManager.LoadScene("UserManual");
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		
	}
		
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{

	}
}
