using UnityEngine;
using System.ComponentModel;
using System.Reflection;
using UnityEngine.UI;

/// <summary>
/// Cycles the game type shown on the button and keeps the difficulty and skip-preseason controls
/// consistent with it.
/// </summary>
public class GameTypeButton : MonoBehaviour {

	public GameObject numBuyRoundsArea;
	public GameObject audioSource;
	public GameObject skipPreseasonToggle;
	
	private int m_numBuyRounds;
	private int m_numPlayers;
	private GameTypes m_gameType;
	
	/// <summary>
	/// The Description text is shown on the button; Hotseat has none, so its enum name is shown.
	/// </summary>
	public enum GameTypes { [Description("vs AI")]SoloAI, [Description("Standard")]SoloStandard, Hotseat };
	
	/// <summary>
	/// Setting the player count forces the matching game type and difficulty. Values other than 1
	/// or 2 only store the number.
	/// </summary>
	public int numPlayers {
		get 
		{
			return m_numPlayers;
		}	
		set 
		{
			m_numPlayers = value;
			if (m_numPlayers == 1)
			{
				gameType = GameTypes.SoloAI;
				numBuyRoundsArea.SetActive(true);
				numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Normal;
				
				skipPreseasonToggle.SetActive(true);
				
			}
			else if (m_numPlayers == 2)
			{
				gameType = GameTypes.Hotseat;
				// The difficulty area is hidden in two-player mode, so this value is never shown.
				numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Hard; // AI difficulty doesn't matter but needs to be set
				numBuyRoundsArea.SetActive(false);
			}
		}
	}
	
	public GameTypes gameType {
		
		get
		{	
			return m_gameType;
		}
		
		set
		{
			m_gameType = value;
			
			Text theText = GetComponentInChildren<Text>();
			theText.text = GetGameTypeDescription(gameType);
		}
	}
	
	/// <summary>
	/// Looks up the Description attribute through reflection; without one it falls back to the enum
	/// name.
	/// </summary>
	public static string GetGameTypeDescription(GameTypes gameType) {
    	FieldInfo field = gameType.GetType().GetField(gameType.ToString());
    	DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
    	
    	if (attributes != null && attributes.Length > 0) {
        	return attributes[0].Description;
		}
		
    	return gameType.ToString();
	}
	
	// Called when the game type button is pushed
	public void ButtonPushed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
		
		// Determine what the next gameType state should be and update visibility of "number of buy rounds" accodingly
		if (numPlayers == 1)
		{
			if (gameType == GameTypes.SoloStandard)
			{
				gameType = GameTypes.SoloAI;
				numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Normal; // Not used but needs to be set
				skipPreseasonToggle.SetActive(true);
			}
				else
			{
				gameType = GameTypes.SoloStandard;
				// The difficulty area is shown again in case it was hidden while two players were
				// selected.
				numBuyRoundsArea.SetActive(true);
				numBuyRoundsArea.GetComponentInChildren<NumBuyRoundsButton>().difficulty = NumBuyRoundsButton.Difficulty.Normal;
				skipPreseasonToggle.SetActive(false);
			}
		}
		else if (numPlayers == 2)
		{
			gameType = GameTypes.Hotseat;
		}		
	}
	
	// Use this for initialization
	void Start ()
	{
		gameType = GameTypes.SoloAI;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
}
