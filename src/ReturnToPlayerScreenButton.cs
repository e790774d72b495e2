using UnityEngine;

public class ReturnToPlayerScreenButton : MonoBehaviour
{
    public GameObject audioSource;
    public GameObject mainCamera;

    /// <summary>
    /// Switches the camera back to the player screen when the free agent display is shown.
    /// </summary>
    public void ButtonPressed()
    {
        // Does nothing unless the free agent display is currently shown.
        if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent)
        {
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.Whoosh);
            mainCamera.GetComponent<CameraController>().AnimateToLastPlayer();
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
