/*
 * Applies the slider value directly to the AudioSource volume and plays a click while a settings
 * view is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SoundVolumeSlider2 : MonoBehaviour {
    public GameObject audioSource;
    public GameObject audioVolumeSlider;
    public GameObject mainCamera;

    public void ValueChanged() {
        audioSource.GetComponent<AudioSource>().volume = audioVolumeSlider.GetComponent<Slider>().value;
        // && binds tighter than ||, so the click plays in GamePlay or Tutorial when
        // CameraController shows Settings, or in SplashIntro when MainMenuCameraController does;
        // every other case stays silent.
        if ((SceneManager.GetActiveScene().name == "GamePlay" || SceneManager.GetActiveScene().name == "Tutorial") &&
            mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.Settings ||
            SceneManager.GetActiveScene().name == "SplashIntro" &&
            mainCamera.GetComponent<MainMenuCameraController>().displayShown == MainMenuCameraController.Display.Settings) {
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress2);
        }
    }

    void Start() {
    }

    void Update() {

    }
}
