using UnityEngine;

/// <summary>
/// Keeps the rulebook's current page.
/// </summary>
public class UserManualControllerScript : MonoBehaviour {

	public GameObject mainCamera;
	/// <summary>
	/// Only the current page is active, so only its PinchZoom takes fingers.
	/// </summary>
	public GameObject[] manualPages;
	public int currentPageIdx;

	public void NextPage() {
		if (currentPageIdx < manualPages.Length - 1) {
			GoToPage (currentPageIdx + 1);
		}
	}

	public void PrevPage() {
		if (currentPageIdx > 0) {
			GoToPage (currentPageIdx - 1);
		}
	}

	private void GoToPage(int pageIdx) {
		manualPages[currentPageIdx].SetActive (false);
		currentPageIdx = pageIdx;
		manualPages[currentPageIdx].SetActive (true);
		UserManualCameraController cameraController = mainCamera.GetComponent<UserManualCameraController> ();
		cameraController.StartCoroutine (cameraController.AnimateToManualPage (manualPages[currentPageIdx]));
	}

	// Use this for initialization
	void Start () {
		for (int i = 0; i < manualPages.Length; i++) {
			manualPages[i].SetActive (i == currentPageIdx);
		}
		mainCamera.GetComponent<UserManualCameraController> ().ShowManualPage (manualPages[currentPageIdx]);
	}
}
