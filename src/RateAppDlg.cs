using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Either hands off to the settings Rate App button or leaves for the SplashIntro scene.
/// </summary>
public class RateAppDlg : MonoBehaviour
{
    public GameObject settingsRateAppBtn;
    public GameObject rateAppDlg;

    public void YesButtonPressed()
    {
        // Rate the app through the settings button, then hide the dialog.
        settingsRateAppBtn.GetComponent<RateAppButton>().ButtonPressed();
        rateAppDlg.gameObject.SetActive(false);
    }

    public void NoButtonPressed()
    {
        // Hide the dialog and return to the Splash Intro scene.
        rateAppDlg.gameObject.SetActive(false);
        // The dialog is hidden first; LoadScene then replaces the whole scene.
        SceneManager.LoadScene("SplashIntro");
    }

    // Use this for initialization
    void Start()
    {
        if (!MainMenu.isTablet())
        {
            // On devices other than tablets the dialog is enlarged to 1.8 times its width and
            // twice its height, with best-fit text.
            rateAppDlg.GetComponent<RectTransform>().sizeDelta = new Vector2(rateAppDlg.GetComponent<RectTransform>().rect.width * 1.8f, rateAppDlg.GetComponent<RectTransform>().rect.height * 2f);
            rateAppDlg.GetComponentInChildren<Text>().resizeTextForBestFit = true;

            Button[] buttons = rateAppDlg.GetComponentsInChildren<Button>();
            foreach (Button b in buttons)
            {
                b.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            }
            // A preferred width of -1 drops the layout override so the enlarged dialog decides the
            // width.
            rateAppDlg.GetComponentInChildren<Text>().GetComponent<LayoutElement>().preferredWidth = -1f;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
