using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
    //Main Camera GameObject
	public GameObject mainCamera;

    //Main Menu UI GameObject
	public GameObject mainMenuUI;

    //Main Menu Toolbar UI GameObject
	public GameObject mainMenuToolbarUI;

    //Settings GameObject
	public GameObject settingsUI;

    //Settings Toolbar GameObject
    public GameObject settingsToolbarUI;

    //Audio GameObject
	public GameObject audioSource;

    //Audio Volume Slider GameObject
	public GameObject audioVolumeSlider;

    //Fast Animations Toggle GameObject
	public GameObject fastAnimationToggle;

    //Minimum Volume GameObject
    public GameObject minVolumeLbl;

    //Settings Toolbar Placeholder GameObject
    public GameObject settingsToolbarPlaceholder;

    //Canvas GameObject
    public GameObject UICanvas;

    /// <summary>
    /// Main menu button pressed
    /// </summary>
    public void MainMenuBtn()
	{
		// The toggle is stored as 1 or 0 to match the int that Start reads back from
		// "fastAnimations".
		UserPrefs.SaveUserPrefs(audioVolumeSlider.GetComponent<Slider>().value, fastAnimationToggle.GetComponent<Toggle>().isOn ? 1 : 0);

		// Update the value of audio volume on the audio source
		audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

		settingsUI.gameObject.SetActive(false);
        settingsToolbarUI.gameObject.SetActive(false);

        // The camera move runs before the menu is re-enabled; both are triggered from this one
        // press.
        mainCamera.GetComponent<MainMenuCameraController>().MoveToMainMenu();
        EnableMainMenuUI();
	}

	/// <summary>
	/// Enables the main menu UI.
	/// </summary>
	public void EnableMainMenuUI()
	{
        mainMenuUI.gameObject.SetActive(true);
        mainMenuToolbarUI.gameObject.SetActive(true);
	}

	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start()
	{
		settingsUI.gameObject.SetActive(false); //Deactivates SettingsUI
        settingsToolbarUI.gameObject.SetActive(false); //Deactivates SettingsToolbar

        audioVolumeSlider.GetComponent<Slider>().value = PlayerPrefs.GetFloat("audioVolume",1f);
		// A missing "fastAnimations" key reads as 0, so fast animations default to off.
		fastAnimationToggle.GetComponent<Toggle>().isOn = (PlayerPrefs.GetInt("fastAnimations") == 0) ? false : true;
        // Stretches the toolbar to the full canvas width and keeps its own height.
        settingsToolbarUI.GetComponent<RectTransform>().sizeDelta = new Vector2(UICanvas.GetComponent<RectTransform>().rect.width, settingsToolbarUI.GetComponent<RectTransform>().rect.height);

        // IPAD 
        if (!MainMenu.isTablet())
        {
            // Non-tablet screens enlarge the panel by 43% in width and 35% in height. For example,
            // 700x400 becomes 1001x540.
            settingsUI.GetComponent<RectTransform>().sizeDelta = new Vector2(settingsUI.GetComponent<RectTransform>().rect.width * 1.43f, settingsUI.GetComponent<RectTransform>().rect.height * 1.35f);
            // Shifts the label 80 left. The slider moves 30.2 left and grows 60 wider, so its
            // right edge ends up about 29.8 further right.
            minVolumeLbl.GetComponent<RectTransform>().anchoredPosition = new Vector2(minVolumeLbl.GetComponent<RectTransform>().anchoredPosition.x - 80.0f, minVolumeLbl.GetComponent<RectTransform>().anchoredPosition.y);
            audioVolumeSlider.GetComponent<RectTransform>().anchoredPosition = new Vector2(audioVolumeSlider.GetComponent<RectTransform>().anchoredPosition.x - 30.2f, audioVolumeSlider.GetComponent<RectTransform>().anchoredPosition.y);
            audioVolumeSlider.GetComponent<RectTransform>().sizeDelta = new Vector2(audioVolumeSlider.GetComponent<RectTransform>().rect.width + 60.0f, audioVolumeSlider.GetComponent<RectTransform>().rect.height);

            //Enable autoresizing on all text in the settings and toolbar modes
            Text[] texts = settingsUI.GetComponentsInChildren<Text>();
            foreach (Text text in texts)
            {
                text.resizeTextForBestFit = true;
            }
            texts = settingsToolbarUI.GetComponentsInChildren<Text>();
            foreach (Text text in texts)
            {
                text.resizeTextForBestFit = true;
            }
            // The placeholder is hidden only on non-tablets. On tablets it keeps its scene state.
            settingsToolbarPlaceholder.gameObject.SetActive(false);
        }
	}
	
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update()
	{
    
	}
}
