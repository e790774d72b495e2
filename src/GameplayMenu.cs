/*
 * Toggles whether the four gameplay menu buttons respond to input, and on non-tablet devices
 * enlarges and shifts the menu once at start. DisableAll turns all four off, while EnableAll turns
 * them back on only outside the scene named Tutorial, so buttons disabled during the tutorial stay
 * disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameplayMenu : MonoBehaviour {
	public GameObject quitButton;
	public GameObject settingsButton;
	public GameObject otherTeamButton;
	public GameObject freeAgentsButton;

	public void EnableAll ()
	{
		if (SceneManager.GetActiveScene ().name != "Tutorial") {
			quitButton.GetComponent<Button>().interactable = true;
			settingsButton.GetComponent<Button>().interactable = true;
			otherTeamButton.GetComponent<Button>().interactable = true;
			freeAgentsButton.GetComponent<Button>().interactable = true;
		}
	}

	public void DisableAll ()
	{
		quitButton.GetComponent<Button>().interactable = false;
		settingsButton.GetComponent<Button>().interactable = false;
		otherTeamButton.GetComponent<Button>().interactable = false;
		freeAgentsButton.GetComponent<Button>().interactable = false;
	}

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet()) {
			// Scales the current size by 1.4 in width and 1.25 in height, so a 200 by 80 menu
			// becomes 280 by 100, then shifts it 47.2 to the right.
			GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width * 1.4f, GetComponent<RectTransform>().rect.height * 1.25f);
			GetComponent<HorizontalLayoutGroup>().spacing = 20f;
			GetComponent<RectTransform>().anchoredPosition = new Vector2(GetComponent<RectTransform>().anchoredPosition.x + 47.2f, GetComponent<RectTransform>().anchoredPosition.y);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
