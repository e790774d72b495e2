using UnityEngine;

/// <summary>
/// Reads both expansion toggles and starts the game with them.
/// </summary>
public class ExpansionPanelStartButton : MonoBehaviour {
	
	public GameObject configStartButton;
	public GameObject expansion1Button;
	public GameObject expansion2Button;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Starts the game based on the user settings
	public void ButtonPressed()
	{
		bool bExpansion1Enabled = false;
		bool bExpansion2Enabled = false;
		
		// A toggle counts only when its state is Enabled; any other state leaves the flag false.
		if (expansion1Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
		{
			bExpansion1Enabled = true;			
		}
		if (expansion2Button.GetComponent<ExpansionEnabledButton>().state == ExpansionEnabledButton.ExpansionEnabledStates.Enabled)
		{
			bExpansion2Enabled = true;			
		}
		
		// Both flags are passed to LaunchGame on the configuration screen's start button.
		configStartButton.GetComponent<StartButton>().LaunchGame(bExpansion1Enabled, bExpansion2Enabled);
    }
}
