using UnityEngine;

/// <summary>
/// Opens the help panel that matches the current player count and game type.
/// </summary>
public class WhatIsThisButton : MonoBehaviour
{
    // Help GameObjects
    public GameObject soloStandardGameHelp;
    public GameObject soloAIGameHelp;
    public GameObject hotSeatGameHelp;

    // Number of Players GameObject
    public GameObject numPlayersButton;

    // Game Type GameObject
    public GameObject gameTypeButton;

    /// <summary>
    /// Displays the Help menu
    /// </summary>
    public void ButtonPressed()
    {
        // Any player count other than 1 is treated as hot seat.
        if(numPlayersButton.GetComponent<NumPlayersButton>().numPlayers == 1)
        {
            // Any solo game type other than SoloStandard shows the AI help.
            if(gameTypeButton.GetComponent<GameTypeButton>().gameType == GameTypeButton.GameTypes.SoloStandard)
            {
                soloStandardGameHelp.SetActive(true);
            }
            else
            {
                soloAIGameHelp.SetActive(true);
            }
            
        }
        else
        {
            hotSeatGameHelp.SetActive(true);
        }
        
    }

    /// <summary>
    /// Exits help menu
    /// </summary>
    public void ExitButtonPressed()
    {
        // All three panels are hidden, so exiting works whichever panel was opened.
        soloStandardGameHelp.SetActive(false);
        hotSeatGameHelp.SetActive(false);
        soloAIGameHelp.SetActive(false);
    }
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start ()
	{
		
	}
		
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update ()
	{

	}
}
