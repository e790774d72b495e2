using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Closes the settings opened during the tutorial, saves the volume and shows the tutorial panel
/// again.
/// </summary>
public class ReturnToTutorialButton : MonoBehaviour
{

	public GameObject audioVolumeSlider;
	public GameObject audioSource;

	public GameObject settingsUI;
	public GameObject toolbarUI;

	public GameObject mainCamera;
	public GameObject tutorialPanel;
	public GameObject gameControl;

    /// <summary>
    /// Returns back to the tutorial
    /// </summary>
	public void ButtonPressed()
	{
		// Only the volume is saved here; the fast-animation setting is not written on this path.
		PlayerPrefs.SetFloat("audioVolume", audioVolumeSlider.GetComponent<Slider>().value);
		print("Wrote audioVolume = " + audioVolumeSlider.GetComponent<Slider>().value + " to userPrefs");
		// Save is called explicitly so the value is written to disk right away instead of only
		// when the app quits.
		PlayerPrefs.Save();				// Write changes to config files (or registry) Finally commit!

		audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

		settingsUI.gameObject.SetActive(false);
		toolbarUI.gameObject.SetActive(false);

		// The camera goes back first, and then the tutorial panel is shown again.
		mainCamera.GetComponent<CameraController>().ReturnFromSettings();
		tutorialPanel.gameObject.SetActive(true);

	}

	// Use this for initialization
	void Start()
	{
		
	}
		
	// Update is called once per frame
	void Update()
	{

	}
}
