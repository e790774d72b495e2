/*
 * Closes the settings screen. It saves the volume and fast-animation settings, applies them to the
 * audio source and the game controller, plays the button sound, hides the settings and toolbar UI,
 * returns the camera and shows the settings button again.
 */
using UnityEngine;

public class ReturnToGameButton : MonoBehaviour
{
    public GameObject audioVolumeSlider;
    public GameObject fastAnimationToggle;
    public GameObject audioSource;
    public GameObject settingsUI;
    public GameObject toolbarUI;
    public GameObject mainCamera;
    public GameObject settingsButton;
    public GameObject gameControl;

    public void ButtonPressed()
    {
        // The toggle is stored as 1 when on and 0 when off, while the slider value is saved as is.
        UserPrefs.SaveUserPrefs(audioVolumeSlider.GetComponent<UnityEngine.UI.Slider>().value, fastAnimationToggle.GetComponent<UnityEngine.UI.Toggle>().isOn == false ? 0 : 1);
        // The slider value is used directly as the AudioSource volume.
        audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<UnityEngine.UI.Slider>().value;
        gameControl.GetComponent<GameControlScript>().ApplyAnimationSpeed(fastAnimationToggle.GetComponent<UnityEngine.UI.Toggle>().isOn);
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        settingsUI.gameObject.SetActive(false);
        toolbarUI.gameObject.SetActive(false);
        mainCamera.GetComponent<CameraController>().ReturnFromSettings();
        settingsButton.gameObject.SetActive(true);
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
	}
}
