/*
 * Runs the main menu. The Start and Settings buttons move the camera to the setup or settings area
 * of the same scene; the Credits and Add-ons buttons load other scenes. Start also plays the intro
 * music the first time the menu loads. The static isTablet check sorts screens into tablet-sized
 * and smaller, and the setup, add-on and menu screens use it to enlarge their layouts on smaller
 * screens.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using BballGlobalsAndUtils;

public class MainMenu : MonoBehaviour {

    public GameObject mainCamera;
    public GameObject mainMenuUI;
    public GameObject mainMenuToolbarUI;
    public GameObject configureUI;
    public GameObject configureToolbarUI;
    public GameObject settingsUI;
    public GameObject settingsToolbarUI;
    public GameObject audioSource;
    public GameObject startButtonText;
    public GameObject resumeButtonText;
    public GameObject rulebookButtonText;
    public GameObject tutorialButtonText;
    public GameObject settingsButtonText;
    public GameObject creditsButtonText;
    public GameObject addOnsButtonText;

    /// <summary>
    /// Being static, this count survives reloads of this scene, so the intro music plays only on
    /// the first load.
    /// </summary>
    static int loadCount = 0;

    /// <summary>
    /// The menu is hidden first. The setup screen appears through EnableConfigUI only when the
    /// camera pan finishes.
    /// </summary>
    public void StartBtn()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        mainMenuUI.gameObject.SetActive(false);
        mainMenuToolbarUI.gameObject.SetActive(false);
        mainCamera.GetComponent<MainMenuCameraController> ().AnimateToConfigMenu (EnableConfigUI);
    }

    /// <summary>
    /// Unlike StartBtn, the camera jumps straight to the settings area, so the settings UI can be
    /// shown at once without waiting for a callback.
    /// </summary>
    public void SettingsBtn()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        mainMenuUI.gameObject.SetActive(false);
        mainMenuToolbarUI.gameObject.SetActive(false);
        mainCamera.GetComponent<MainMenuCameraController>().MoveToSettings();
        EnableSettingsUI();
    }

    public void CreditsBtn()
    {
        SceneManager.LoadScene("Credits");
    }

    public void AddOnsBtn()
    {
        SceneManager.LoadScene("AddOns");
    }

    public void EnableConfigUI() {
		configureUI.gameObject.SetActive(true);
		configureToolbarUI.gameObject.SetActive(true);
    }

    public void EnableSettingsUI() {
        settingsUI.gameObject.SetActive(true);
        settingsToolbarUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Computes the physical diagonal in inches from pixels and dpi. For example, 1080x1920 at 400
    /// dpi gives 2.7 by 4.8 inches, a diagonal of about 5.5, so the result is false; 1536x2048 at
    /// 264 dpi gives about 9.7, so the result is true.
    /// </summary>
    public static bool isTablet() {
        try {
            float width = Screen.width / Screen.dpi;
            float height = Screen.height / Screen.dpi;
            double diagonalInches = Math.Sqrt(Math.Pow(width, 2) + Math.Pow(height, 2));
            // Screen.dpi is 0 when Unity cannot determine it, which makes the diagonal infinite or
            // NaN; both cases return false here.
            return diagonalInches >= 6 && !double.IsInfinity(diagonalInches);
        } catch (Exception e) {
            print("Failed to compute screen size - " + e.Message);
            return false;
        }
    }

    // Use this for initialization
    void Start () {
		if (!isTablet()) {
			// On small screens the menu grows 1.4 times in both directions, and its button labels
			// switch to best-fit sizing.
			mainMenuUI.GetComponent<RectTransform>().sizeDelta = new Vector2(mainMenuUI.GetComponent<RectTransform>().rect.width * 1.4f, mainMenuUI.GetComponent<RectTransform>().rect.height * 1.4f);
			startButtonText.GetComponent<Text>().resizeTextForBestFit = true;
			resumeButtonText.GetComponent<Text>().resizeTextForBestFit = true;
			rulebookButtonText.GetComponent<Text>().resizeTextForBestFit = true;
			tutorialButtonText.GetComponent<Text>().resizeTextForBestFit = true;
			settingsButtonText.GetComponent<Text>().resizeTextForBestFit = true;
			creditsButtonText.GetComponent<Text>().resizeTextForBestFit = true;
			addOnsButtonText.GetComponent<Text>().resizeTextForBestFit = true;
		}

		// The menu is shown on every load, including returns from other scenes.
		mainMenuUI.gameObject.SetActive(true);
		mainMenuToolbarUI.gameObject.SetActive(true);
        if (loadCount == 0)
        {
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.IntroMusic);
            loadCount++;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
