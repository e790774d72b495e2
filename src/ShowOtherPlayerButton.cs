using UnityEngine;

public class ShowOtherPlayerButton : MonoBehaviour {
    public GameObject audioSource;
    public GameObject mainCamera;

    public void ButtonPressed() {
        // Acts only while the Field display is shown; any other view ignores the press silently, with
        // no sound.
        if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.Field) {
            audioSource.GetComponent<Audio>().Play(Audio.Sounds.Whoosh);
            mainCamera.GetComponent<CameraController>().AnimateToOtherPlayer();
        }
    }

    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {

    }
}
