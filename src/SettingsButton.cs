/*
 * Opens the settings screen. It plays a click, activates the settings panels, loads the saved
 * volume and fast-animation choice from PlayerPrefs into their controls, then moves the camera to
 * the settings view.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsButton : MonoBehaviour {
	public GameObject audioSource;
	public GameObject mainCamera;
	public GameObject settingsUI;
	public GameObject toolbarUI;
	public GameObject audioVolumeSlider;
	public GameObject settingsToolbarUI;
	public GameObject fastAnimationsToggle;

	public void ButtonPressed () {
		audioSource.GetComponent<Audio> ().Play (Audio.Sounds.ButtonPress);
		EnableSettingsUI ();
		mainCamera.GetComponent<CameraController> ().ShowSettings ();
	}

	public void EnableSettingsUI() {
		settingsUI.gameObject.SetActive (true);
		toolbarUI.gameObject.SetActive (true);
		settingsToolbarUI.SetActive (true);
		// When nothing was saved, volume defaults to 1.0 and fast animations default to off; the
		// flag is stored as an int, and any nonzero value means on.
		float audioVolume = PlayerPrefs.GetFloat ("audioVolume", 1.0f);
		print ("audioVolume = " + audioVolume);
		audioVolumeSlider.GetComponent<Slider> ().value = audioVolume;

		bool fastAnimations = PlayerPrefs.GetInt ("fastAnimations", 0) != 0;
		print ("fastAnimations = " + fastAnimations);
		fastAnimationsToggle.GetComponent<Toggle> ().isOn = fastAnimations;
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
