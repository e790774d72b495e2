using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Returns to the SplashIntro scene with no sound and no save.
/// </summary>
public class ExitButton : MonoBehaviour
{
    /// <summary>
    /// Exit button pressed
    /// </summary>
    public void ButtonPressed()
    {
        //Takes the user back to the Splash Intro Screen
        SceneManager.LoadScene("SplashIntro");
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
