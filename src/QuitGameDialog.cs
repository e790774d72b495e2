using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuitGameDialog : MonoBehaviour
{
    public GameObject quitGameDialog;

    /// <summary>
    /// Quitting means loading the SplashIntro scene; the application keeps running.
    /// </summary>
    public void YesButtonPressed()
    {
        // Return to the Splash Intro scene to quit the  game.
        SceneManager.LoadScene("SplashIntro");
    }

    public void NoButtonPressed()
    {
        // The user has chosen not to quit the game, so 
        // hide the dialog.
        quitGameDialog.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // On devices other than tablets the dialog is enlarged to 1.6 times its width and 1.7
        // times its height, and its text is set to best fit so it still fits.
        if (!MainMenu.isTablet())
        {
            quitGameDialog.GetComponent<RectTransform>().sizeDelta = new Vector2(quitGameDialog.GetComponent<RectTransform>().rect.width * 1.6f, quitGameDialog.GetComponent<RectTransform>().rect.height * 1.7f);

            Text[] texts = quitGameDialog.GetComponentsInChildren<Text>();
            foreach (Text t in texts)
            {
                t.resizeTextForBestFit = true;
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
	}
}
