/*
 * Switches the camera between the free-agent view and the last player view, with a whoosh on every
 * press.
 */
using UnityEngine;

public class ShowFreeAgentButton : MonoBehaviour {
	public GameObject audioSource;
	public GameObject mainCamera;

	public void ButtonPressed () {
		audioSource.GetComponent<Audio> ().Play (Audio.Sounds.Whoosh);
		if (mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.FreeAgent) {
			mainCamera.GetComponent<CameraController>().AnimateToLastPlayer ();
		} else {
			mainCamera.GetComponent<CameraController>().AnimateToFreeAgent ();
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
