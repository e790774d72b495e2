/*
 * Tracks the player count, and its setter drives the rest of the setup screen. It shows player 2's
 * area only for two players and gives player 2 a team different from player 1's. It also writes
 * the count on the label and passes it to the game type button, whose own setter updates the game
 * type and the difficulty area.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumPlayersButton : MonoBehaviour {
	public GameObject gameTypeButton;
	
	public GameObject player2Area;
	public GameObject player1TeamButton;
	
	public GameObject audioSource;
	
	private int p_numPlayers;
	
	public int numPlayers {
		get 
		{
			return p_numPlayers;
		}	
		set 
		{
			print("Old p_numPlayers = "+p_numPlayers);
			print("Setting p_numPlayers to "+value);
			p_numPlayers = value;
			print("New p_numPlayers = "+p_numPlayers);
			// Any count other than 1 is treated as the two-player case.
			if (p_numPlayers == 1)
			{
				player2Area.SetActive(false);
			}
			else 
			{
				player2Area.SetActive(true);
				
				// Player 2 gets LosAngeles unless player 1 already has it, in which case player 2
				// gets Boston.
				if (player1TeamButton.GetComponent<TeamButton>().team != CardController.Teams.LosAngeles)
				{
					player2Area.GetComponentInChildren<TeamButton>().team = CardController.Teams.LosAngeles;
				}
				else
				{
					player2Area.GetComponentInChildren<TeamButton>().team = CardController.Teams.Boston;	
				}
			}
			Text theText = GetComponentInChildren<Text>();
			theText.text = p_numPlayers.ToString();
			gameTypeButton.GetComponent<GameTypeButton>().numPlayers = p_numPlayers;
		}
	}
	
	// Called when the team button is pushed
	public void ButtonPushed()
	{
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);

		// Toggles between 1 and 2; any other value goes back to 1.
		if (numPlayers == 1)
		{
			numPlayers = 2;
		}
		else
		{
			numPlayers = 1;
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		numPlayers = 1;		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
