/*
 * Holds the AI difficulty picked during setup. The setter stores the value and writes its label,
 * using the Description attribute where one exists. VeryHard therefore reads "Very Hard" while
 * Hard shows its plain name. For SoloStandard, the arrow buttons cycle through all five levels
 * with wraparound; for any other game type they only switch between Normal and Easy.
 */
using UnityEngine;
using System.ComponentModel;
using System.Reflection;
using UnityEngine.UI;

public class NumBuyRoundsButton : MonoBehaviour {

	private Difficulty m_difficulty;
	
	public GameObject audioSource;
	public GameObject gameTypeButton;

	/// <summary>
	/// The declared order gives VeryHard 0 through VeryEasy 4, and the arrow handlers do arithmetic
	/// on these values.
	/// </summary>
	public enum Difficulty { [Description("Very Hard")]VeryHard, Hard, Normal, Easy, [Description("Very Easy")]VeryEasy };
	
	public Difficulty difficulty {
		get 
		{
			return m_difficulty;
		}	
		set 
		{
			m_difficulty = value;
			
			Text theText = GetComponentInChildren<Text>();
			theText.text = GetDifficultyDescription(m_difficulty);
		}
	}
	
	public static string GetDifficultyDescription(Difficulty value) {
    	// Looks up the enum field by name so its attributes can be read; without a Description the
    	// name itself is returned.
    	FieldInfo field = value.GetType().GetField(value.ToString());
    	DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
    
    	if (attributes != null && attributes.Length > 0) {
        	return attributes[0].Description;
    	}
    	return value.ToString();
	}
	
	// Called when the increment (up arrow) button is pressed
	public void IncrementButtonPressed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

		GameTypeButton gameTypeBtn = gameTypeButton.GetComponent<GameTypeButton>();
		if (gameTypeBtn.gameType == GameTypeButton.GameTypes.SoloStandard)
		{
			if (difficulty == Difficulty.VeryHard) // return to beginning of the loop
			{
				difficulty = Difficulty.VeryEasy;
			}
			else
			{
				// Up moves toward harder. For example, Normal (2) minus 1 gives Hard (1).
				difficulty = difficulty - 1;
			}
		}
		else
		{
			// Outside SoloStandard only Normal and Easy are reachable. Any other value, such as
			// the Hard set for two players, goes to Normal.
			if (difficulty == Difficulty.Normal)
			{
				difficulty = Difficulty.Easy;
			}
			else
			{
				difficulty = Difficulty.Normal;
			}
		}
	}
	
	// Called when the decrement (down arrow) button is pressed
	public void DecrementButtonPressed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

		GameTypeButton gameTypeBtn = gameTypeButton.GetComponent<GameTypeButton>();
		if (gameTypeBtn.gameType == GameTypeButton.GameTypes.SoloStandard)
		{
			if (difficulty == Difficulty.VeryEasy) // return to beginning of the loop
			{
				difficulty = Difficulty.VeryHard;
			}
			else
			{
				// Down moves toward easier. For example, Hard (1) plus 1 gives Normal (2), and
				// VeryEasy wraps to VeryHard above.
				difficulty = difficulty + 1;
			}
		}
		else
		{
			// Same switch as the up arrow, so both arrows act alike outside SoloStandard.
			if (difficulty == Difficulty.Normal)
			{
				difficulty = Difficulty.Easy;
			}
			else
			{
				difficulty = Difficulty.Normal;
			}
		}		
	}
	
	// Use this for initialization
	void Start ()
	{
		difficulty = Difficulty.Normal;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
}
