using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Applies the slider value to the audio source volume.
/// </summary>
public class SoundVolumeSlider : MonoBehaviour {

	public GameObject audioSource;
	public GameObject audioVolumeSlider;
	public GameObject mainCamera;
	
	public void ValueChanged() 
	{
		// The slider value is assigned as is, so its range should stay within the 0 to 1 that
		// AudioSource volume uses.
		audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
		
		// Plays a sound as a preview of the new volume if we're on the settings display (i.e. don't playa a sound if wer're moving this slider onscreen during display animation)
		if (mainCamera.GetComponent<MainMenuCameraController>().displayShown == MainMenuCameraController.Display.Settings)
		{
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress2);
		}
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
