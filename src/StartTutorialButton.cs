using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Menu handler that hides the menu, shows the wait dialog and loads the Tutorial scene.
/// </summary>
public class StartTutorialButton : MonoBehaviour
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
		resumeButton.gameObject.SetActive(false);
		startButton.gameObject.SetActive(false);
		rulebookButton.gameObject.SetActive(false);
		beginTutorialButton.gameObject.SetActive(false);
		mainMenuToolbarUI.gameObject.SetActive(false);
		pleaseWaitDialog.gameObject.SetActive(true);
        
        // The wait dialog keeps whatever text it already has, because this method does not set it.
        SceneManager.LoadScene("Tutorial");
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
