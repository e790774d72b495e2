using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System.Collections;

public class StartButton : MonoBehaviour
{

    public GameObject numPlayersButton;
    public GameObject gameTypeButton;
    public GameObject player1TeamButton;
    public GameObject player2TeamButton;
    public GameObject gameSettings;
    public GameObject numBuyRoundsButton;
    public GameObject configDialog;
    public GameObject pleaseWaitDialog;
    public GameObject configureToolbarUI;
    public GameObject audioSource;
    public GameObject skipPreseasonToggle;
    public GameObject expansionSelectionDialog;

    // Use this for initialization
    void Start()
    {

    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Copies the menu selections into GameSettings, hides the setup UI, sends a "GameStart"
    /// analytics event, then loads the GamePlay scene.
    /// </summary>
    public void LaunchGame(bool expansion1Used, bool expansion2Used)
    {
        // Store game settings
        gameSettings.GetComponent<GameSettings>().launchType = GameSettings.LaunchTypes.StartNew;
        gameSettings.GetComponent<GameSettings>().numPlayers = numPlayersButton.GetComponent<NumPlayersButton>().numPlayers;
        gameSettings.GetComponent<GameSettings>().gameType = gameTypeButton.GetComponent<GameTypeButton>().gameType;
        gameSettings.GetComponent<GameSettings>().player1team = player1TeamButton.GetComponent<TeamButton>().team;

        // An active second team button means two human players. Otherwise player 2 is the computer
        // and gets a team assigned here.
        if (player2TeamButton.activeInHierarchy)
        {
            gameSettings.GetComponent<GameSettings>().player2team = player2TeamButton.GetComponent<TeamButton>().team;
        }
        else
        {
            // In the solo standard game the computer always plays the FreeAgents team.
            if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloStandard)
            {
                gameSettings.GetComponent<GameSettings>().player2team = CardController.Teams.FreeAgents;
            }
            else
            {
                // Create a set of the available teams
                ArrayList availableTeamSet = new ArrayList();
                // The pool holds every team except player 1's team and FreeAgents. With the four
                // city teams that is at least three entries.
                foreach (CardController.Teams teamEnum in System.Enum.GetValues(typeof(CardController.Teams)))
                {
                    if ((teamEnum != gameSettings.GetComponent<GameSettings>().player1team) && (teamEnum != CardController.Teams.FreeAgents))
                    {
                        availableTeamSet.Add(teamEnum);
                    }
                }

                // Pick a random team from the available set
                int randomIndex = UnityEngine.Random.Range(0, availableTeamSet.Count);
                // Random.Range on ints excludes the maximum, so the index runs from 0 to Count-1
                // and always falls inside the pool.
                gameSettings.GetComponent<GameSettings>().player2team = (CardController.Teams)availableTeamSet[randomIndex];
            }
        }

        // Number of buy rounds
        gameSettings.GetComponent<GameSettings>().numBuyRounds = 0;

        // If there is no team 2, you are playing the computer
        if (! player2TeamButton.activeInHierarchy)
        {
            // If in Solo Draft Mode, you always skip pre-season. 
            // The number of buy rounds are dictated by AI Difficulty
            if (gameSettings.GetComponent<GameSettings>().gameType == GameTypeButton.GameTypes.SoloStandard)
            {
                gameSettings.GetComponent<GameSettings>().skipPreseason = true;
                // The difficulty enum's underlying value is used directly as the buy-round count.
                // Renumbering or reordering NumBuyRoundsButton.Difficulty changes how many rounds
                // are bought.
                gameSettings.GetComponent<GameSettings>().numBuyRounds =
                    (int)numBuyRoundsButton.GetComponent<NumBuyRoundsButton>().difficulty;
            }
            else
            {
                // Otherwise, set the AI difficulty level
                if (numBuyRoundsButton.GetComponent<NumBuyRoundsButton>().difficulty ==
                    NumBuyRoundsButton.Difficulty.Normal)
                {
                    // aiDifficulty is only written on this path. For other game types, or for a
                    // difficulty other than Normal or Easy, it keeps whatever GameSettings already
                    // held, and analytics reports that value.
                    gameSettings.GetComponent<GameSettings>().aiDifficulty = GameControlScript.AIDifficulty.Normal;
                }
                else if (numBuyRoundsButton.GetComponent<NumBuyRoundsButton>().difficulty ==
                    NumBuyRoundsButton.Difficulty.Easy)
                {
                    gameSettings.GetComponent<GameSettings>().aiDifficulty = GameControlScript.AIDifficulty.Easy;
                }

                // If skip pre-season is on, set it to 6 buys
                if (skipPreseasonToggle.GetComponent<Toggle>().isOn == true)
                {
                    // Skipping pre-season is balanced by granting six buy rounds instead.
                    gameSettings.GetComponent<GameSettings>().numBuyRounds = 6;
                    gameSettings.GetComponent<GameSettings>().skipPreseason = true;
                }
                else
                {
                    gameSettings.GetComponent<GameSettings>().numBuyRounds = 0;
                    gameSettings.GetComponent<GameSettings>().skipPreseason = false;
                }
            }
        }
        else
        {
            // If skip pre-season is on, set it to 6 buys for both players
            if (skipPreseasonToggle.GetComponent<Toggle>().isOn == true)
            {
                gameSettings.GetComponent<GameSettings>().numBuyRounds = 6;
                gameSettings.GetComponent<GameSettings>().skipPreseason = true;
            }
            else
            {
                gameSettings.GetComponent<GameSettings>().numBuyRounds = 0;
                gameSettings.GetComponent<GameSettings>().skipPreseason = false;
            }
        }

        // Based on user preferences, see if players are allowed to select from Moneyball/IC/WS cards and the 2015 Face Pack
        gameSettings.GetComponent<GameSettings>().expansion1Used = expansion1Used;
        // Both flags are false when the user owns no expansions, because ButtonPressed launches
        // directly in that case.
        gameSettings.GetComponent<GameSettings>().expansion2Used = expansion2Used;

        // Hide the dialog box, and hide the toolbar UI for this panel
        expansionSelectionDialog.SetActive(false);
        // The setup panels are hidden before the wait dialog is shown, so only the wait dialog is
        // visible while the scene loads.
        configDialog.gameObject.SetActive(false);
        configureToolbarUI.gameObject.SetActive(false);

        // Show the please wait dialog
        pleaseWaitDialog.gameObject.SetActive(true);

        // The event is sent before the scene load. A failed call is only logged and never stops
        // the launch.
        string customEvent = "GameStart";
        AnalyticsResult analyticsResult;

        // Send data to unity analytics
        Dictionary<string, object> parameterDictionary = new Dictionary<string, object>();
        // gameType and aiDifficulty are sent as enum names. Renaming an enum member changes the
        // reported value.
        parameterDictionary.Add("gameType", gameSettings.GetComponent<GameSettings>().gameType.ToString());
        parameterDictionary.Add("numBuyRounds", gameSettings.GetComponent<GameSettings>().numBuyRounds);
        parameterDictionary.Add("aiDifficulty", gameSettings.GetComponent<GameSettings>().aiDifficulty.ToString());

        analyticsResult = Analytics.CustomEvent(customEvent, parameterDictionary);

        if (analyticsResult != AnalyticsResult.Ok)
        {
            Debug.Log("Problem with Analytics call : " + analyticsResult.ToString());
        }
        else
        {
            Debug.Log("Analytics call successful");
        }

        // Load the new scene
        SceneManager.LoadScene("GamePlay");
    }

    /// <summary>
    /// Without expansions the game launches at once with both expansions off. With expansions the
    /// choice is left to the expansion selection dialog.
    /// </summary>
    public void ButtonPressed()
    {
        if (GameSettings.UserHasExpansions())
        {
            // Hide the start dialog box
            configDialog.gameObject.SetActive(false);

            // Show the expansion selection dialog box
            expansionSelectionDialog.SetActive(true);
        }
        else
        {
            // Go directly to launch game
            LaunchGame(false, false);
        }
    }
}
