using UnityEngine;

/// <summary>
/// Leaves the user manual and goes back to the settings screen.
/// </summary>
public class ReturnToSettingsButton : MonoBehaviour
{
    public GameObject settingsUI;
    public GameObject settingsToolbar;
    public GameObject cameraController;
    public GameObject userManual;
    public GameObject userManualToolbar;

    public void ButtonPressed()
    {
        // Turn Settings back on.
        settingsUI.gameObject.SetActive(true);
        settingsToolbar.gameObject.SetActive(true);

        // Change orthographic size back.
        cameraController.GetComponent<CameraController>().mainCamera.GetComponent<Camera>().orthographicSize = cameraController.GetComponent<CameraController>().normalCameraSize;

        // Move from manual back to settings
        cameraController.GetComponent<CameraController>().ShowSettings();

        // Turn off manual toolbar;
        userManualToolbar.SetActive(false);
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
