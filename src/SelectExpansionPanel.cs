/*
 * On start, hides both expansion rows, then shows each one only if its purchase flag in
 * PlayerPrefs is 1, and sets that row's button to Enabled. On screens that are not tablets, it
 * also enlarges the dialog and turns on best-fit sizing for its header, row texts and button
 * labels.
 */
using UnityEngine;
using UnityEngine.UI;


public class SelectExpansionPanel : MonoBehaviour {
		
	public GameObject selectExpansionsDialog;
	public GameObject dialogHeaderTxt;

	public GameObject expansion1Panel;
	public GameObject expansion1Txt;
	public GameObject expansion1Button;
	
	public GameObject expansion2Panel;
	public GameObject expansion2Txt;
	public GameObject expansion2Button;
	
	public GameObject startButton;
	
	
	void Start () {
		
		// Don't show any expansions until we determine which ones should be enabled
		expansion1Panel.SetActive(false);
		expansion2Panel.SetActive(false);
		
		// GetInt returns 0 for a key that was never stored, so an expansion with no saved flag
		// stays hidden.
		if (PlayerPrefs.GetInt(Purchaser.expansion1) == 1)
		{
			expansion1Panel.SetActive(true);
			expansion1Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
		}
			
		if (PlayerPrefs.GetInt(Purchaser.expansion2) == 1)
		{
			expansion2Panel.SetActive(true);
			expansion2Button.GetComponent<ExpansionEnabledButton>().state = ExpansionEnabledButton.ExpansionEnabledStates.Enabled;
		}
		
		// Phone layouts get more room and auto-sized text, so the labels fit on a smaller screen.
		if (MainMenu.isTablet() == false)
		{
			// Width grows by 11% and height by 6% from the current rect. For example, 800 by 600
			// becomes 888 by 636.
			selectExpansionsDialog.GetComponent<RectTransform>().sizeDelta = new Vector2(selectExpansionsDialog.GetComponent<RectTransform>().rect.width * 1.11f, selectExpansionsDialog.GetComponent<RectTransform>().rect.height * 1.06f);
			
			dialogHeaderTxt.GetComponent<Text>().resizeTextForBestFit = true;
			expansion1Txt.GetComponent<Text>().resizeTextForBestFit = true;
			expansion1Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;
			expansion2Txt.GetComponent<Text>().resizeTextForBestFit = true;
			expansion2Button.GetComponentInChildren<Text>().resizeTextForBestFit = true;
			startButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
