/*
 * Turns the free-agent menu's quit, settings and team buttons on or off together, and on devices
 * that are not tablets it enlarges the menu, widens its spacing and shifts it right once at start.
 * In the Tutorial scene EnableAll does nothing, so the buttons stay in whatever state they were
 * left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FreeAgentMenu : MonoBehaviour {
	public GameObject quitButton;
	public GameObject settingsButton;
	public GameObject teamButton;

	public void EnableAll() {
		if (SceneManager.GetActiveScene().name != "Tutorial") {
			quitButton.GetComponent<Button> ().interactable = true;
			settingsButton.GetComponent<Button> ().interactable = true;
			teamButton.GetComponent<Button> ().interactable = true;
		}
	}

	public void DisableAll() {
		quitButton.GetComponent<Button> ().interactable = false;
		settingsButton.GetComponent<Button> ().interactable = false;
		teamButton.GetComponent<Button> ().interactable = false;
	}

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet()) {
			// On non-tablets the menu grows to 1.4 times its width and 1.25 times its height, with
			// spacing 20, and moves 250 units right.
			gameObject.GetComponent<RectTransform>().sizeDelta = 
				new Vector2(gameObject.GetComponent<RectTransform>().rect.width*1.4f, gameObject.GetComponent<RectTransform>().rect.height*1.25f);
			gameObject.GetComponent<HorizontalLayoutGroup> ().spacing = 20;
			gameObject.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (gameObject.GetComponent<RectTransform> ().anchoredPosition.x + 250,
				gameObject.GetComponent<RectTransform> ().anchoredPosition.y);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
