/*
 * Shows and fills the end-of-game summary panel and routes play onward when it is dismissed.
 * Update watches the field view for an idle state with a nonzero score, or an end-of-series state,
 * and calls Enable. Enable opens the panel once and fills it through FillData. Outside the
 * preseason it moves the state to end-of-series when either side has four wins, and at series end
 * it erases the save and sends an analytics event. ButtonPressed hides the panel and either closes
 * out the series or sets up the next free agent buy round, with all scores and stats read from the
 * GameControlScript on gameController.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections.Generic;
using System;

public class EndOfGamePromptController : MonoBehaviour
{
	public GameObject gameController;
	public GameObject player1GamesWonIndicator;
	public GameObject player2GamesWonIndicator;
	public GameObject mainCamera;
	public GameObject player1Scoreboard;
	public GameObject player2Scoreboard;
	public GameObject player1GamesWon;
	public GameObject player2GamesWon;
	public GameObject player1Deck;
	public GameObject player2Deck;
	public bool tapEnabled;
	public GameObject rateAppDlg;
	public GameObject endOfGamePrompt;
	public GameObject endOfGameLastGameResumeTxt;
	public GameObject endOfGameSeriesResumeTxt;
	public GameObject player1ScoresTeamIndicator;
	public GameObject player2ScoresTeamIndicator;
	/// <summary>
	/// One text slot per game of a series; FillData clears indices 0 to 6, so each array needs at
	/// least seven entries.
	/// </summary>
	public GameObject[] player1Scores;
	public GameObject[] player2Scores;

	public GameObject player1StatsTeamIndicator;
	public GameObject player2StatsTeamIndicator;
	public GameObject player1RunsPerGameTxt;
	public GameObject player2RunsPerGameTxt;
	public GameObject player1HitsPerGameTxt;
	public GameObject player2HitsPerGameTxt;
	public GameObject player1HRsPerGameTxt;
	public GameObject player2HRsPerGameTxt;
	public GameObject player1CancelledHitsPerGameTxt;
	public GameObject player2CancelledHitsPerGameTxt;
	public GameObject player1ExtraInningWinsTxt;
	public GameObject player2ExtraInningWinsTxt;
	public GameObject player1SavesTxt;
	public GameObject player2SavesTxt;

	// Use this for initialization
	void Awake ()
	{
	}

	/// <summary>
	/// On non-tablet screens the panel grows to 1.54 times its width and 1.36 times its height, and
	/// every child Text switches to best-fit sizing so the text scales with the larger panel.
	/// </summary>
	void Start() {
		if(!MainMenu.isTablet()) {
			// The new size is computed from the current rect, so a 500 by 400 panel becomes 770 by
			// 544.
			endOfGamePrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(endOfGamePrompt.GetComponent<RectTransform>().rect.width * 1.54f,
			                                                                      endOfGamePrompt.GetComponent<RectTransform>().rect.height * 1.36f);

			Text[] textComponents = endOfGamePrompt.GetComponentsInChildren<Text>();
			foreach(Text textComp in textComponents) {
				textComp.resizeTextForBestFit = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The idle test needs a nonzero score on either board, so an idle state with a 0-0
		// scoreboard never opens the prompt.
		if(mainCamera.GetComponent<CameraController>().displayShown == CameraController.Display.Field)
		{
			//Show the prompt when the game has ended.
			if((gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.Idle
			    && (player1Scoreboard.GetComponent<ScoreIndicatorController>().score != 0
			    ||  player2Scoreboard.GetComponent<ScoreIndicatorController>().score != 0))
			    || gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries)
			{
				// This is called on every frame while the condition holds; the activeInHierarchy
				// check in Enable turns the repeat calls into no-ops.
				Enable();
			}
		}
	}

	public void Enable()
	{
		// Because of this check, filling, the state change, erasing the save and the analytics
		// event happen once per showing. Disable or ButtonPressed must hide the panel before they
		// can run again.
		if(!endOfGamePrompt.gameObject.activeInHierarchy)
		{
			endOfGamePrompt.gameObject.SetActive(true);

			FillData();

			//Update the gamestate.
			if(!gameController.GetComponent<GameControlScript>().preseason &&
			   player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 4)
			{
				// In the preseason, reaching four wins does not change the state here.
				gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.EndOfSeries;
			}
			else if(!gameController.GetComponent<GameControlScript>().preseason &&
			        player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 4)
			{
				gameController.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.EndOfSeries;
			}

			//Erase the save any time a series ends.
			if(gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries)
			{
				// This branch runs both when the state was just set above and when it was already
				// EndOfSeries on entry.
				gameController.GetComponent<SaveRestoreGame>().EraseSave();

				bool isAIWinner = false;
				// The AI counts as the winner only in a solo standard game where player 2 reached
				// four wins.
				if(gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard &&
				   player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 4)
				{
					isAIWinner = true;
				}

				string eventName = "GameEnd";
				AnalyticsResult result;
				Dictionary<string, object> eventData = new Dictionary<string, object>();
				eventData.Add("gameType", gameController.GetComponent<GameControlScript>().gameType.ToString());
				eventData.Add("numBuyRounds", gameController.GetComponent<GameControlScript>().numBuyRounds);
				eventData.Add("aiDifficulty", gameController.GetComponent<GameControlScript>().aiDifficulty.ToString());
				eventData.Add("player1GamesWon", player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon);
				eventData.Add("player2GamesWon", player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon);
				eventData.Add ("AIWon", isAIWinner);
				// CustomEvent reports failure through its result, which is only logged, so the
				// series end goes ahead either way.
				result = Analytics.CustomEvent(eventName, eventData);
				if(result != AnalyticsResult.Ok) {
					Debug.Log("Problem with Analytics call : " + result.ToString());
				}
				else {
					Debug.Log ("Analytics call successful");
				}
			}
		}
	}

	public void Disable()
	{
		// Only hides the panel; while the Update conditions still hold, the next frame reopens it
		// and refills it.
		endOfGamePrompt.gameObject.SetActive(false);
	}

	public void FillData() {
		//Fill in the score in the resume txt.
		DeckController winningDeck = null;
		// Any result where player 1 is not strictly ahead, ties included, takes the player 2
		// branch. The winner's runs come first, so player 1 losing 3 to 5 reads "<player 2 team>
		// wins 5-3."
		if(player1Scoreboard.GetComponent<ScoreIndicatorController>().score >
		   player2Scoreboard.GetComponent<ScoreIndicatorController>().score)
		{
			winningDeck = player1Deck.GetComponent<DeckController>();
			endOfGameLastGameResumeTxt.GetComponentInChildren<Text>().text =
				CardController.GetTeamDescription(winningDeck.team) + " wins " +
					player1Scoreboard.GetComponent<ScoreIndicatorController>().score + "-" +
					player2Scoreboard.GetComponent<ScoreIndicatorController>().score + ".";
		}
		else
		{
			winningDeck = player2Deck.GetComponent<DeckController>();
			endOfGameLastGameResumeTxt.GetComponentInChildren<Text>().text =
				CardController.GetTeamDescription(winningDeck.team) + " wins " +
					player2Scoreboard.GetComponent<ScoreIndicatorController>().score + "-" +
					player1Scoreboard.GetComponent<ScoreIndicatorController>().score + ".";
		}

		//Fill in the series results in the resume txt.
		string seriesName = "World Series";
		if(gameController.GetComponent<GameControlScript>().preseason)
		{
			seriesName = "season";
		}

		string winningTeamDescription = string.Empty;
		// Equal win counts pick player 2's deck here, but only the won and leads wordings below
		// use this description.
		if(player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon > player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon)
		{
			winningDeck = player1Deck.GetComponent<DeckController>();
		}
		else
		{
			winningDeck = player2Deck.GetComponent<DeckController>();
		}
		winningTeamDescription = CardController.GetTeamDescription(winningDeck.team);
	
		// A series counts as won after three games in the preseason, whatever the split, or when
		// either side has four wins. For example, preseason wins of 2 and 1 read "<player 1 team>
		// has won the season 2-1."
		if((gameController.GetComponent<GameControlScript>().preseason &&
			player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon +
			player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 3)
		   ||
			player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 4 ||
			player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 4)
		{
			endOfGameSeriesResumeTxt.GetComponentInChildren<Text>().text = winningTeamDescription +
				" has won the " + seriesName + " " +
					Math.Max(
						player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon,
						player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon) + "-" +
							Math.Min(
								player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon,
								player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon) + ".";
		}
		else
		{
			// The tied wording also covers a preseason total above three games, and it prints
			// player 1's wins first.
			if(player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon ==
				player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon ||
					(gameController.GetComponent<GameControlScript>().preseason &&
						(player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon +
							player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon >= 3)))
			{
				endOfGameSeriesResumeTxt.GetComponentInChildren<Text>().text =
					"The " + seriesName + " is tied " +
						player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon + "-" +
							player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon + ".";
			}
			else
			{
				// Max and Min put the leader's wins first, so wins of 1 and 3 read "<player 2
				// team> leads the World Series 3-1."
				endOfGameSeriesResumeTxt.GetComponentInChildren<Text>().text = winningTeamDescription +
					" leads the " + seriesName + " " +
						Math.Max(
							player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon,
							player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon) + "-" +
								Math.Min(
									player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon,
									player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon) + ".";
			}
		}

		//Fill in the row and column data for the resume series data.
		player1ScoresTeamIndicator.GetComponentInChildren<Text>().text =
			CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
		player2ScoresTeamIndicator.GetComponentInChildren<Text>().text =
			CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);

		//Hide all scores, and show the appropriate ones when the game is over.
		for(int i=0;i<7;i++)
		{
			// All seven slots are cleared first so a shorter series leaves no stale scores from an
			// earlier fill.
			player1Scores[i].GetComponentInChildren<Text>().text = string.Empty;
			player2Scores[i].GetComponentInChildren<Text>().text = string.Empty;
		}

		//Show the appropriate score results.
		int numGames = player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon +
					player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon;
		// One column per game played, with the game count taken as the sum of both sides' wins.
		// The preseason reads the season arrays and anything else reads the world series arrays,
		// both from index 0.
		for(int i=0;i<numGames;i++)
		{
			if(gameController.GetComponent<GameControlScript>().preseason)
			{
				player1Scores[i].GetComponentInChildren<Text>().text =
					gameController.GetComponent<GameControlScript>().player1SeasonScores[i].ToString();
				player2Scores[i].GetComponentInChildren<Text>().text =
					gameController.GetComponent<GameControlScript>().player2SeasonScores[i].ToString();
			}
			else
			{
				player1Scores[i].GetComponentInChildren<Text>().text =
					gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i].ToString();
				player2Scores[i].GetComponentInChildren<Text>().text =
					gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i].ToString();
			}
		}

		//Add in the team description for the stats at the end.
		player1StatsTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player1Deck.GetComponent<DeckController>().team);
		player2StatsTeamIndicator.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(player2Deck.GetComponent<DeckController>().team);

		//Add in the per game column stats.
		int scorePerGameNormalizer = 0;
		// The per-game divisor counts every game slot where either side holds a value other than
		// -1, across three season slots and seven world series slots. Values of -1 are left out of
		// the run totals. For example, season games of 4-2 and 1-3 give a divisor of 2 and 2.5
		// runs per game for each side.
		int p1Total = 0;
		int p2Total = 0;
		for(int i=0;i<3;i++)
		{
			if(gameController.GetComponent<GameControlScript>().player1SeasonScores[i] != -1 ||
				gameController.GetComponent<GameControlScript>().player2SeasonScores[i] != -1)
			{
				scorePerGameNormalizer++;
				if(gameController.GetComponent<GameControlScript>().player1SeasonScores[i] != -1)
				{
					p1Total += gameController.GetComponent<GameControlScript>().player1SeasonScores[i];
				}

				if(gameController.GetComponent<GameControlScript>().player2SeasonScores[i] != -1)
				{
					p2Total += gameController.GetComponent<GameControlScript>().player2SeasonScores[i];
				}
			}
		}
		// Same counting over the seven world series slots, with the divisor and the two totals
		// checked separately but giving the same result.
		for(int i=0;i<7;i++)
		{
			if(gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i] != -1 ||
				gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i] != -1)
			{
				scorePerGameNormalizer++;
			}

			if(gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i] != -1)
			{
				p1Total += gameController.GetComponent<GameControlScript>().player1WorldSeriesScores[i];
			}

			if(gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i] != -1)
			{
				p2Total += gameController.GetComponent<GameControlScript>().player2WorldSeriesScores[i];
			}
		}
		// The format "0.0" keeps one decimal. If no slot holds a value the divisor stays 0, and
		// float division then yields NaN or infinity rather than throwing.
		player1RunsPerGameTxt.GetComponentInChildren<Text>().text = ((float)p1Total/(float)scorePerGameNormalizer).ToString("0.0");
		player2RunsPerGameTxt.GetComponentInChildren<Text>().text = ((float)p2Total/(float)scorePerGameNormalizer).ToString("0.0");

		// Hits, home runs and cancelled hits are running totals divided by the same game count as
		// the runs.
		player1HitsPerGameTxt.GetComponentInChildren<Text>().text =
			((float)gameController.GetComponent<GameControlScript>().player1Hits/(float)scorePerGameNormalizer).ToString("0.0");
		player2HitsPerGameTxt.GetComponentInChildren<Text>().text =
			((float)gameController.GetComponent<GameControlScript>().player2Hits/(float)scorePerGameNormalizer).ToString("0.0");

		player1HRsPerGameTxt.GetComponentInChildren<Text>().text =
			((float)gameController.GetComponent<GameControlScript>().player1HomeRuns/(float)scorePerGameNormalizer).ToString("0.0");
		player2HRsPerGameTxt.GetComponentInChildren<Text>().text =
			((float)gameController.GetComponent<GameControlScript>().player2HomeRuns/(float)scorePerGameNormalizer).ToString("0.0");

		player1CancelledHitsPerGameTxt.GetComponentInChildren<Text>().text =
			((float)gameController.GetComponent<GameControlScript>().player1CancelledHits/(float)scorePerGameNormalizer).ToString("0.0");
		player2CancelledHitsPerGameTxt.GetComponentInChildren<Text>().text =
			((float)gameController.GetComponent<GameControlScript>().player2CancelledHits/(float)scorePerGameNormalizer).ToString("0.0");

		// Extra inning wins and saves are shown as raw totals, not per game.
		player1ExtraInningWinsTxt.GetComponentInChildren<Text>().text =
			gameController.GetComponent<GameControlScript>().player1ExtraInningWins.ToString();
		player2ExtraInningWinsTxt.GetComponentInChildren<Text>().text =
				gameController.GetComponent<GameControlScript>().player2ExtraInningWins.ToString();

		player1SavesTxt.GetComponentInChildren<Text>().text =
			gameController.GetComponent<GameControlScript>().player1VisitorSaves.ToString();
		player2SavesTxt.GetComponentInChildren<Text>().text =
			gameController.GetComponent<GameControlScript>().player2VisitorSaves.ToString();
	}

	public void ButtonPressed()
	{
		GameControlScript gameControlScript = gameController.GetComponent<GameControlScript>();

		//Hide the prompt
		endOfGamePrompt.gameObject.SetActive(false);

		// gameState is read after the panel is hidden but before anything here changes it, so it
		// still tells whether the series has ended.
		if(gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.EndOfSeries)
		{	
			// The PlayerPrefs counter persists across sessions and limits the rate dialog to three
			// showings in all.
			int rateAppPromptCount = PlayerPrefs.GetInt("rateAppPromptCount",0);

			// Only a 4-3 world series win by player 1 in a one-player game can show the rate
			// dialog. Any other series end, or a used-up counter, reloads the SplashIntro scene.
			if(!gameController.GetComponent<GameControlScript>().preseason &&
			   player1GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 4
			   && player2GamesWon.GetComponent<GamesWonIndicatorScript>().gamesWon == 3
			   && gameController.GetComponent<GameControlScript>().numPlayers == 1
				&& rateAppPromptCount < 3)
			{
				rateAppPromptCount += 1;
				PlayerPrefs.SetInt("rateAppPromptCount", rateAppPromptCount);
				// Save writes the new count to disk at once instead of waiting for a later
				// automatic save.
				PlayerPrefs.Save ();

				rateAppDlg.gameObject.SetActive(true);
			}
			else
			{
				SceneManager.LoadScene("SplashIntro");
			}
		}
		else if(gameControlScript.numPlayers == 1 &&
			gameControlScript.gameType == GameTypeButton.GameTypes.SoloStandard)
		{
			// Solo standard games get one buy round, set up for the visiting team, and
			// numBuyRounds restarts at 0 so the round count starts over.
			gameControlScript.maxBuyRounds = 1;
			gameControlScript.numBuyRounds = 0;
			gameControlScript.SetupForFreeAgentBuy(gameControlScript.visitingTeam);
		}
		else
		{
			//Set the maxRounds back to its original value.
			gameControlScript.maxBuyRounds = 2;
			gameControlScript.numBuyRounds = 0;

			// Other modes start their two buy rounds with whichever team
			// GetFirstRoundFreeAgentTeam returns.
			gameControlScript.SetupForFreeAgentBuy(gameControlScript.GetFirstRoundFreeAgentTeam());
		}
	}
}
