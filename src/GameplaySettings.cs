using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Settings menu and toolbar layout; phones get a larger menu, shifted slider and best-fit text.
/// </summary>
public class GameplaySettings : MonoBehaviour {
	public GameObject settingsUI;
	public GameObject settingsToolbar;
	public GameObject UICanvas;
	public GameObject minVolumeLbl;
	public GameObject audioVolumeSlider;
	public GameObject settingsToolbarPlaceholder;
	public GameObject buyBoardgamePanel;

	// Use this for initialization
	void Start () {
		// set width of settings toolbar to be equal to the UI canvas width
		settingsToolbar.GetComponent<RectTransform>().sizeDelta = new Vector2(UICanvas.GetComponent<RectTransform>().rect.width, settingsToolbar.GetComponent<RectTransform>().rect.height);

		if (!MainMenu.isTablet ()) {
			// Phone settings panel is 1.43x wider and 1.35x taller than its authored rect.
			settingsUI.GetComponent<RectTransform> ().sizeDelta = new Vector2 (settingsUI.GetComponent<RectTransform> ().rect.width * 1.43f, settingsUI.GetComponent<RectTransform> ().rect.height * 1.35f);
			minVolumeLbl.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (minVolumeLbl.GetComponent<RectTransform> ().anchoredPosition.x - 80f, minVolumeLbl.GetComponent<RectTransform> ().anchoredPosition.y);
			// The slider moves left by 30.2 and grows by 60, so its right edge ends 29.8 further
			// right.
			audioVolumeSlider.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (audioVolumeSlider.GetComponent<RectTransform> ().anchoredPosition.x - 30.2f, audioVolumeSlider.GetComponent<RectTransform> ().anchoredPosition.y);
			audioVolumeSlider.GetComponent<RectTransform> ().sizeDelta = new Vector2 (audioVolumeSlider.GetComponent<RectTransform> ().rect.width + 60f, audioVolumeSlider.GetComponent<RectTransform> ().rect.height);

			// iteratate through text objects to have their text re-scaled to fit the new settings menu size
			Text[] texts = settingsUI.GetComponentsInChildren<Text>();
			foreach (Text text in texts) {
				// Best fit lets the text scale to the enlarged panel instead of keeping its
				// authored font size.
				text.resizeTextForBestFit = true;
			}
			texts = settingsToolbar.GetComponentsInChildren<Text>();
			foreach (Text text in texts) {
				text.resizeTextForBestFit = true;
			}

			// On tablets the placeholder stays active.
			settingsToolbarPlaceholder.gameObject.SetActive(false);

			// buy board game panel is widened on phones
			buyBoardgamePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buyBoardgamePanel.GetComponent<RectTransform>().rect.width * 1.9f, buyBoardgamePanel.GetComponent<RectTransform>().rect.height);
			
			// iteratate through text objects to have their text re-scaled to fit the new design
			texts = buyBoardgamePanel.GetComponentsInChildren<Text>();
			foreach (Text text in texts) {
				text.resizeTextForBestFit = true;
			}
			
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
