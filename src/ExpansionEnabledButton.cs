/*
 * A two-state toggle whose state setter is the one place the button is redrawn. The label shows
 * the enum name, and the image turns green for Enabled and red for Disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExpansionEnabledButton : MonoBehaviour {
	
	public enum ExpansionEnabledStates {Enabled, Disabled};
	
	private ExpansionEnabledStates p_state;
	
	private Color32 red = new Color32(255, 184, 184, 255);
	private Color32 green = new Color32(198, 255, 171, 255);
	
	/// <summary>
	/// Every assignment redraws the label and color, even when the value is unchanged.
	/// </summary>
	public ExpansionEnabledStates state
	{
		get
		{
			return p_state;
		}
		set
		{
			p_state = value;
			
			Text theText = GetComponentInChildren<Text>();
			theText.text = p_state.ToString();
			
			if (p_state == ExpansionEnabledStates.Enabled)
			{
				GetComponent<Image>().color = green;
			}
			else
			{
				GetComponent<Image>().color = red;
			}
			
			
			
		}
		
	}

	// Use this for initialization
	void Start () {
		
		// Set starting state
		state = ExpansionEnabledStates.Disabled;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Toggles state if the button is pressed
	public void ButtonPressed()
	{	
		// Flips between the two states; the setter handles the redraw.
		if (state == ExpansionEnabledStates.Disabled)
		{
			state = ExpansionEnabledStates.Enabled;
		}
		else
		{
			state = ExpansionEnabledStates.Disabled;
		}
	}
}
