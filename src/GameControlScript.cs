/*
 * Runs a two-sided card baseball match from one Unity object. It holds the game-state machine,
 * references to each team's board pieces and the running statistics, and moves through card play,
 * visitor saves, extra innings, end of game and free-agent buying as chained coroutines.
 * SetGameObjects points the shared "active" and "opponent" fields at one team's objects, and
 * almost every method calls it, directly or through the activeTeam setter, before reading those
 * fields, so the order of those calls decides which board a step touches. A played card goes
 * through PlayCard, then DoImmediateAction (which hands off to the Do* effect coroutines),
 * ResolveHits, PlaceThreatenedHits and CheckEndOfGame, which can lead on to a visitor save, extra
 * innings or DoEndOfGame. Start reads the menu's GameSettings object to begin a new series or
 * restore a saved one, and SaveRestoreGame is called after most transitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControlScript : MonoBehaviour {
	/// <summary>
	/// Player2 is declared first, so its underlying value is 0 and Player1's is 1; the code here
	/// only compares by name, and FlipTeam is the single place that maps one side to the other.
	/// </summary>
	public enum Players { Player2, Player1 };
	public enum AIDifficulty { Easy, Normal };
	/// <summary>
	/// gameState picks the branch taken by PlayCard, CheckEndOfGame and SetupForFreeAgentBuy;
	/// TwoPlayerDeviceTransfer is a waiting state that DoTwoPlayerDeviceTransfer spins on until
	/// some other code assigns a different state.
	/// </summary>
	public enum GameStates { Idle, VisitorOnDeck, HomeOnDeck, NormalPlay, SelectPinchHitter, VisitorSave, ExtraInningStart, ExtraInningHome, ExtraInningVisitor, ExtraInningResolve, GameOver, VisitorDiscardOnDeck, HomeDiscardOnDeck, FreeAgentBuy1, FreeAgentBuy2, FreeAgentSendToMinors1, FreeAgentSendToMinors2, ProcessingFreeAgentBuys, Tutorial, TutorialCardMove, TutorialCardMovePinchHitter, TutorialVisitorSave, TutorialExtraInningStart, EndOfSeries, TwoPlayerDeviceTransfer };

	// Inspector Variables
	public int preGameBuyRounds;
	/// <summary>
	/// ProcessFreeAgentBuys adds one per finished buy and starts a new mini-game when the count
	/// equals maxBuyRounds; Start sets maxBuyRounds from preGameBuyRounds and resets this count to
	/// 0 before the first buy.
	/// </summary>
	public int numBuyRounds;
	public int maxBuyRounds;
	public int numPlayers;
	/// <summary>
	/// Set in Start from the menu settings; if either expansion is on, the free-agent hand is
	/// allowed 10 cards, otherwise 6.
	/// </summary>
	public bool useExpansion1;
	public bool useExpansion2; 
	public GameTypeButton.GameTypes gameType;
	public AIDifficulty aiDifficulty;
	public GameObject cardDictionary;
	public GameObject mainCamera;
	public GameObject freeAgentDeck;
	public GameObject freeAgentBuyPointPrompt;
	public GameObject purchasedPlayerDeck;
	public GameObject sentToMinorsDeck;
	/// <summary>
	/// homeTeam and visitingTeam are rewritten by StartNewMiniGame for every game of the series;
	/// homeFieldAdvantage is chosen when the preseason ends and decides who hosts each postseason
	/// game.
	/// </summary>
	public Players homeTeam;
	public Players visitingTeam;
	public Players homeFieldAdvantage;
	public GameObject player1TeamHomePlatePawns;
	public GameObject player1TeamThirdBasePawn;
	public GameObject player1TeamSecondBasePawn;
	public GameObject player1TeamFirstBasePawn;
	public GameObject player1TeamScoreIndicator;
	public GameObject player1TeamDiscards;
	public GameObject player1TeamDeck;
	public GameObject player1OnDeckCard;
	public GameObject player1Dugout;
	public GameObject player1ReplaceGamble;
	public GameObject player1Clone;
	public GameObject player1GamesWonIndicator;
	/// <summary>
	/// When true for the team buying, SetupForFreeAgentBuy also sends that team's deck and dugout
	/// to the free-agent display, not only its discards; StartNewMiniGame resets both flags to
	/// false.
	/// </summary>
	public bool player1SuperlongExtraInnings;
	/// <summary>
	/// Holds ImmediateActionNextAllCardIds entries appended by DoRallyAllNext; PlaceThreatenedHits
	/// adds their rally hits to every later card this team plays. The list is recreated empty in
	/// Start and in StartNewMiniGame, so entries last for one mini-game.
	/// </summary>
	public ArrayList player1ImmediateActionNextAllCardIds;
	public GameObject player2TeamHomePlatePawns;
	public GameObject player2TeamThirdBasePawn;
	public GameObject player2TeamSecondBasePawn;
	public GameObject player2TeamFirstBasePawn;
	public GameObject player2TeamScoreIndicator;
	public GameObject player2TeamDiscards;
	public GameObject player2TeamDeck;
	public GameObject player2OnDeckCard;
	public GameObject player2Dugout;
	public GameObject player2GamesWonIndicator;
	public GameObject player2ReplaceGamble;
	public GameObject player2Clone;	
	public bool player2SuperlongExtraInnings;
	public ArrayList player2ImmediateActionNextAllCardIds;
	/// <summary>
	/// Written by the gameState setter on every assignment; RevertGameState swaps it with the
	/// current state and SetupForFreeAgentBuy reads it to choose the buy phase.
	/// </summary>
	public GameStates previousGameState;

	// Private Variables
	private GameStates m_gameState;
	/// <summary>
	/// The active* and opponent* fields are filled by SetGameObjects and refer to whichever team
	/// was last passed to it; reading them without that call may act on the wrong side.
	/// </summary>
	private GameObject activeHomePlatePawns;
	private GameObject activeThirdBasePawn;
	private GameObject activeSecondBasePawn;
	private GameObject activeFirstBasePawn;
	private GameObject activeHand;
	private GameObject activeDiscards;
	private GameObject activeDeck;
	private GameObject activeOnDeckCard;
	private GameObject activeDugout;
	private GameObject activeReplaceGamble;
	private GameObject activeClone;	
	/// <summary>
	/// A copy of the per-player flag taken in SetGameObjects, so a later change to
	/// player1SuperlongExtraInnings or player2SuperlongExtraInnings is seen only after the next
	/// SetGameObjects call.
	/// </summary>
	private bool activeSuperlongExtraInnings;
	/// <summary>
	/// -1 means no next-card bonus is stored. PlaceThreatenedHits(int, ...) writes the per-player
	/// value after each threat placement; activeImmediateActionNextCardId is an int copy taken in
	/// SetGameObjects, so it does not follow later writes to the per-player fields until
	/// SetGameObjects runs again.
	/// </summary>
	public int player1ImmediateActionNextCardId = -1;
	public int player2ImmediateActionNextCardId = -1;
	public int activeImmediateActionNextCardId = -1;
	/// <summary>
	/// Assigned the per-player ArrayList itself, not a copy, so entries added through
	/// player1ImmediateActionNextAllCardIds or player2ImmediateActionNextAllCardIds are visible
	/// here straight away.
	/// </summary>
	public  ArrayList activeImmediateActionNextAllCardIds;
	private GameObject opponentHomePlatePawns;
	private GameObject opponentThirdBasePawn;
	private GameObject opponentSecondBasePawn;
	private GameObject opponentFirstBasePawn;
	private GameObject opponentHand;
	private GameObject opponentDiscards;
	private GameObject opponentOnDeckCard;
	/// <summary>
	/// The HUDs' parent objects are turned off while a card resolves and turned back on, with
	/// Adjust, once PlayCard finishes or a clone choice is needed.
	/// </summary>
	public GameObject player1Hud;
	public GameObject player2Hud;
	/// <summary>
	/// Assigned only through the activeTeam property, which also calls SetGameObjects, so the
	/// active/opponent fields follow every change of team.
	/// </summary>
	private Players m_activeTeam;
	/// <summary>
	/// True from the start of PlayCard or PlayCardAsVisitorSave until that coroutine reaches its
	/// end.
	/// </summary>
	public bool cardBeingPlayed;
	/// <summary>
	/// While true, StartNewMiniGame alternates home and visitor and, after three games, awards
	/// home-field advantage; DoEndOfGame writes scores to the season arrays instead of the series
	/// arrays.
	/// </summary>
	public bool preseason;

	// Audio Sources
	public GameObject audioSource;
	
	// UI Buttons
	public GameObject gamePlayMenu;
	public GameObject freeAgentMenu;
	
	// Faux Statistics
	public int[] player1SeasonScores;
	public int[] player2SeasonScores;
	public int[] player1WorldSeriesScores;
	public int[] player2WorldSeriesScores;
	public int player1Hits;
	public int player2Hits;
	public int player1CancelledHits;
	public int player2CancelledHits;
	public int player1HomeRuns;
	public int player2HomeRuns;
	public int player1ExtraInningWins;
	public int player2ExtraInningWins;
	public int player1VisitorSaves;
	public int player2VisitorSaves;
	/// <summary>
	/// PlayCard adds the played card's value for its team; StartNewMiniGame resets both to 0, and
	/// SetupForFreeAgentBuy hands the buying team's total to the buy-point prompt.
	/// </summary>
	public int player1BuyPoints;
	public int player2BuyPoints;
	
	// Clone Elements
	public GameObject cloneSelector;
	
	// Gambler Elements
	public bool gamblerPlayed;
	
	// Save for Next	Elements
	public bool saveImmActionNext;
	// The card whose next-card action is stored: the cloned card when a Cloning card copied it.
	public int saveImmActionNextCardId;


	/// <summary>
	/// Every assignment, even of the same value, first moves the old state into previousGameState.
	/// For example, going from NormalPlay to VisitorSave leaves NormalPlay as the previous state,
	/// and Start's two Idle assignments leave both fields Idle.
	/// </summary>
	public GameStates gameState {
   	get { 
   		return m_gameState;
   	}
    set {
    	previousGameState = m_gameState;
    	m_gameState = value;
    }
    }
    
    /// <summary>
    /// The setter calls SetGameObjects, so assigning activeTeam is enough to retarget all
    /// active/opponent fields.
    /// </summary>
    public Players activeTeam {
    	get {
    		return m_activeTeam;
    	}
    	set {
    		m_activeTeam = value;
    		SetGameObjects(activeTeam);
    	}
    }
    
    
    /// <summary>
    /// This and the other Add*Stat helpers credit Player1 only for Players.Player1; every other
    /// value is counted for Player2.
    /// </summary>
    private void AddHitStat(Players team) {
    	if (team == Players.Player1) {
    		player1Hits++;
    	}
    	else {
    		player2Hits++;
    	}
    }
    
    private void AddHomeRunStat(Players team) {
    	if (team == Players.Player1) {
    		player1HomeRuns++;
    	}
    	else {
    		player2HomeRuns++;
    	}
    }
    
    private void AddCancelledHitStat(Players team) {
    	if (team == Players.Player1) {
    		player1CancelledHits++;
    	}
    	else {
    		player2CancelledHits++;
    	}
    }
    
    private void AddExtraInningWinStat(Players team) {
    	if (team == Players.Player1) {
    		player1ExtraInningWins++;
    	}
    	else {
    		player2ExtraInningWins++;
    	}
    }
    
    private void AddSaveStat(Players team) {
    	if (team == Players.Player1) {
    		player1VisitorSaves++;
    	}
    	else {
    		player2VisitorSaves++;
    	}
    }
    
    
    
    /// <summary>
    /// Refreshes the markers on both hands and both on-deck cards; it is called after each played
    /// card, at the start of play, after extra-inning setup and after a restore.
    /// </summary>
    public void UpdateImmediateActionIndicators() {
    	GetComponent<LayoutManager>().GetHand(Players.Player1).GetComponent<HandController>().UpdateImmActionIndicators();
    	GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>().UpdateImmActionIndicators();
		player1OnDeckCard.GetComponent<OnDeckController>().UpdateImmActionIndicators();
		player2OnDeckCard.GetComponent<OnDeckController>().UpdateImmActionIndicators();
    }
    
    /// <summary>
    /// Returns Player2 for Player1 and Player1 for anything else.
    /// </summary>
    public Players FlipTeam(Players team) {
		Players other = Players.Player1;
		
		if (team == Players.Player1) {
			other = Players.Player2;
		}
		
		return other;
    }
    
    /// <summary>
    /// True only in a one-player SoloAI game where the AI side, Player2, is the visitor; AIIsHome
    /// applies the same test to the home side.
    /// </summary>
    public bool AIIsVisitor() {
    	bool isVisitor = false;
    	
    	if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
    		isVisitor = true;
    	}
    	
    	return isVisitor;
    }
    
    public bool AIIsHome() {
    	bool isHome = false;
    	
    	if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == Players.Player2) {
    		isHome = true;
    	}
    	
    	return isHome;
    }
    
    /// <summary>
    /// Builds a short label for a card's immediate action. Types with no case here, such as
    /// Leadoff, Cloning, TeamworkNext or any action type other than Defensive and Offensive, return
    /// an empty string.
    /// </summary>
    public string ImmediateActionToString(int cardId) {
    	string desciption = string.Empty;
    	
    	CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	
    	switch(cardDictionaryController.GetImmediateActionType(cardId)) {
    		case CardController.ImmediateActionType.Defensive:
    			switch(cardDictionaryController.GetDefensiveImmediateActionType(cardId)) {
    				case CardController.DefensiveImmediateActionType.CancelHits:
						// A cancel count of 99 is labelled as cancelling all hits, and the pitch
						// name depends on the first player type found in the card's versus list,
						// checked Cyborg, then Robot, then Natural; if none is present the label
						// stays empty.
						if (cardDictionaryController.GetNumHitsToCancel(cardId) == 99) {
							if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Cyborg)) {
								desciption = "Spitball : Cancel All Hits.";
							}
							else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Robot)) {
								desciption = "Curveball : Cancel All Hits.";
							}
							else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Natural)) {
								desciption = "Fastball : Cancel All Hits.";
							}
						}
						else {
							// Any other count is written out, e.g. a count of 2 gives "Glove:
							// Cancel 2 hits.".
							desciption = "Glove: Cancel " + cardDictionaryController.GetNumHitsToCancel(cardId) + " hits.";
						}
    					break;
    				
					case CardController.DefensiveImmediateActionType.HitsMinusBase:
						desciption = "Knuckleball: Reduce All Hits By 1 Base.";
    					break;
    				
					case CardController.DefensiveImmediateActionType.HitsToWalks:
						desciption = "Walk: Change All Hits To Walks.";
    					break;
    				
					case CardController.DefensiveImmediateActionType.Pickoff:
						if (cardDictionaryController.GetNumRunnersToPickoff(cardId) == 99) {
							desciption = "Pickoff: Remove All Baserunners.";
						}
						else {
							// A count of 1 gives "Pickoff: Remove 1 Baserunner(s)".
							desciption = "Pickoff: Remove " + cardDictionaryController.GetNumRunnersToPickoff(cardId) + " Baserunner(s)";
						}
    					break;
    				
					case CardController.DefensiveImmediateActionType.DoublePlay:
						desciption = "Double-Play: Remove 2 Baserunners (No Fast)";
    					break;
    				
					case CardController.DefensiveImmediateActionType.Slider:
						desciption = "Slider: Cancel All Hits";
    					break;

    				case CardController.DefensiveImmediateActionType.Hold:
						desciption = "Hold: Cancel All Hits";
    					break;

    				case CardController.DefensiveImmediateActionType.Closer:
						desciption = "Closer: Cancel All Hits";
    					break;
    			}
    			break;
   		
    		case CardController.ImmediateActionType.Offensive:
    			switch(cardDictionaryController.GetOffensiveImmediateActionType(cardId)) {
    				case CardController.OffensiveImmediateActionType.StolenBase:
						desciption = "Stolen Base: Advance All Average and Fast base runners 1 base.";
    					break;
    				
					case CardController.OffensiveImmediateActionType.Clutch:
						// Only Double and Single clutch hits get a label; other hit types leave it
						// empty.
						if (cardDictionaryController.GetClutchHitType(cardId) == CardController.HitTypes.Double) {
							desciption = "Clutch: Double";
						}
						else if (cardDictionaryController.GetClutchHitType(cardId) == CardController.HitTypes.Single) {
							desciption = "Clutch: Single";
						}
						break;
    				
					case CardController.OffensiveImmediateActionType.QuickEye:
					
						if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.HomeRun) {
							desciption = "Quick Eye: Home Run";
						}
						else if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.Triple) {
							desciption = "Quick Eye: Triple";
						}
						else if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.Double) {
							desciption = "Quick Eye: Double";
						}
						else if (cardDictionaryController.GetQuickEyeHitType(cardId) == CardController.HitTypes.Single) {
							desciption = "Quick Eye: Single";
						}
					
						break;
    				
					case CardController.OffensiveImmediateActionType.Gambler:
						desciption = "Gambler: Threatened Hits From Next Free Agent.";
    					break;
    				
					case CardController.OffensiveImmediateActionType.Replace:
						desciption = "Replace: Replace this card with next Free Agent.";
    					break;
    				
					case CardController.OffensiveImmediateActionType.TeamworkForEach:
						// The count is taken from activeDiscards, so it reflects whichever team
						// SetGameObjects last selected. With 3 Natural discards and a Single hit
						// type the label is "Teamwork: 3 Single(s)".
						desciption = "Teamwork: " + activeDiscards.GetComponent<DiscardsController>().GetNaturalCount(false);
						if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Single) {
							desciption += " Single(s)";
						} 
						else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Double) {
							desciption += " Double(s)";					
					    } 
						else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Triple) {
							desciption += " Triple(s)";		
					    } 
						else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.HomeRun) {
							desciption += " Home Run(s)";		
					    }
						break;

    				case CardController.OffensiveImmediateActionType.TeamworkThreshold:
						desciption = "Teamwork: ";
						if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Single) {
							desciption += "Single";
						} 
						else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Double) {
							desciption += "Double";					
					    } 
						else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.Triple) {
							desciption += "Triple";		
					    } 
						else if (cardDictionaryController.GetTeamworkHitType(cardId) == CardController.HitTypes.HomeRun) {
							desciption += "Home Run";		
					    }
						break;
					
					case CardController.OffensiveImmediateActionType.Rally:
						desciption = "Rally: ";
						
						// Hits are joined with ", " and no separator after the last, so [Single,
						// Double] gives "Rally: Single, Double"; a hit type outside the four named
						// adds no word but still gets a separator.
						CardController.HitTypes[] rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
						for (int idx = 0; idx < rallyHits.Length; idx++) {							
							if (rallyHits[idx] == CardController.HitTypes.Single) {
								desciption += "Single";
							} 
							else if (rallyHits[idx] == CardController.HitTypes.Double) {
								desciption += "Double";					
						    } 
							else if (rallyHits[idx] == CardController.HitTypes.Triple) {
								desciption += "Triple";		
						    } 
							else if (rallyHits[idx] == CardController.HitTypes.HomeRun) {
								desciption += "Home Run";		
						    }
						    
						    if (idx + 1 < rallyHits.Length) {
						    	desciption += ", ";
						    } 
						}
						
						break;
					
					case CardController.OffensiveImmediateActionType.RallyNext:
						desciption = "Rally: Add ";
						
						// Same list as Rally, wrapped as "Rally: Add ... to next batter."; the
						// RallyAllNext case below ends with " to all batters." instead.
						CardController.HitTypes[] nextRallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
						for (int idx = 0; idx < nextRallyHits.Length; idx++) {							
							if (nextRallyHits[idx] == CardController.HitTypes.Single) {
								desciption += "Single";
							} 
							else if (nextRallyHits[idx] == CardController.HitTypes.Double) {
								desciption += "Double";					
						    } 
							else if (nextRallyHits[idx] == CardController.HitTypes.Triple) {
								desciption += "Triple";		
						    } 
							else if (nextRallyHits[idx] == CardController.HitTypes.HomeRun) {
								desciption += "Home Run";		
						    }
						    
						    if (idx + 1 < nextRallyHits.Length) {
						    	desciption += ", ";
						    } 
						}
						
						desciption += " to next batter.";
						break;
					
					case CardController.OffensiveImmediateActionType.RallyAllNext:
						desciption = "Rally: Add ";
						
						CardController.HitTypes[] nextAllRallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
						for (int idx = 0; idx < nextAllRallyHits.Length; idx++) {							
							if (nextAllRallyHits[idx] == CardController.HitTypes.Single) {
								desciption += "Single";
							} 
							else if (nextAllRallyHits[idx] == CardController.HitTypes.Double) {
								desciption += "Double";					
						    } 
							else if (nextAllRallyHits[idx] == CardController.HitTypes.Triple) {
								desciption += "Triple";		
						    } 
							else if (nextAllRallyHits[idx] == CardController.HitTypes.HomeRun) {
								desciption += "Home Run";		
						    }
						    
						    if (idx + 1 < nextAllRallyHits.Length) {
						    	desciption += ", ";
						    } 
						}
						
						desciption += " to all batters.";
						break;
    			}
    			break;
    	}
    	
    	return desciption;
    }
    
    /// <summary>
    /// Tells whether a card's immediate action would change anything right now, reading the board
    /// through the active/opponent fields, so SetGameObjects must already point at the acting team.
    /// preCardPlay means the card is still in hand, which shifts the hand and discard counts it
    /// expects; ignoreNonClonableCards makes Leadoff and Cloning report false.
    /// </summary>
    public bool IsImmediateActionUseful(int cardId, bool preCardPlay, bool ignoreNonClonableCards) {
    	bool isUseful = false;
    	CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	
    	switch(cardDictionaryController.GetImmediateActionType(cardId)) {
    		case CardController.ImmediateActionType.Defensive:
    			switch(cardDictionaryController.GetDefensiveImmediateActionType(cardId)) {
    				case CardController.DefensiveImmediateActionType.CancelHits:
    					// CancelHits needs at least one opponent pawn at home plate. With the
    					// all-hits count of 99 it must also match the player type of the
    					// opponent's top discard; any other count is useful as soon as a pawn is
    					// there.
    					if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {
							if (cardDictionaryController.GetNumHitsToCancel(cardId) == 99) {
    							int oppCardId = opponentDiscards.GetComponent<DiscardsController>().GetTopCardId();
    						
								if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Cyborg)) {
									if (cardDictionaryController.GetPlayerType(oppCardId) == CardController.PlayerTypes.Cyborg) {
										isUseful = true;
									}
								}
								else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Robot)) {
									if (cardDictionaryController.GetPlayerType(oppCardId) == CardController.PlayerTypes.Robot) {
										isUseful = true;
									}
								}
								else if (cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(CardController.PlayerTypes.Natural)) {
									if (cardDictionaryController.GetPlayerType(oppCardId) == CardController.PlayerTypes.Natural) {
										isUseful = true;
									}
								}
							}
							else {
								isUseful = true;
							}
						}
    					break;
    				
					case CardController.DefensiveImmediateActionType.HitsToWalks:
					case CardController.DefensiveImmediateActionType.HitsMinusBase:
    					if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {
    						isUseful = true;
    					}
    					break;
    				
					case CardController.DefensiveImmediateActionType.Pickoff:
					
						// Pickoff is useful if any opponent base runner is showing, whatever its
						// speed.
						if (opponentThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled
							|| opponentSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled
							|| opponentFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled
							)
    						isUseful = true;
    					break;
   					
					case CardController.DefensiveImmediateActionType.DoublePlay:
						
						// DoublePlay needs at least one opponent runner on base whose speed is not
						// Fast.
						if ((opponentThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && opponentThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast)
							|| (opponentSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && opponentSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast)
							|| (opponentFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && opponentFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast)
							)
    						isUseful = true;
    					break;
    				
					case CardController.DefensiveImmediateActionType.Slider:
    					// Slider needs pending opponent hits and more than one Cyborg, i.e. at
    					// least two, in the active team's discards.
    					if (opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0 
    						&& activeDiscards.GetComponent<DiscardsController>().GetCyborgCount(preCardPlay) > 1) {
    						isUseful = true;
    					}
    					break;

    				case CardController.DefensiveImmediateActionType.Closer:
    					// Closer works only while the active team leads and Hold only while it
    					// trails, so on a tied score neither is useful.
    					if (IsPlayerWinning(activeTeam) && opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {
    						isUseful = true;
    					}
    					break;

    				case CardController.DefensiveImmediateActionType.Hold:
    					if (IsPlayerLosing(activeTeam) && opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {
    						isUseful = true;
    					}
    					break;
    			}
    			break;
   		
    		case CardController.ImmediateActionType.Offensive:
    			switch(cardDictionaryController.GetOffensiveImmediateActionType(cardId)) {
    				case CardController.OffensiveImmediateActionType.StolenBase:
    					// A runner counts only if its speed is on the card's list and the base
    					// ahead is clear: third can always go home, second only with third empty,
    					// first only with second empty. With a Slow runner on second, a Fast one
    					// on first and listed speeds {Fast, Average}, neither can move, so the
    					// result is false.
    					if ((activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed()))
    							|| (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
    							|| (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
    							)
    						isUseful = true;
    					break;
    				
					case CardController.OffensiveImmediateActionType.Clutch:
    					// Clutch needs a runner on second or third.
    					if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled
    						|| activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled
    						)
    						isUseful = true;
    					break;
    				
					case CardController.OffensiveImmediateActionType.QuickEye:

						// QuickEye is judged useful only when the opponent's top discard id is
						// positive and that card is a Cyborg.
						int oppCardId = opponentDiscards.GetComponent<DiscardsController>().GetTopCardId();
						if (oppCardId > 0 && cardDictionaryController.GetPlayerType(oppCardId) == CardController.PlayerTypes.Cyborg) {
							isUseful = true;
						}
    					break;

    				// Gambler and Replace always report useful.
    				case CardController.OffensiveImmediateActionType.Gambler:
    					isUseful = true;
    					break;

    				case CardController.OffensiveImmediateActionType.Replace:
    					isUseful = true;
    					break;

    				case CardController.OffensiveImmediateActionType.TeamworkForEach:
						if (activeDiscards.GetComponent<DiscardsController>().GetNaturalCount(preCardPlay) >= 1) {
							isUseful = true;
						}
						break;

    				case CardController.OffensiveImmediateActionType.TeamworkThreshold:
						// The threshold form needs at least the card's threshold of Natural cards
						// among the active team's discards.
						if (activeDiscards.GetComponent<DiscardsController>().GetNaturalCount(preCardPlay) >= cardDictionaryController.GetTeamworkThreshold(cardId)) {
							isUseful = true;
						}
						break;
					
					case CardController.OffensiveImmediateActionType.Leadoff:
						if (!ignoreNonClonableCards) {
							HandController handController = activeHand.GetComponent<HandController>();
							// Leadoff counts only on a full first hand: 6 cards before the play or
							// 5 after it, matching the 5-card check in DoLeadOffHit.
							if ((preCardPlay && handController.cardCount == 6) || (!preCardPlay && handController.cardCount == 5)) {
								isUseful = true;
							}
						}
						break;
						
					case CardController.OffensiveImmediateActionType.Cloning:
						if (!ignoreNonClonableCards) {
							// Stops at the first discard whose action would be useful, skipping
							// Optional ones. The nested call passes preCardPlay false and
							// ignoreNonClonableCards true, so a Cloning or Leadoff card in the
							// discards never makes cloning count as useful and the recursion goes
							// only one level deep.
							for (int idx = 0; idx < activeDiscards.GetComponent<DiscardsController>().cardCount && isUseful == false; idx++) {
								if (cardDictionaryController.GetImmediateActionType(activeDiscards.GetComponent<DiscardsController>().cards[idx].GetComponent<DiscardsCardController>().cardId) != CardController.ImmediateActionType.Optional) {
									if (IsImmediateActionUseful(activeDiscards.GetComponent<DiscardsController>().cards[idx].GetComponent<DiscardsCardController>().cardId, false, true)) {
										isUseful = true;
									}
								}
							}
						}

						break;

   					case CardController.OffensiveImmediateActionType.TeamworkNext:
						// TeamworkNext needs at least two Natural cards in the active hand.
						if (activeHand.GetComponent<HandController>().GetNaturalCount() >= 2) {
							isUseful = true;
						}
						break;
						
					// Rally fires only while the active team is behind.
					case CardController.OffensiveImmediateActionType.Rally:
						if (IsPlayerLosing(activeTeam)) {
							isUseful = true;
						}
						break;
						
   					case CardController.OffensiveImmediateActionType.RallyNext:
   					case CardController.OffensiveImmediateActionType.RallyAllNext:
   						if (IsPlayerLosing(activeTeam)) {
   						    // The next-batter rallies also need a following card: at least one
   						    // left in hand after the play, or two while the card is still in hand.
   						    if ((activeHand.GetComponent<HandController>().cardCount >= 1 && !preCardPlay) || (activeHand.GetComponent<HandController>().cardCount >= 2 && preCardPlay)) {
   								isUseful = true;
   							}
   						}
   						break;
				}
   			break;
   	}
   	
   	return isUseful;   	
   }
    
    /// <summary>
    /// Compares Player1's score with Player2's, whichever side is home.
    /// </summary>
    public bool IsPlayerWinning(Players team) {
    	bool isWinning = false;
    	int player1Score = player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score;
    	int player2Score = player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score;
    	
    	if ((team == Players.Player1 && player1Score > player2Score) || (team == Players.Player2 && player2Score > player1Score)) {
    		isWinning = true;
    	}
    	
    	return isWinning;
    }
    
    /// <summary>
    /// Uses strict comparisons, so on a tied score both IsPlayerWinning and IsPlayerLosing return
    /// false for either team.
    /// </summary>
    public bool IsPlayerLosing(Players team) {
    	bool isLosing = false;
    	int player1Score = player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score;
    	int player2Score = player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score;
    	
    	if ((team == Players.Player1 && player1Score < player2Score) || (team == Players.Player2 && player2Score < player1Score)) {
    		isLosing = true;
    	}
    	
    	return isLosing;
    }

    /// <summary>
    /// When the team is behind, hides every pawn the opponent has waiting at home plate: each gets
    /// hit type None, is made invisible, counts as a cancelled hit and is followed by a one-second
    /// pause. The pawns stay in the controller and are cleared by ClearAllPawns at the end of
    /// ResolveHits.
    /// </summary>
    private IEnumerator DoHold(int cardId, Players team) {
    	Debug.Log("Entering DoHold()");
    	SetGameObjects(team);
    	
    	if (IsPlayerLosing(team)) {
			for(int idx = 0; idx < 99 && idx < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; idx++) {
				// The camera moves to the opponent's board before each hide, because the pawns
				// being cancelled sit on that side.
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				print("Hiding Pawn #" + (idx + 1));
				GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[idx];
				pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
				pawn.GetComponent<Renderer>().enabled = false;
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				AddCancelledHitStat(team);
				yield return new WaitForSeconds(1.0f);
			}
		}
    }
    
    /// <summary>
    /// Same cancellation as DoHold, but only while the team is ahead.
    /// </summary>
    private IEnumerator DoCloser(int cardId, Players team) {
    	Debug.Log("Entering DoCloser()");
    	SetGameObjects(team);
    	
    	if (IsPlayerWinning(team)) {
			for(int idx = 0; idx < 99 && idx < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; idx++) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				print("Hiding Pawn #" + (idx + 1));
				GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[idx];
				pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
				pawn.GetComponent<Renderer>().enabled = false;
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				AddCancelledHitStat(team);
				yield return new WaitForSeconds(1.0f);
			}
		}
    }

	/// <summary>
	/// Cancels all pending opponent hits when the team's discards hold more than one Cyborg.
	/// visitorSave is passed where IsImmediateActionUseful passes preCardPlay; in a visitor save
	/// the card went to the dugout, not the discards.
	/// </summary>
	private IEnumerator DoSlider(int cardId, Players team, bool visitorSave) {
    	Debug.Log("Entering DoSlider()");
    	SetGameObjects(team);
    	DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();

    	if (activeDiscardsController.GetCyborgCount(visitorSave) > 1) {
			for(int idx = 0; idx < 99 && idx < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; idx++) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				print("Hiding Pawn #" + (idx + 1));
				GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[idx];
				pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
				pawn.GetComponent<Renderer>().enabled = false;
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				AddCancelledHitStat(team);
				yield return new WaitForSeconds(1.0f);
			}
		}
    }

	/// <summary>
	/// Lets the player copy the action of a card in their own discards. The selector is filled from
	/// the active discards; with several choices the AI picks or a human is waited on, with exactly
	/// one it is taken at once, and with none the id stays 0 and nothing happens. The chosen card
	/// moves to the clone slot, its action runs as this team's, the home-plate pawns take this
	/// card's speed and the clone slot is emptied.
	/// </summary>
	private IEnumerator DoCloning(int cardId, Players team) {
		Debug.Log("Entering DoCloning()");
    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();
        Debug.Log("Initializing Clone Selection dialog");
        cloneSelector.SetActive(true);
        cloneSelector.GetComponent<CloneSelector>().Initialize(activeDiscardsController);
		int clonedCardId = 0;

		Debug.Log ("Clone Selection dialog - activeButtonCnt = " + cloneSelector.GetComponent<CloneSelector>().activeButtonCnt);
		if (cloneSelector.GetComponent<CloneSelector>().activeButtonCnt > 1) {
			// The AI picks only in a one-player SoloAI game when the cloning team is Player2;
			// every other case waits for a selection on screen.
			if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && team == Players.Player2) {
				clonedCardId = GetComponent<AI>().GetBestCloneAction();
			} else {
		   	    player1Hud.transform.parent.gameObject.SetActive(true);
		   	    player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		   	    player2Hud.transform.parent.gameObject.SetActive(true);
		   	    player2Hud.GetComponent<HUDOpponentBoard>().Adjust();		   	    
		   		Debug.Log("Stalling for user selection");
		   		// Yields one frame per check with no time limit, so play halts here until
		   		// CloneSelector sets selectedCardId to something other than -1.
		   		while (cloneSelector.GetComponent<CloneSelector>().selectedCardId == -1) {
		   			yield return null;
		   		}
		   		clonedCardId = cloneSelector.GetComponent<CloneSelector>().selectedCardId;
		   	    player1Hud.transform.parent.gameObject.SetActive(false);
		   	    player2Hud.transform.parent.gameObject.SetActive(false);
   			}
		} else if (cloneSelector.GetComponent<CloneSelector>().activeButtonCnt == 1) {
			Debug.Log ("Automatically choosing button 1. Card ID = " + cloneSelector.GetComponent<CloneSelector>().buttons[0].GetComponent<CloneSelectorButton>().cardId);
			clonedCardId = cloneSelector.GetComponent<CloneSelector>().buttons[0].GetComponent<CloneSelectorButton>().cardId;
		}
		cloneSelector.SetActive(false);
		
		if (clonedCardId != 0) {		
			Debug.Log("Cloning Card ID = " + clonedCardId);

	   		// Move clone to Clone deck	
			Debug.Log("Moving cloned card to clone slot");
	   		yield return StartCoroutine(activeDiscards.GetComponent<DiscardsController>().MoveCardToClone(clonedCardId));
	   		if (GetComponent<LayoutManager>().GetHand(team).GetComponent<HandController>() is SmallScreenHandController ) {
	   			Vector3 zoomTarget = new Vector3(activeClone.GetComponent<CloneController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, activeClone.GetComponent<CloneController>().cards[0].transform.position.z);
	    		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
		   		yield return new WaitForSeconds(3.0f);
    			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());	   			
	   		}
	   		
	   		yield return new WaitForSeconds(1.0f);
			
	   		// Do Immediate Action	
			Debug.Log("Performing Immediate Action");
			// This Cloning card's id is passed as cloneCardId, so effects that place a batter use
			// this card's speed instead of the copied card's, and RallyAllNext records this card
			// as the one played.
			yield return StartCoroutine(DoImmediateAction(clonedCardId, team, false, cardId, null));
			
			// Turn off Clone selecition in case ImmediateAction prompted user
			cloneSelector.SetActive(false);
	   		
	   		// Change Speed to clone speed
	   		Debug.Log("Adjusting Home Plate Pawns For Clone");
			// Runs after the copied action has finished, so pawns it left at home plate also take
			// this card's speed.
			activeHomePlatePawns.GetComponent<HomePlatePawnController>().SetSpeed(cardDictionaryController.GetSpeed(cardId));
			
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(team));
			
			// Clear clone slot
			Debug.Log("Clearing Clone Slot");
			yield return StartCoroutine(activeClone.GetComponent<CloneController>().DeleteTopCard());	
		}
		
		Debug.Log("Clone complete.");
	}
	
	/// <summary>
	/// Deals one free agent onto the team's replace/gamble pile and uses that card's threats as
	/// this card's threatened hits, placed at the Gambler's own speed together with any stored
	/// rally or teamwork bonuses. Setting gamblerPlayed first makes PlayCard skip the Gambler's own
	/// threats; the dealt card is deleted afterwards.
	/// </summary>
	private IEnumerator DoGambler(int cardId, Players team) {
		Debug.Log("Entering DoGambler()");
		gamblerPlayed = true;
    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		
		// Deal from free agent deck to replace/gambler pile
		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToReplaceGamble(1, activeReplaceGamble.GetComponent<ReplaceGambleController>());

		if (GetComponent<LayoutManager>().GetHand(team).GetComponent<HandController>() is SmallScreenHandController ) {
			Vector3 zoomTarget = new Vector3(activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.z);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
			yield return new WaitForSeconds(3.0f);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());	   			
		}
		yield return new WaitForSeconds(1.0f);
		
		// Get threats from top card of deck
		int freeAgentCardId = activeReplaceGamble.GetComponent<ReplaceGambleController>().GetTopCardId();
		// The top of the replace/gamble pile is the card just dealt above, so its threat list is
		// the one placed.
		CardController.HitTypes[] threats = (CardController.HitTypes[])cardDictionaryController.GetThreats(freeAgentCardId).ToArray(typeof(CardController.HitTypes));		

		// Place them as threatened hits
		yield return StartCoroutine(PlaceThreatenedHits(threats, cardId, team, true));
		// The Gambler took any stored next-card bonus, so it is cleared as for any other card.
		if (team == Players.Player1) {
			player1ImmediateActionNextCardId = -1;
		} else {
			player2ImmediateActionNextCardId = -1;
		}
		
		// Delete top card of replace gamble deck
		yield return StartCoroutine(activeReplaceGamble.GetComponent<ReplaceGambleController>().DeleteTopCard());		
	}

	/// <summary>
	/// Deals one free agent, removes the Replace card from the discards, moves the free agent into
	/// the discards and then runs the new top card's own immediate action. PlayCard reads the
	/// discards' top afterwards, so that free agent's threats are the ones placed for this turn.
	/// </summary>
	private IEnumerator DoReplace(int cardId, Players team) {
    	Debug.Log("Entering DoReplace()");
    	SetGameObjects(team);
		DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();

		// Deal from free agent deck to replace/gambler pile
		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToReplaceGamble(1, activeReplaceGamble.GetComponent<ReplaceGambleController>());
		
		if (GetComponent<LayoutManager>().GetHand(team).GetComponent<HandController>() is SmallScreenHandController ) {
			Vector3 zoomTarget = new Vector3(activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, activeReplaceGamble.GetComponent<ReplaceGambleController>().cards[0].transform.position.z);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
			yield return new WaitForSeconds(3.0f);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());	   			
		}
		yield return new WaitForSeconds(1.0f);

		// Send Replace card to dugout
		yield return StartCoroutine(activeDiscardsController.DeleteTopCard());
		
		// Move Free Agent to discards
		yield return StartCoroutine(activeReplaceGamble.GetComponent<ReplaceGambleController>().MoveToDiscards());
		
		// After MoveToDiscards the top card is the free agent; if it is itself a Replace card,
		// this coroutine runs again through DoImmediateAction.
		yield return StartCoroutine(DoImmediateAction(activeDiscardsController.GetComponent<DiscardsController>().GetTopCardId(), team, false, -1, null));
	}
	
	/// <summary>
	/// Adds one hit for each Natural card in the team's discards, each resolved at once: the batter
	/// is added at home plate, ProcessHit moves the runners and the pawn is removed. With 2
	/// Naturals and a Double type, two doubles run one after another, so runners advance twice.
	/// </summary>
	private IEnumerator DoTeamworkForEach(int cardId, Players team, int cloneCardId) {
		Debug.Log("Entering DoTeamworkForEach()");
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	SetGameObjects(team);
		DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();
		
		int naturalCnt = activeDiscardsController.GetNaturalCount(false);
		CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
		
		// cloneCardId defaults to -1, so only a real Cloning card id (greater than 0) replaces the
		// batter speed.
		if (cloneCardId > 0) {
			speed = cardDictionaryController.GetSpeed(cloneCardId);
		}
		
		for(int idx = 0; idx < naturalCnt; idx++) {
			HomePlatePawnController homePlatePawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
			homePlatePawnController.AddPawn(speed, cardDictionaryController.GetTeamworkHitType(cardId));
			// The batter just added is the last pawn, index pawnCount-1; removing it afterwards
			// keeps it from being processed again when ResolveHits runs.
			yield return StartCoroutine(ProcessHit(homePlatePawnController.pawns[homePlatePawnController.pawnCount-1], team, null));
			activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	/// <summary>
	/// Adds a single hit of the card's teamwork type, resolved at once, only when the team's
	/// Natural discards reach the card's threshold.
	/// </summary>
	private IEnumerator DoTeamworkThreshold(int cardId, Players team, int cloneCardId) {
		Debug.Log("Entering DoTeamworkThreshold()");
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	SetGameObjects(team);
		DiscardsController activeDiscardsController = activeDiscards.GetComponent<DiscardsController>();
		
		int naturalCnt = activeDiscardsController.GetNaturalCount(false);
		if (naturalCnt >= cardDictionaryController.GetTeamworkThreshold(cardId)) {	
			HomePlatePawnController homePlatePawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
			
			CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
			if (cloneCardId > 0) {
				speed = cardDictionaryController.GetSpeed(cloneCardId);
			}
			
			homePlatePawnController.AddPawn(speed, cardDictionaryController.GetTeamworkHitType(cardId));
			yield return StartCoroutine(ProcessHit(homePlatePawnController.pawns[homePlatePawnController.pawnCount-1], team, null));
			activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
			
		}
	}
	
	/// <summary>
	/// Only records the card; PlaceThreatenedHits(int, ...) then stores it as the team's next-card
	/// id, and the team's following card receives the teamwork hit if that card is Natural.
	/// </summary>
	private IEnumerator DoTeamworkNext(int cardId, Players team) {
		Debug.Log("Entering DoTeamworkNext()");
		saveImmActionNext = true;
		saveImmActionNextCardId = cardId;
		yield return null;	
	}
	
	/// <summary>
	/// When the team is behind, places and resolves each listed rally hit in turn at the card's
	/// speed (or the Cloning card's), pausing one second after each.
	/// </summary>
	private IEnumerator DoRally(int cardId, Players team, int cloneCardId) {
		Debug.Log("Entering DoRally()");
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	SetGameObjects(team);
    	
    	if (IsPlayerLosing(team)) {
    		CardController.HitTypes[] rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(cardId).ToArray(typeof(CardController.HitTypes));
			CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
			
			if (cloneCardId > 0) {
				speed = cardDictionaryController.GetSpeed(cloneCardId);
			}
    		
    		for(int idx = 0; idx < rallyHits.Length; idx++) {
				HomePlatePawnController homePlatePawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
				
				homePlatePawnController.AddPawn(speed, rallyHits[idx]);
				yield return StartCoroutine(ProcessHit(homePlatePawnController.pawns[homePlatePawnController.pawnCount-1], team, null));
				activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
				yield return new WaitForSeconds(1.0f);
    		}		
		}	
	}
	
	/// <summary>
	/// Records the card only while the team is behind; its hits are added to the team's next card
	/// by PlaceThreatenedHits.
	/// </summary>
	private IEnumerator DoRallyNext(int cardId, Players team) {	
		Debug.Log("Entering DoRallyNext()");
    	if (IsPlayerLosing(team)) {
    		saveImmActionNext = true;
    		saveImmActionNextCardId = cardId;
		}
		yield return null;	
	}
	
	/// <summary>
	/// While behind, appends an entry to the team's list so its rally hits are added to every later
	/// card. When cloned, the Cloning card's id goes first and the copied card's id second;
	/// otherwise both are this card's id. Entries are not removed here, so several RallyAllNext
	/// plays stack.
	/// </summary>
	private IEnumerator DoRallyAllNext(int cardId, Players team, int cloneCardId) {	
		Debug.Log("Entering DoRallyAllNext()");
    	if (IsPlayerLosing(team)) {
			ImmediateActionNextAllCardIds cardIds = null;

    		if (cloneCardId == -1) {
    			cardIds = new ImmediateActionNextAllCardIds(cardId, cardId);
    		} else {
    			cardIds = new ImmediateActionNextAllCardIds(cloneCardId, cardId);
    		}

    		if (team == Players.Player1) {
    			player1ImmediateActionNextAllCardIds.Add(cardIds);    			
    		} else {
    			player2ImmediateActionNextAllCardIds.Add(cardIds);
    		}

		}
		yield return null;	
	}
	
	
	/// <summary>
	/// Works only if the opponent's last played card is of a type this card cancels and the
	/// opponent has pawns waiting. The pawns' hit-type values are sorted with ReverseComparer,
	/// carrying their indices along, and then up to the card's cancel count are hidden in that
	/// order; a count of 99 with 3 pawns hides all 3, since the loop also stops at pawnCount.
	/// </summary>
	private IEnumerator DoCancelHits(int cardId, Players team) {
		Debug.Log("Entering DoCancelHits()");
    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();
		int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();
		
		if (lastOppPlayedCardId != 0 && cardDictionaryController.GetCancelHitsVersusTypes(cardId).Contains(cardDictionaryController.GetPlayerType(lastOppPlayedCardId)) && opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {

			// Sort threats from highest to lowest
			int[] pawnThreats = new int[HomePlatePawnController.maxPawnCount];
    		int[] indices = new int[HomePlatePawnController.maxPawnCount];
			for (int idx = 0; idx < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; idx++) {
				GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[idx];
				pawnThreats[idx] = (int)pawn.GetComponent<PawnController>().hitType;
				indices[idx] = idx;
			}
			IComparer revComparer = new ReverseComparer();
			System.Array.Sort(pawnThreats, indices, revComparer);
	
			// Hide all hits that have a threat <= x
			for (int cnt = 0; cnt < cardDictionaryController.GetNumHitsToCancel(cardId) && cnt < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; cnt++) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				print("Hiding Pawn #" + (indices[cnt] + 1));
				GameObject pawn = opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[indices[cnt]];
				pawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
				pawn.GetComponent<Renderer>().enabled = false;
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				AddCancelledHitStat(team);
				yield return new WaitForSeconds(1.0f);
			}
		}
	}
	
	/// <summary>
	/// Lowers every pending opponent hit by one step: Walk and Single are cancelled and hidden with
	/// a stat and pause, Double becomes Single, Triple becomes Double and HomeRun becomes Triple.
	/// </summary>
	private IEnumerator DoHitsMinusBase(int cardId, Players team) {
		Debug.Log("Entering DoHitsMinusBase()");
    	SetGameObjects(team);
		HomePlatePawnController opponentHomePlatePawnController = opponentHomePlatePawns.GetComponent<HomePlatePawnController>();

		for (int idx = 0; idx < opponentHomePlatePawnController.pawnCount; idx++) {
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
			switch(opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().hitType) {
				case CardController.HitTypes.Walk:
				case CardController.HitTypes.Single:
					opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().hitType = CardController.HitTypes.None;
					opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().GetComponent<Renderer>().enabled = false;
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
					AddCancelledHitStat(team);
					yield return new WaitForSeconds(1.0f);
					break;
				case CardController.HitTypes.Double:
					opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().hitType = CardController.HitTypes.Single;
					break;
				case CardController.HitTypes.Triple:
					opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().hitType = CardController.HitTypes.Double;
					break;
				case CardController.HitTypes.HomeRun:
					opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().hitType = CardController.HitTypes.Triple;
					break;
			}
		}
	}
	
	/// <summary>
	/// Turns every pending opponent hit into a Walk in one pass with no animation or waiting, which
	/// is why DoImmediateAction calls it directly rather than as a coroutine.
	/// </summary>
	private void DoHitsToWalks(int cardId, Players team) {
		Debug.Log("Entering DoHitsToWalks()");
    	SetGameObjects(team);
		HomePlatePawnController opponentHomePlatePawnController = opponentHomePlatePawns.GetComponent<HomePlatePawnController>();
		for (int idx = 0; idx < opponentHomePlatePawnController.pawnCount; idx++) {
			opponentHomePlatePawnController.pawns[idx].GetComponent<PawnController>().hitType = CardController.HitTypes.Walk;
		}
	}
	
	/// <summary>
	/// Makes one pass per runner the card may remove; each pass takes the lead runner (third, then
	/// second, then first) whose speed is on the card's list, and a pass with no match removes
	/// nothing. With count 2, a Slow runner on third, a Fast one on first and listed speeds {Slow},
	/// only the third-base runner is removed. DoublePlay cards are handled here too, driven by
	/// their own card data.
	/// </summary>
	private IEnumerator DoPickoff(int cardId, Players team) {
		Debug.Log("Entering DoPickoff()");
    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		
		for (int idx = 0; idx < cardDictionaryController.GetNumRunnersToPickoff(cardId); idx++) {
			if (opponentThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(opponentThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				opponentThirdBasePawn.GetComponent<PawnController>().Hide();
				yield return new WaitForSeconds(1.0f);
			}
			else if (opponentSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(opponentSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				opponentSecondBasePawn.GetComponent<PawnController>().Hide();
				yield return new WaitForSeconds(1.0f);
			}
			else if (opponentFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionaryController.GetPickOffRunnerSpeeds(cardId).Contains(opponentFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(FlipTeam(team)));
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.YerOut);
				opponentFirstBasePawn.GetComponent<PawnController>().Hide();
				yield return new WaitForSeconds(1.0f);
			}
		}
	}
	
	/// <summary>
	/// Works only with a runner on second or third and counts one hit. Runners on third and second
	/// score, a runner on first goes to third on a Single and home otherwise, and a batter pawn is
	/// added with a Single or Double animation; all moves run together and the batter pawn is
	/// removed afterwards. A clutch type other than Single or Double adds the pawn but gives it no
	/// animation.
	/// </summary>
	private IEnumerator DoClutchHit(int cardId, Players team, int cloneCardId) {
		Debug.Log("Entering DoClutchHit()");
    	List<PawnAnimation> animations = new List<PawnAnimation>();

    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled || activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
			AddHitStat(team);
			if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
				PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
				animations.Add(newAnimation);
			}
	
			if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
				PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
				animations.Add(newAnimation);
			}
	
			if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
				if (cardDictionaryController.GetClutchHitType(cardId) == CardController.HitTypes.Single) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToThird, activeFirstBasePawn);
					animations.Add(newAnimation);			
				}
				else {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
					animations.Add(newAnimation);
				}
			}
			
			HomePlatePawnController homePlatePawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();

			CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
			if (cloneCardId > 0) {
				speed = cardDictionaryController.GetSpeed(cloneCardId);
			}

			homePlatePawnController.AddPawn(speed, cardDictionaryController.GetClutchHitType(cardId));
			GameObject homeplatePawn = homePlatePawnController.pawns[homePlatePawnController.pawnCount-1];
			
			switch(cardDictionaryController.GetClutchHitType(cardId)) {
				case CardController.HitTypes.Single:
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Single, homeplatePawn);
					animations.Add(newAnimation);
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitSingle);
					
					break;
				case CardController.HitTypes.Double:
					newAnimation = new PawnAnimation(PawnAnimation.AnimationType.Double, homeplatePawn);
					animations.Add(newAnimation);
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitDouble);
					break;
			}
			
			yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, team));
			homePlatePawnController.RemovePawn();
		}
	}
	
	
	/// <summary>
	/// Bases are checked from third down so a runner who cannot move blocks the runner behind him;
	/// thirdBaseOccupied and secondBaseOccupied are set only when a runner stays put. With a Slow
	/// runner on third, Fast runners on second and first and listed speeds {Fast}, nobody moves and
	/// no sound plays.
	/// </summary>
	private IEnumerator DoStolenBase(int cardId, Players team) {
		Debug.Log("Entering DoStolenBase()");
		bool thirdBaseOccupied = false;
		bool secondBaseOccupied = false;
		bool runScored = false;
    	List<PawnAnimation> animations = new List<PawnAnimation>();
    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		
		if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
			if (cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) {
				PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
				animations.Add(newAnimation);
				runScored = true;
			}
			else {
				thirdBaseOccupied = true;
			}
		}

		if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
			if (cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !thirdBaseOccupied) {
				PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
				animations.Add(newAnimation);
			}
			else {
				secondBaseOccupied = true;
			}
		}

		if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
			if (cardDictionaryController.GetStolenBaseRunnerSpeeds(cardId).Contains(activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !secondBaseOccupied) {
				PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
				animations.Add(newAnimation);
			}
		}

		// The stolen-base sound plays only when someone moves and no run scores.
		if (!runScored && animations.Count > 0) {
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.StolenBase);
		}
		
		yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, team));
	}

	/// <summary>
	/// Fires only when the hand is down to 5 cards after the play. The batter goes onto this team's
	/// home plate and ResolveHits is given the other team, because ResolveHits processes the pawns
	/// on the opposite side of its argument; any pawns already waiting there are resolved too.
	/// </summary>
	private IEnumerator DoLeadOffHit(int cardId, Players team) {
		Debug.Log("Entering DoLeadOffHit()");

    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	
		HandController activeHandController = activeHand.GetComponent<HandController>();
		if (activeHandController.cardCount == 5) {
			activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(cardDictionaryController.GetSpeed(cardId), cardDictionaryController.GetLeadOffHitType(cardId));

			yield return StartCoroutine(ResolveHits(FlipTeam(team), null));
		}
		
		yield return null;
	}
	
	/// <summary>
	/// If the opponent's top discard is of a type on this card's hit-against list, adds a batter of
	/// the card's quick-eye hit type and resolves it at once. A top discard id of 0 is skipped.
	/// </summary>
	public IEnumerator DoQuickEye(int cardId, Players team, int cloneCardId) {
		Debug.Log("Entering DoQuickEye()");
    	SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	DiscardsController opponentDiscardsController = opponentDiscards.GetComponent<DiscardsController>();
		int lastOppPlayedCardId = opponentDiscardsController.GetTopCardId();
		
		if (lastOppPlayedCardId != 0 && cardDictionaryController.GetQuickEyeHitAgainst(cardId).Contains(cardDictionaryController.GetPlayerType(lastOppPlayedCardId))) {
			HomePlatePawnController homePlatePawnController = activeHomePlatePawns.GetComponent<HomePlatePawnController>();
			
			CardController.Speed speed = cardDictionaryController.GetSpeed(cardId);
			if (cloneCardId > 0) {
				speed = cardDictionaryController.GetSpeed(cloneCardId);
			}
				
			homePlatePawnController.AddPawn(speed, cardDictionaryController.GetQuickEyeHitType(cardId));
			yield return StartCoroutine(ProcessHit(homePlatePawnController.pawns[homePlatePawnController.pawnCount-1], team, null));
			activeHomePlatePawns.GetComponent<HomePlatePawnController>().RemovePawn();
		}
	}
	
	/// <summary>
	/// Moves runners for one pawn's hit and runs all the moves in one RunAnimations call. Every
	/// decision reads the bases as they were before the hit, since nothing moves until the end. It
	/// calls SetGameObjects for the hitting team, so callers that rely on the active/opponent
	/// fields must set them again afterwards.
	/// </summary>
	private IEnumerator ProcessHit(GameObject pawn, Players hittingTeam, System.Action doAfter) {
    	List<PawnAnimation> animations = new List<PawnAnimation>();
		PawnController pawnController = pawn.GetComponent<PawnController>();
		CardController.HitTypes hitType = pawnController.GetHitType();
		SetGameObjects(hittingTeam);
		bool thirdBaseOccupiedAfterHit = false;
		
		switch(hitType) {		
    		// A walk only forces runners: third scores only with the bases loaded, second moves up
    		// only when first is taken, first always moves to second and the batter walks. With
    		// runners on first and third, the third-base runner stays and the first-base runner
    		// goes to second.
    		case CardController.HitTypes.Walk:
    			audioSource.GetComponent<Audio>().Play(Audio.Sounds.Walk);
				if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
					animations.Add(newAnimation);
				}

				if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
					animations.Add(newAnimation);
					thirdBaseOccupiedAfterHit = true;
				}
				
				if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
					animations.Add(newAnimation);
				}
					
				PawnAnimation walkAnimation = new PawnAnimation(PawnAnimation.AnimationType.Walk, pawn);
				animations.Add(walkAnimation);
   				yield return null;
    			break;
    		case CardController.HitTypes.Single:
				// On a single, third scores; second scores if Fast or Average and stops at third
				// if Slow; a Fast runner on first goes to third unless a Slow runner from second
				// has just taken it, and otherwise to second.
				AddHitStat(hittingTeam);
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitSingle);
				if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
					animations.Add(newAnimation);
				}

				if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					if (activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Fast || activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Average) {
						PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
						animations.Add(newAnimation);
					}
				}

				if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && activeSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Slow) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToThird, activeSecondBasePawn);
					animations.Add(newAnimation);
					thirdBaseOccupiedAfterHit = true;
				}

				if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					if (activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Fast && thirdBaseOccupiedAfterHit == false) {
						PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToThird, activeFirstBasePawn);
						animations.Add(newAnimation);
						thirdBaseOccupiedAfterHit = true;
					}
					else {
						PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToSecond, activeFirstBasePawn);
						animations.Add(newAnimation);					
					}
				}
					
				PawnAnimation singleAnimation = new PawnAnimation(PawnAnimation.AnimationType.Single, pawn);
				animations.Add(singleAnimation);
   				yield return null;
    			break;
    		case CardController.HitTypes.Double:
				// On a double, third and second score; a Fast runner on first scores and any other
				// goes to third.
				AddHitStat(hittingTeam);
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitDouble);
				if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
					animations.Add(newAnimation);
				}

				if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
					animations.Add(newAnimation);
				}

				if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() == CardController.Speed.Fast) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
					animations.Add(newAnimation);				
				}

				if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && activeFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed() != CardController.Speed.Fast) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToThird, activeFirstBasePawn);
					animations.Add(newAnimation);
					thirdBaseOccupiedAfterHit = true;
				}

				PawnAnimation doubleAnimation = new PawnAnimation(PawnAnimation.AnimationType.Double, pawn);
				animations.Add(doubleAnimation);
				yield return null;
   				break;
     		case CardController.HitTypes.Triple:
    			// A triple clears all bases; the home run below does the same and also counts a
    			// home run stat. Walk is the only hit type that adds no hit stat.
    			AddHitStat(hittingTeam);
    			audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitTriple);
				if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
					animations.Add(newAnimation);
				}

				if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
					animations.Add(newAnimation);
				}

				if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
					animations.Add(newAnimation);
				}

				PawnAnimation tripleAnimation = new PawnAnimation(PawnAnimation.AnimationType.Triple, pawn);
				animations.Add(tripleAnimation);
   				yield return null;
   				break;
    		case CardController.HitTypes.HomeRun:
    			AddHitStat(hittingTeam);
    			AddHomeRunStat(hittingTeam);
    			audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitHomeRun);
				if (activeThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.ThirdToHome, activeThirdBasePawn);
					animations.Add(newAnimation);
				}

				if (activeSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.SecondToHome, activeSecondBasePawn);
					animations.Add(newAnimation);
				}

				if (activeFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
					PawnAnimation newAnimation = new PawnAnimation(PawnAnimation.AnimationType.FirstToHome, activeFirstBasePawn);
					animations.Add(newAnimation);
				}

				PawnAnimation homeRunAnimation = new PawnAnimation(PawnAnimation.AnimationType.HomeRun, pawn);
				animations.Add(homeRunAnimation);
   				yield return null;
   				break;
		}

		// A pawn whose type matches no case, such as None, adds no moves, so RunAnimations gets an
		// empty list.
		yield return StartCoroutine(GetComponent<PawnAnimationManager>().RunAnimations(animations, hittingTeam));
		if (doAfter != null) {
    		doAfter();
    	}
	}
	
	/// <summary>
	/// The parameter hides the activeTeam property. It resolves, in index order, the pawns waiting
	/// on the other side, i.e. the hits the opposing team threatened, then clears that home plate,
	/// including pawns that were cancelled and hidden. SetGameObjects is called again after each
	/// hit because ProcessHit retargets the fields at the hitting team.
	/// </summary>
	public IEnumerator ResolveHits(Players activeTeam, System.Action doAfter = null) {
		print("Entering ResolveHits()");
		SetGameObjects(activeTeam);

		for (int idx = 0; idx < opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; idx++) {
			yield return StartCoroutine(ProcessHit(opponentHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[idx], FlipTeam(activeTeam), null));
			SetGameObjects(activeTeam);
			yield return new WaitForSeconds(1.0f);
		}
		
		print("Clearing All Pawns");
		SetGameObjects(activeTeam);
		opponentHomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		
		if (doAfter != null) {
    		doAfter();
		}

		yield return null;
		print("Leaving ResolveHits()");
	}
	
	/// <summary>
	/// Runs the effect coroutine for the card's immediate action type. visitorSave is used only by
	/// Slider and cloneCardId only by the effects that place batters and by RallyAllNext; a type
	/// with no case does nothing, and doAfter still runs.
	/// </summary>
	public IEnumerator DoImmediateAction(int cardId, Players team, bool visitorSave, int cloneCardId = -1, System.Action doAfter = null) {		
   		SetGameObjects(team);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	
    	switch(cardDictionaryController.GetImmediateActionType(cardId)) {
    		case CardController.ImmediateActionType.Defensive:
    			switch(cardDictionaryController.GetDefensiveImmediateActionType(cardId)) {
    				case CardController.DefensiveImmediateActionType.CancelHits:
    					yield return StartCoroutine(DoCancelHits(cardId, team));
    					break;
    				case CardController.DefensiveImmediateActionType.HitsMinusBase:
    					yield return StartCoroutine(DoHitsMinusBase(cardId, team));
    					break;
					case CardController.DefensiveImmediateActionType.HitsToWalks:
						DoHitsToWalks(cardId, team);						
    					break;
    				case CardController.DefensiveImmediateActionType.Pickoff:
    				// Pickoff and DoublePlay share DoPickoff, which uses each card's own runner
    				// count and speed list.
    				case CardController.DefensiveImmediateActionType.DoublePlay:
    					yield return StartCoroutine(DoPickoff(cardId, team));    	
    					break;
					case CardController.DefensiveImmediateActionType.Slider:
						yield return StartCoroutine(DoSlider(cardId, team, visitorSave));    	
    					break;
    				case CardController.DefensiveImmediateActionType.Hold:
						yield return StartCoroutine(DoHold(cardId, team));    	
						break;
					case CardController.DefensiveImmediateActionType.Closer:
						yield return StartCoroutine(DoCloser(cardId, team));    	
						break;
    			}
    			break;
   		
    		case CardController.ImmediateActionType.Offensive:
    			switch(cardDictionaryController.GetOffensiveImmediateActionType(cardId)) {
    				case CardController.OffensiveImmediateActionType.Leadoff:
    					yield return StartCoroutine(DoLeadOffHit(cardId, team));
    					break;
    				case CardController.OffensiveImmediateActionType.StolenBase:
    					yield return StartCoroutine(DoStolenBase(cardId, team));
    					break;
					case CardController.OffensiveImmediateActionType.Clutch:
						yield return StartCoroutine(DoClutchHit(cardId, team, cloneCardId));
    					break;
					case CardController.OffensiveImmediateActionType.QuickEye:
						yield return StartCoroutine(DoQuickEye(cardId, team, cloneCardId));
    					break;
					case CardController.OffensiveImmediateActionType.Cloning:
						yield return StartCoroutine(DoCloning(cardId, team));
    					break;
						
    				case CardController.OffensiveImmediateActionType.Gambler:
    					yield return StartCoroutine(DoGambler(cardId, team));
    					break;
    				case CardController.OffensiveImmediateActionType.Replace:
    					yield return StartCoroutine(DoReplace(cardId, team));
    					break;
    				case CardController.OffensiveImmediateActionType.TeamworkForEach:
    					yield return StartCoroutine(DoTeamworkForEach(cardId, team, cloneCardId));
    					break;
    				case CardController.OffensiveImmediateActionType.TeamworkThreshold:
    					yield return StartCoroutine(DoTeamworkThreshold(cardId, team, cloneCardId));
    					break;
   					case CardController.OffensiveImmediateActionType.TeamworkNext:
   						yield return StartCoroutine(DoTeamworkNext(cardId, team));
   						break;
					case CardController.OffensiveImmediateActionType.Rally:
						yield return StartCoroutine(DoRally(cardId, team, cloneCardId));
						break;
   					case CardController.OffensiveImmediateActionType.RallyNext:
   						yield return StartCoroutine(DoRallyNext(cardId, team));
   						break;
   					case CardController.OffensiveImmediateActionType.RallyAllNext:
   						yield return StartCoroutine(DoRallyAllNext(cardId, team, cloneCardId));
   						break;
				}
   			break;
   	}
   	
   	if (doAfter != null) {
   		doAfter();
   	}

    yield return null;
	print("Leaving DoImmediateAction()");	       	
   }
   
   /// <summary>
   /// Snapshots the board for the AI evaluation: base runners exist only for visible pawns, and the
   /// batter uses pawn 0's speed with all pending threats. Runners of both sides are read, but only
   /// the requested side's are passed on.
   /// </summary>
   private PlayerPosition GetPlayerPosition(Players player) {
    	PlayerPosition position = null;
		BaseRunner thirdBase = null;
		BaseRunner secondBase = null;
		BaseRunner firstBase = null;
		BaseRunner player2ThirdBase = null;
		BaseRunner player2SecondBase = null;
		BaseRunner player2FirstBase = null;

		if (player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
	    	thirdBase = new BaseRunner(player1TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
	    }

		if (player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
	    	player2ThirdBase = new BaseRunner(player2TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
	    }

		if (player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
	    	secondBase = new BaseRunner(player1TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);
	    }

		if (player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
	    	player2SecondBase = new BaseRunner(player2TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);
	    }

		if (player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
	    	firstBase = new BaseRunner(player1TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);
	    }

		if (player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled) {
	    	player2FirstBase = new BaseRunner(player2TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);
  	    }

		Batter batter = null;	    
	    if (player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {
	    	batter = new Batter(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
	    }
		
		Batter player2Batter = null;	    
	    if (player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0) {
	    	player2Batter = new Batter(player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
	    }
		    
		if (player == Players.Player1) {
			position = new PlayerPosition(thirdBase, secondBase, firstBase, batter, player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score, GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>().GetCards(), player1TeamDiscards.GetComponent<DiscardsController>().GetCards(), player1TeamDiscards.GetComponent<DiscardsController>().GetTopCardId(), player1OnDeckCard.GetComponent<OnDeckController>().GetCard(), cardDictionary.GetComponent<CardDictionaryController>());
		} else {
			position = new PlayerPosition(player2ThirdBase, player2SecondBase, player2FirstBase, player2Batter, player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score, GetComponent<LayoutManager>().GetHand(player).GetComponent<HandController>().GetCards(), player2TeamDiscards.GetComponent<DiscardsController>().GetCards(), player2TeamDiscards.GetComponent<DiscardsController>().GetTopCardId(), player2OnDeckCard.GetComponent<OnDeckController>().GetCard(), cardDictionary.GetComponent<CardDictionaryController>());
		}
		
		return position;
    }


    /// <summary>
    /// Simulates the pending hits on a snapshot with Evaluation. It is a save situation when the
    /// visitor led before and the home side would draw level or pass, or when the score was tied
    /// and the home side would go ahead; for example, a 4-3 visitor lead with home hits worth one
    /// run is case 1.
    /// </summary>
    private bool IsVisitorSaveSituation(Players team) {
    	bool isSaveSituation = false;
    	Evaluation eval = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), visitingTeam, cardDictionary.GetComponent<CardDictionaryController>());
    	bool visitorWinningBeforeLastCard = false;
    	bool visitorTiedBeforeLastCard = false;
    	
    	if (IsPlayerWinning(visitingTeam)) {
    		print("Visiting team winning before last batter");
    		visitorWinningBeforeLastCard = true; 
    	} else if (!IsPlayerWinning(homeTeam)) {
    		print("Visiting team tied before last batter");
    		visitorTiedBeforeLastCard = true; 
    	}
    	
    	print("Before last card resolution: " + eval.ToString());
    	eval.ResolveHits();
    	print("After last card resolution: " + eval.ToString());
    	
    	if (visitorWinningBeforeLastCard) {
    		if ((visitingTeam == Players.Player1 && eval.player2Position.runs >= eval.player1Position.runs) || (visitingTeam == Players.Player2 && eval.player1Position.runs >= eval.player2Position.runs)) {
    			Debug.Log("Visitor save situation - case #1");
    			isSaveSituation = true;
    		}
    	}
    	
    	if (visitorTiedBeforeLastCard) {
    		if ((visitingTeam == Players.Player1 && eval.player2Position.runs > eval.player1Position.runs) || (visitingTeam == Players.Player2 && eval.player1Position.runs > eval.player2Position.runs)) {
    			Debug.Log("Visitor save situation - case #2");
    			isSaveSituation = true;
    		}
   		}
    	
		if (isSaveSituation == false) {
  			Debug.Log("Not a visitor save situation");
    	}
   		return isSaveSituation;
    }
    
    
    /// <summary>
    /// Plays the visitor's final card as a save. The state becomes GameOver first so CheckEndOfGame
    /// takes its final-resolution branch; the winning and tied flags and the save test are taken
    /// before the card acts. The card goes to the dugout, and only a Defensive immediate action
    /// runs, with visitorSave true.
    /// </summary>
    public IEnumerator PlayCardAsVisitorSave(int cardId, Players team) {
    	gameState = GameStates.GameOver;
    	cardBeingPlayed = true;
    	bool visitorWinning = IsPlayerWinning(visitingTeam);
    	bool visitorTied = false;
    	if (visitorWinning == false) {
    		visitorTied = !IsPlayerWinning(homeTeam);
    	}
    	bool saveSituation = IsVisitorSaveSituation(team);
    	CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
    	DugoutController dugoutController = activeDugout.GetComponent<DugoutController>();
    	dugoutController.AddCard(cardId);
		
		if (GetComponent<LayoutManager>().GetHand(team).GetComponent<HandController>() is SmallScreenHandController ) {
			// On small-screen hands the camera zooms near dugout slot 14 for three seconds before
			// play continues.
			Vector3 zoomTarget = new Vector3(dugoutController.cards[14].transform.position.x - 3.0f, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, dugoutController.cards[14].transform.position.z);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
			yield return new WaitForSeconds(3.0f);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());	   			
		}
		yield return new WaitForSeconds(1.0f);
    	
    	if (cardDictionaryController.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive) {
    		yield return StartCoroutine(DoImmediateAction(cardId, team, true, -1, null));
    	}
    
    	yield return StartCoroutine(CheckEndOfGame(saveSituation, visitorWinning, visitorTied));
    	cardBeingPlayed = false;
    	GetComponent<SaveRestoreGame>().SaveGame();
    }
    
    
    /// <summary>
    /// Adds a pawn to the active team's home plate for Single, Double, Triple or HomeRun; any other
    /// hit type adds nothing.
    /// </summary>
    private void PlaceThreat(CardController.HitTypes threat, CardController.Speed speed) {
		switch(threat) {
    		case CardController.HitTypes.Single:
				activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed, threat);
    			break;
    		case CardController.HitTypes.Double:
				activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed, threat);
   				break;
     		case CardController.HitTypes.Triple:
				activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed, threat);
   				break;
    		case CardController.HitTypes.HomeRun:
				activeHomePlatePawns.GetComponent<HomePlatePawnController>().AddPawn(speed, threat);
   				break;
   		}
    }
    
	/// <summary>
	/// Places the played card's threats at its speed, then the stored bonuses: the RallyNext hits
	/// or TeamworkNext hit recorded for this team's next card, and the hits of every RallyAllNext
	/// entry. It reads the active* fields, so SetGameObjects must already target player; every
	/// bonus pawn also takes the played card's speed.
	/// </summary>
	public IEnumerator PlaceThreatenedHits(CardController.HitTypes[] threats, int cardId, Players player, bool pause) {
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		
		for(int idx = 0; idx < threats.Length; idx++) {						
			print("Processing Threat" + idx);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player));
			
			PlaceThreat(threats[idx], cardDictionaryController.GetSpeed(cardId));
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
			if(pause) {
				yield return new WaitForSeconds(1.0f);
			}
		}
		
		// Process rallied hits
		if (activeImmediateActionNextCardId != -1 && activeImmediateActionNextCardId != cardId) {
			if (cardDictionaryController.GetOffensiveImmediateActionType(activeImmediateActionNextCardId) == CardController.OffensiveImmediateActionType.RallyNext) {
				CardController.HitTypes[] rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(activeImmediateActionNextCardId).ToArray(typeof(CardController.HitTypes));
				for(int idx = 0; idx < rallyHits.Length; idx++) {						
					print("Processing RallyHit" + idx);
					yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player));
					
					PlaceThreat(rallyHits[idx], cardDictionaryController.GetSpeed(cardId));
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
					if(pause) {
						yield return new WaitForSeconds(1.0f);
					}
				}
			} else if (cardDictionaryController.GetOffensiveImmediateActionType(activeImmediateActionNextCardId) == CardController.OffensiveImmediateActionType.TeamworkNext
				&& cardDictionaryController.GetPlayerType(cardId) == CardController.PlayerTypes.Natural) {
					
				print("Processing TeamworkHit");
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player));
				
				PlaceThreat(cardDictionaryController.GetTeamworkHitType(activeImmediateActionNextCardId), cardDictionaryController.GetSpeed(cardId));
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
				if(pause) {
					yield return new WaitForSeconds(1.0f);
				}
			}
		}
		
		if (activeImmediateActionNextAllCardIds.Count > 0) {
			ImmediateActionNextAllCardIds[] ids =  (ImmediateActionNextAllCardIds[])activeImmediateActionNextAllCardIds.ToArray(typeof(ImmediateActionNextAllCardIds));
			for (int cardIdIdx = 0; cardIdIdx < ids.Length; cardIdIdx++) {
				// An entry whose played id matches the current card adds nothing, so a card does
				// not collect its own rally-all bonus.
				if (ids[cardIdIdx].playedCardId != cardId) {
					CardController.HitTypes[] rallyHits = (CardController.HitTypes[])cardDictionaryController.GetRallyHits(ids[cardIdIdx].immActionCardId).ToArray(typeof(CardController.HitTypes));
					for(int idx = 0; idx < rallyHits.Length; idx++) {						
						print("Processing RallyAllHit" + idx);
						yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(player));
						
						PlaceThreat(rallyHits[idx], cardDictionaryController.GetSpeed(cardId));
						audioSource.GetComponent<Audio>().Play(Audio.Sounds.HitPlace);
						if(pause) {
							yield return new WaitForSeconds(1.0f);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Looks up the card's threats, places them and then updates this team's next-card id: the
	/// saved id if this play set saveImmActionNext, otherwise -1. A RallyNext card therefore boosts
	/// exactly one following card, since PlayCard clears saveImmActionNext before that card and its
	/// placement resets the id to -1.
	/// </summary>
	public IEnumerator PlaceThreatenedHits(int cardId, Players player, bool pause, System.Action doAfter = null) {
		print("Inside PlaceThreatenedHits()");
  		SetGameObjects(player);
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();
		CardController.HitTypes[] threats = (CardController.HitTypes[])cardDictionaryController.GetThreats(cardId).ToArray(typeof(CardController.HitTypes));
		
		yield return PlaceThreatenedHits(threats, cardId, player, pause);
		
		if (saveImmActionNext) {
			if (player == Players.Player1) {
				player1ImmediateActionNextCardId = saveImmActionNextCardId;
			}
			else {
				player2ImmediateActionNextCardId = saveImmActionNextCardId;
			}
		} else {
			if (player == Players.Player1) {
				player1ImmediateActionNextCardId = -1;
			}
			else {
				player2ImmediateActionNextCardId = -1;
			}
		}
		
    	if (doAfter != null) {
    		doAfter();
    	}
	}
	
	
	/// <summary>
	/// Resolves one extra inning from each side's last discard. Order: visitor threats, home
	/// threats, home immediate action, visitor immediate action, then ResolveHits for the visitor
	/// (which resolves the home side's pending hits) and for the home team; CheckEndOfGame then
	/// sets up another inning on a tie.
	/// </summary>
	private IEnumerator ResolveExtraInning() {
		print("Resolving Extra Inning");
		
		// In SoloAI with the AI visiting and a small-screen hand, the camera zooms on the AI's
		// discards for three seconds first.
		if (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2 && GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>() is SmallScreenHandController ) {
			Vector3 zoomTarget = new Vector3(player2TeamDiscards.GetComponent<DiscardsController>().cards[0].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, player2TeamDiscards.GetComponent<DiscardsController>().cards[0].transform.position.z);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
			yield return new WaitForSeconds(3.0f);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());	   			
		}
		
		DiscardsController player1DiscardsController = player1TeamDiscards.GetComponent<DiscardsController>();
		DiscardsController player2DiscardsController = player2TeamDiscards.GetComponent<DiscardsController>();
		DiscardsCardController player1DiscardsCardController = player1DiscardsController.cards[player1DiscardsController.cardCount-1].GetComponent<DiscardsCardController>();
		DiscardsCardController player2DiscardsCardController = player2DiscardsController.cards[player2DiscardsController.cardCount-1].GetComponent<DiscardsCardController>();
		int player1CardId = player1DiscardsCardController.cardId;
		int player2CardId = player2DiscardsCardController.cardId;
		int homeCardId;
		int visitorCardId;
		
		if (visitingTeam == Players.Player1) {
			homeCardId = player2CardId;
			visitorCardId = player1CardId;
		} else {
			homeCardId = player1CardId;
			visitorCardId = player2CardId;
		}
	   
	   	print("Playing card: " + homeCardId + " for home team");
	   	print("Playing card: " + visitorCardId + " for visiting team");
		
		// Assigning activeTeam also calls SetGameObjects, which PlaceThreatenedHits and
		// DoImmediateAction depend on.
		activeTeam = visitingTeam;
		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));
		print("Visiting team threatened hits");
		yield return StartCoroutine(PlaceThreatenedHits(visitorCardId, activeTeam, true, null));						
		yield return new WaitForSeconds(1.5f);
		
		activeTeam = homeTeam;
		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));
		print("Home team threatened hits");
		yield return StartCoroutine(PlaceThreatenedHits(homeCardId, activeTeam, true, null));
		print("Home team immediate action");
		activeTeam = homeTeam;
		yield return StartCoroutine(DoImmediateAction(homeCardId, activeTeam, false, -1, null));
		
		print("Visiting team immediate action");
		activeTeam = visitingTeam;
		yield return StartCoroutine(DoImmediateAction(visitorCardId, activeTeam, false, -1, null));
		
		print("Visiting team resolve hits");
		activeTeam = visitingTeam;
		yield return StartCoroutine(ResolveHits(activeTeam, null));
		
		print("Home team resolve hits");		
		activeTeam = homeTeam;
		yield return StartCoroutine(ResolveHits(activeTeam, null));
		
		yield return StartCoroutine(CheckEndOfGame(false, false, false));
		GetComponent<SaveRestoreGame>().SaveGame();
	}
	
	/// <summary>
	/// Main entry for playing a card: it resets the per-card flags, marks the card as seen, locks
	/// the menu and HUDs, puts the card in the discards and then follows the branch for the current
	/// state. In normal play in a one-player game, the AI's reply runs inside this coroutine before
	/// the buy points, save and menu unlock at the end.
	/// </summary>
	public IEnumerator PlayCard(int cardId, Players team, bool skipFinalCameraMove = true, bool closeUpOnPlayedCard = false) {
		saveImmActionNext = false;
		gamblerPlayed = false;
		print("Playing card: " + cardId + " for team: " + team);
		cardDictionary.GetComponent<CardDictionaryController>().SetAppearedInGame(cardId, true);
		gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
		player1Hud.transform.parent.gameObject.SetActive(false);
		player2Hud.transform.parent.gameObject.SetActive(false);

		if (activeHand.GetComponent<SmallScreenHandController>() != null) {
			activeHand.GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
		}

		// In a two-player game all hands are hidden while the card resolves; in-play cards stay
		// visible.
		if (numPlayers == 2) {
			HideAllCards(false);
		}
		
		// The robot sound plays for Robot cards outside extra innings, or at any time in
		// one-player SoloStandard. Certain card ids pick other sounds, the first two only when the
		// action would be useful; the second test checks card 163's usefulness for any of its
		// three ids.
		if (cardDictionary.GetComponent<CardDictionaryController>().GetPlayerType(cardId) == CardController.PlayerTypes.Robot
			&& (gameState != GameStates.ExtraInningHome && gameState != GameStates.ExtraInningVisitor || (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloStandard))
		) {
			
			if (cardId == 161 && IsImmediateActionUseful(161, false, false)) {
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.StartMeUp);
			}	
			else if ((cardId == 163 || cardId == 164 || cardId == 168) && IsImmediateActionUseful(163, false, false))
			{
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.Clone);
			}
			else if (cardId == 162 || cardId == 170) {
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.Replace);
			}
			else if (cardId == 166 || cardId == 167) {
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.Gamble);
			} else {
				audioSource.GetComponent<Audio>().Play(Audio.Sounds.RobotAtBat);
			}
		}

		cardBeingPlayed = true;
		DiscardsController discardsController = activeDiscards.GetComponent<DiscardsController>();
		bool showCard = true;
		// The AI's extra-inning card is added face down so the human cannot see it before
		// answering.
		if (gameType == GameTypeButton.GameTypes.SoloAI && gameState == GameStates.ExtraInningVisitor && visitingTeam == Players.Player2) {
			showCard = false;
		}
		
		discardsController.AddCard(cardId, showCard);
		
		// Close up on card and conversation between cards (3 seconds)
		if (closeUpOnPlayedCard) {
			Vector3 zoomTarget = new Vector3(discardsController.cards[14].transform.position.x, mainCamera.GetComponent<CameraController>().mainCamera.transform.position.y, discardsController.cards[14].transform.position.z);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Zoom(zoomTarget));
			yield return new WaitForSeconds(3.0f);
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().Unzoom());
		}
		yield return new WaitForSeconds(1.0f);
		
		// In normal play the card's own action runs first, then the opponent's pending hits from
		// the last turn are resolved, then this card's threats are placed, and finally the turn
		// passes to the other team.
		if (gameState == GameStates.NormalPlay) {	
			print("Call DoImmediateAction()");
			yield return StartCoroutine(DoImmediateAction(cardId, team, false, -1, null));
			print("After DoImmediateAction()");
			
			print("Call ResolveHits()");
			yield return StartCoroutine(ResolveHits(team, null));
			print("After ResolveHits()");
			
			// If the card played was the replace card, set the cardId to be the staying card so that the threatened hits are placed correctly
			if (cardDictionary.GetComponent<CardDictionaryController>().GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Replace) {
				cardId = discardsController.GetTopCardId();
				print("Card ID changed due to Replace - new cardId = " + cardId);
			}

			// If gambler was played, do not add a threatened hit spot
			if (gamblerPlayed == false) {
				print("Call PlaceThreatenedHits()");
				yield return StartCoroutine(PlaceThreatenedHits(cardId, team, true, null));
				print("After PlaceThreatenedHits()");	
			}

			// activeTeam is flipped from the side just set, and the setter retargets the
			// active/opponent fields at the new team.
			SetGameObjects(team);
			activeTeam = FlipTeam(activeTeam);

			yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
			// In normal play CheckEndOfGame only acts when both hands are empty, starting the
			// visitor save.
			yield return StartCoroutine(CheckEndOfGame(false, false, false));
			
			if (skipFinalCameraMove == false) {
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().WipeToPlayer(activeTeam));
			}
   			
			if (numPlayers == 2) {
   				ShowActiveTeamCards(true);
   			}
   			
   			// Pick next card if in an AI game
			if (activeTeam == Players.Player2 && numPlayers == 1) {
				if (gameType == GameTypeButton.GameTypes.SoloStandard) {
						yield return StartCoroutine(GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>().AIPlayFirstCard());
				}
				else if (visitingTeam == Players.Player2 && gameState == GameStates.VisitorSave) {
						yield return StartCoroutine(GetComponent<AI>().PlayVisitorSave());
				} else {
						yield return StartCoroutine(GetComponent<AI>().PlayCard());
				}
			}
			
		} else if (gameState == GameStates.ExtraInningVisitor) {
			gameState = GameStates.ExtraInningHome;			
   			activeTeam = FlipTeam(activeTeam);

			yield return StartCoroutine(DoTwoPlayerDeviceTransfer(true, true, null));
			yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));
   			
   			if (numPlayers == 2) {
   				ShowActiveTeamCards(false);
   			}
   			
   			// Pick next card if in an AI game
			if (activeTeam == Players.Player2 && numPlayers == 1) {
				if (gameType == GameTypeButton.GameTypes.SoloStandard) {
						yield return StartCoroutine(GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>().AIPlayFirstCard());
				}
				else {
						yield return StartCoroutine(GetComponent<AI>().PlayCard());
				}
			}
		} else if (gameState == GameStates.ExtraInningHome) {
			// Once the home card is down, both discards are revealed and the inning is resolved.
			activeDiscards.GetComponent<DiscardsController>().Show(true);
			opponentDiscards.GetComponent<DiscardsController>().Show(true);
			gameState = GameStates.ExtraInningResolve;
			yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
			yield return StartCoroutine(ResolveExtraInning());
		}
		
		cardBeingPlayed = false;
		if (team == Players.Player1) {
			// Buy points are added for every played card in any state; after a Replace the value
			// comes from the card that stayed in the discards.
			player1BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cardId);
		} else {
			player2BuyPoints += cardDictionary.GetComponent<CardDictionaryController>().GetValue(cardId);
		}
		
		// && binds before ||, so two-player games always save here and one-player games save only
		// when Player1 is next to act.
		if (activeTeam == Players.Player1 && numPlayers == 1 || numPlayers == 2) {
			GetComponent<SaveRestoreGame>().SaveGame();
		}
	
		gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
		player1Hud.transform.parent.gameObject.SetActive(true);
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		player2Hud.transform.parent.gameObject.SetActive(true);
		player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
		UpdateImmediateActionIndicators();
		
		// An empty deck is refilled from that team's dugout and shuffled, so the next draw has
		// cards.
		if (player1TeamDeck.GetComponent<DeckController>().cardCount == 0) {
			player1Dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			player1TeamDeck.GetComponent<DeckController>().Shuffle();
		}

		if (player2TeamDeck.GetComponent<DeckController>().cardCount == 0) {
			player2Dugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			player2TeamDeck.GetComponent<DeckController>().Shuffle();
		}
	}
	
	/// <summary>
	/// Points every active* field at the given team's objects and every opponent* field at the
	/// other team's. The next-card id and superlong flag are copied by value, while the rally-all
	/// list is the same ArrayList object.
	/// </summary>
	public void SetGameObjects(Players team) {
		if (team == Players.Player1) {
	   		activeHomePlatePawns = player1TeamHomePlatePawns;
			activeThirdBasePawn = player1TeamThirdBasePawn;
			activeSecondBasePawn = player1TeamSecondBasePawn;
			activeFirstBasePawn = player1TeamFirstBasePawn;
			activeHand = GetComponent<LayoutManager>().GetHand(Players.Player1);
			activeDiscards = player1TeamDiscards;
			activeDeck = player1TeamDeck;
			activeOnDeckCard = player1OnDeckCard;
			activeDugout = player1Dugout;
			activeReplaceGamble = player1ReplaceGamble;
			activeClone = player1Clone;
			activeSuperlongExtraInnings = player1SuperlongExtraInnings;
			activeImmediateActionNextCardId = player1ImmediateActionNextCardId;
			activeImmediateActionNextAllCardIds = player1ImmediateActionNextAllCardIds;
			
			opponentHomePlatePawns = player2TeamHomePlatePawns;
			opponentThirdBasePawn = player2TeamThirdBasePawn;
			opponentSecondBasePawn = player2TeamSecondBasePawn;
			opponentFirstBasePawn = player2TeamFirstBasePawn;
			opponentHand = GetComponent<LayoutManager>().GetHand(Players.Player2);
			opponentDiscards = player2TeamDiscards;
			opponentOnDeckCard = player2OnDeckCard;
		}
		else {
			activeHomePlatePawns = player2TeamHomePlatePawns;
			activeThirdBasePawn = player2TeamThirdBasePawn;
			activeSecondBasePawn = player2TeamSecondBasePawn;
			activeFirstBasePawn = player2TeamFirstBasePawn;
			activeHand = GetComponent<LayoutManager>().GetHand(Players.Player2);
			activeDeck = player2TeamDeck;
			activeDiscards = player2TeamDiscards;
			activeOnDeckCard = player2OnDeckCard;
			activeDugout = player2Dugout;
			activeReplaceGamble = player2ReplaceGamble;
			activeClone = player2Clone;
			activeSuperlongExtraInnings = player2SuperlongExtraInnings;
			activeImmediateActionNextCardId = player2ImmediateActionNextCardId;
			activeImmediateActionNextAllCardIds = player2ImmediateActionNextAllCardIds;

			opponentHomePlatePawns = player1TeamHomePlatePawns;
			opponentThirdBasePawn = player1TeamThirdBasePawn;
			opponentSecondBasePawn = player1TeamSecondBasePawn;
			opponentFirstBasePawn = player1TeamFirstBasePawn;
			opponentHand = GetComponent<LayoutManager>().GetHand(Players.Player1);
			opponentDiscards = player1TeamDiscards;
			opponentOnDeckCard = player1OnDeckCard;
		}
	}
	
	/// <summary>
	/// Starts one game of the series: it resets per-game state, decides home and visitor, clears
	/// the board, deals six cards to each side, places pinch hitters or starts play, deals a new
	/// free-agent hand and saves.
	/// </summary>
	public IEnumerator StartNewMiniGame() {
		player1SuperlongExtraInnings = false;
		player2SuperlongExtraInnings = false;
		player1BuyPoints = 0;
		player2BuyPoints = 0;
		cardDictionary.GetComponent<CardDictionaryController>().ResetAppearedInGame();
		player1ImmediateActionNextAllCardIds = new ArrayList();
		player2ImmediateActionNextAllCardIds = new ArrayList();
		player1ImmediateActionNextCardId = -1;
		player2ImmediateActionNextCardId = -1;
		
		// SoloAI is treated as a two-sided game for home/visitor rotation; a one-player
		// SoloStandard game keeps the sides it already has.
		int effNumPlayers = numPlayers;
		if (gameType == GameTypeButton.GameTypes.SoloAI) {
			effNumPlayers = 2;
		}
		
		// Flip home field advantage 
		if (effNumPlayers == 2 && preseason) {
			// After three preseason games the team with more wins takes home-field advantage, both
			// win counts reset to 0 and the preseason ends; before that Player1 visits in games 0
			// and 2 and Player2 in game 1.
			if (player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon + player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon == 3) {
				if (player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon > player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon) {
					homeFieldAdvantage = Players.Player1;
				} else {
					homeFieldAdvantage = Players.Player2;
				}

				player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 0;
				player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon = 0;
				preseason = false;
			}
			else {
				int gamesPlayed = player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon + player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon;
				if (gamesPlayed == 0 || gamesPlayed == 2) {
					visitingTeam = Players.Player1;
					homeTeam = Players.Player2;
				} else {
					visitingTeam = Players.Player2;
					homeTeam = Players.Player1;
				}
			}
		}
		
		// Setup teams if postseason
		if (!preseason && effNumPlayers == 2) {
			int gamesPlayed = player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon + player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon;
			// In the series the home-field team hosts games 0, 1, 5 and 6 and visits in games 2, 3
			// and 4; after a 2-1 start, gamesPlayed is 3, so the other team hosts.
			if (gamesPlayed == 0 || gamesPlayed == 1 || gamesPlayed == 5 || gamesPlayed == 6) {
				homeTeam = homeFieldAdvantage;
				visitingTeam = FlipTeam(homeFieldAdvantage);
			} else {
				homeTeam = FlipTeam(homeFieldAdvantage);
				visitingTeam = homeFieldAdvantage;
			}			
		}
		
		// Select Active Team for Start
		activeTeam = visitingTeam;
		
		
		// Send all cards to dugout
		player1TeamDiscards.GetComponent<DiscardsController>().SendAllCardsToDugout();
		player2TeamDiscards.GetComponent<DiscardsController>().SendAllCardsToDugout();
	    
		// Hide any pawns
		player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player1TeamThirdBasePawn.GetComponent<PawnController>().Hide();
		player1TeamSecondBasePawn.GetComponent<PawnController>().Hide();
		player1TeamFirstBasePawn.GetComponent<PawnController>().Hide();

		player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
		player2TeamThirdBasePawn.GetComponent<PawnController>().Hide();
		player2TeamSecondBasePawn.GetComponent<PawnController>().Hide();
		player2TeamFirstBasePawn.GetComponent<PawnController>().Hide();
		
		// Clear Scoreboard
		player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>().SetScore(0);
		player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>().SetScore(0);
		player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
		player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
		
		// Determine target deck
		mainCamera.GetComponent<CameraController>().ShowPlayer(visitingTeam);
		GameObject visitingTeamDeck;
		GameObject homeTeamDeck;
		// activeTeam was just set to visitingTeam, so this test picks the visitor's deck.
		if (activeTeam == Players.Player1) {
			visitingTeamDeck = player1TeamDeck;
			homeTeamDeck = player2TeamDeck;
		} else {
			visitingTeamDeck = player2TeamDeck;
			homeTeamDeck = player1TeamDeck;
		}
		
		// Deal
		bool visitorDealVisible = true;
		// The visitor's deal is visible unless the AI is visiting in SoloAI; the home deal is
		// hidden unless Player1 is home in SoloAI.
		if (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeamDeck != player1TeamDeck ) {
			visitorDealVisible = false;
		}

		bool homeDealVisible = false;
		if (gameType == GameTypeButton.GameTypes.SoloAI && homeTeamDeck == player1TeamDeck) {
			homeDealVisible = true;
		}
		
		yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
		yield return StartCoroutine(visitingTeamDeck.GetComponent<DeckController>().DealToHand(6, visitorDealVisible, true, null));
		yield return StartCoroutine(homeTeamDeck.GetComponent<DeckController>().DealToHand(6, homeDealVisible, false, null));
		
		// Above Easy difficulty, the AI's hand gets a hidden shuffle after the deal.
		if (gameType == GameTypeButton.GameTypes.SoloAI && aiDifficulty != AIDifficulty.Easy) {
			HandController player2HandController = GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>();
			player2HandController.HiddenShuffle();
		}

		// Adjust play order variable
		gameState = GameStates.VisitorOnDeck;
		
		// Managers will show cards as necessary
		if (numPlayers == 2) {
   			ShowActiveTeamCards(true);
   		}
   		
		// Deal with pinch hitters, BUT skip subsequent mini-games
		if (activeOnDeckCard.GetComponent<OnDeckController>().cardCount == 0) {
			yield return StartCoroutine(SetupForVisitorPinchHitterPlacement());
		} else if (opponentOnDeckCard.GetComponent<OnDeckController>().cardCount == 0) {
			yield return StartCoroutine(SetupForHomePinchHitterPlacement());
    	} else {
    		yield return StartCoroutine(SetupForStartOfPlay());
		}
		
		// Deal new Free Agent Hand
		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand();
		UpdateImmediateActionIndicators();
		GetComponent<SaveRestoreGame>().SaveGame();
	}
	
	/// <summary>
	/// Hands the device to the home side, shows its cards and lets the AI choose a pinch hitter
	/// when it is the home team, keeping the menu locked while it does.
	/// </summary>
	public IEnumerator SetupForHomePinchHitterPlacement() {
		print("Entering SetupForHomePinchHitterPlacement()");
		
		gameState = GameStates.HomeOnDeck;
		activeTeam = homeTeam;
		
		yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
		
		if (numPlayers == 2) {
			ShowActiveTeamCards(true);
		}
		
		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));
				
		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == Players.Player2) {
			gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
			yield return StartCoroutine(GetComponent<AI>().ChoosePinchHitter());
			gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
		}
		
		GetComponent<SaveRestoreGame>().SaveGame();
		print("Leaving SetupForHomePinchHitterPlacement()");
	}
	
	/// <summary>
	/// The visitor version skips the device hand-off and camera move and only lets an AI visitor
	/// choose its pinch hitter.
	/// </summary>
	public IEnumerator SetupForVisitorPinchHitterPlacement() {
		print("Entering SetupForVisitingPinchHitterPlacement()");
		
		gameState = GameStates.VisitorOnDeck;
		activeTeam = visitingTeam;
				
		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
			gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();
			yield return StartCoroutine(GetComponent<AI>().ChoosePinchHitter());
			gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
		}
		
		print("Leaving SetupForVisitingPinchHitterPlacement()");
	}
	
	/// <summary>
	/// Because the gameState setter records the prior state, RevertGameState can later return to
	/// the state held before SelectPinchHitter.
	/// </summary>
	public void SetupForPinchHitterSelection() {
		SetGameObjects(activeTeam);
		gameState = GameStates.SelectPinchHitter;
	}
	
	/// <summary>
	/// Enters the VisitorSave state and refills an empty deck from the dugout so the visitor has
	/// cards to draw from.
	/// </summary>
	public IEnumerator SetupForVisitorSave() {
   		SetGameObjects(activeTeam);
		gameState = GameStates.VisitorSave;

		if (activeDeck.GetComponent<DeckController>().cardCount == 0) {
			activeDugout.GetComponent<DugoutController>().ReturnAllCardsToDeck();
			activeDeck.GetComponent<DeckController>().Shuffle();
		}

    	yield return null;
    }
	
	/// <summary>
	/// The visitor always bats first. In SoloAI the AI's message is shown before the hand-off, and
	/// the game is saved before an AI visitor plays its first card.
	/// </summary>
	public IEnumerator SetupForStartOfPlay() {
		audioSource.GetComponent<Audio>().Play(Audio.Sounds.PlayBall);
		gameState = GameStates.NormalPlay;
		activeTeam = visitingTeam;
		
		if (gameType == GameTypeButton.GameTypes.SoloAI) {
			yield return StartCoroutine(GetComponent<AI>().ShowFavoriteMessage());
		}
		
		yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
		
		if (numPlayers == 2) {
			ShowActiveTeamCards(true);
		}
		
		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));
		UpdateImmediateActionIndicators();

		GetComponent<SaveRestoreGame>().SaveGame();

		
		if (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
			yield return StartCoroutine(GetComponent<AI>().PlayCard());	
		}
	}
	
	/// <summary>
	/// Sets up one team's free-agent buy. The state is FreeAgentBuy2 for SoloStandard, or when
	/// coming through ProcessingFreeAgentBuys after FreeAgentSendToMinors1, and FreeAgentBuy1
	/// otherwise; both tests run before the new state is assigned.
	/// </summary>
	public void SetupForFreeAgentBuy(Players team) {
		activeTeam = team;
		SetGameObjects(activeTeam);		
		GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().Initialize();
		freeAgentDeck.GetComponent<FreeAgentDeckController>().DealToFreeAgentHand();

		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloStandard) {
			gameState = GameStates.FreeAgentBuy2;
		} else if (gameState == GameStates.ProcessingFreeAgentBuys && previousGameState == GameStates.FreeAgentSendToMinors1) {
			gameState = GameStates.FreeAgentBuy2;
		} else {
			gameState = GameStates.FreeAgentBuy1;
		}

		// Before any game has been won and with empty discards (the pre-game buy), six cards are
		// dealt from the deck to the buy deck; otherwise the discards, plus the deck and dugout in
		// superlong extras, go to the free-agent display.
		if (player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon == 0 && player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon == 0 && activeDiscards.GetComponent<DiscardsController>().cardCount == 0) {
			activeDeck.GetComponent<DeckController>().DealToFreeAgentBuyDeck(6);
		} else {
			// Send all cards in discards to free agent deck
			activeDiscards.GetComponent<DiscardsController>().SendAllCardsToFreeAgentDisplay();
			
			// Superlong Extras - send cards in deck and dugout to free agent deck
			if (activeSuperlongExtraInnings) {
				activeDeck.GetComponent<DeckController>().SendAllCardsToFreeAgentDisplay();
				activeDugout.GetComponent<DugoutController>().SendAllCardsToFreeAgentDisplay();
			}
		}

		freeAgentBuyPointPrompt.gameObject.SetActive(true);

		if (team == Players.Player1) {
			GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend = player1BuyPoints;
		} else {
			GetComponent<FreeAgentBuyPointPromptController>().pointsToSpend = player2BuyPoints;
		}
		
		if (MainMenu.isTablet() == true) {
			GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().MaskCards(); 
		}

		// The camera wipe and the AI's buy are started without waiting, so this method returns
		// before either finishes.
		StartCoroutine(mainCamera.GetComponent<CameraController>().WipeToFreeAgent());
		GetComponent<SaveRestoreGame>().SaveGame();
		
		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && team == Players.Player2) {
			StartCoroutine(GetComponent<AI>().FreeAgentBuy(player2BuyPoints));
		}
	}
	
	/// <summary>
	/// Starts an extra inning with the visitor active. Three cards are dealt to each side only when
	/// both hands are empty, so leftover cards are played first; the state then becomes
	/// ExtraInningVisitor and an AI visitor plays at once.
	/// </summary>
	private IEnumerator SetupForExtraInnings() {
		gameState = GameStates.ExtraInningStart;
		activeTeam = visitingTeam;

	   	yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
	   	player1Hud.transform.parent.gameObject.SetActive(true);
	   	player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
	   	player2Hud.transform.parent.gameObject.SetActive(true);
	   	player2Hud.GetComponent<HUDOpponentBoard>().Adjust();
	   	UpdateImmediateActionIndicators();


		yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(visitingTeam));
		
		// Only deal if neither player has any cards in hand
		if (GetComponent<LayoutManager>().GetHand(Players.Player1).GetComponent<HandController>().cardCount == 0 && GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>().cardCount == 0) {
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.ExtraInningStart);
			GameObject visitingTeamDeck;
			GameObject homeTeamDeck;
			if (activeTeam == Players.Player1) {
				visitingTeamDeck = player1TeamDeck;
				homeTeamDeck = player2TeamDeck;
			} else {
				visitingTeamDeck = player2TeamDeck;
				homeTeamDeck = player1TeamDeck;
			}

			// Deal
			bool visitorDealVisible = true;
			if (gameType == GameTypeButton.GameTypes.SoloAI && visitingTeamDeck != player1TeamDeck ){
				visitorDealVisible = false;
			}

			bool homeDealVisible = false;
			if (gameType == GameTypeButton.GameTypes.SoloAI && homeTeamDeck == player1TeamDeck ){
				homeDealVisible = true;
			}

			yield return StartCoroutine(visitingTeamDeck.GetComponent<DeckController>().DealToHand(3, visitorDealVisible, true, null));
			yield return StartCoroutine(homeTeamDeck.GetComponent<DeckController>().DealToHand(3, homeDealVisible, false, null));
			
			if (GetComponent<LayoutManager>().GetHand(Players.Player1).GetComponent<SmallScreenHandController>() != null) {
				GetComponent<LayoutManager>().GetHand(Players.Player1).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
			}
	
			if (GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<SmallScreenHandController>() != null) {
				GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<SmallScreenHandController>().AdjustAFterCardPlay();
			}
		}

		if (numPlayers == 2) {
   			ShowActiveTeamCards(true);
   		}
   		
		gameState = GameStates.ExtraInningVisitor;

		if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
			yield return StartCoroutine(GetComponent<AI>().PlayCard());
		}
	}
	
   	/// <summary>
   	/// Closes a finished game: hands go to the dugout, the winner gets a game and a victory sound,
   	/// scores are recorded and, if neither side has four wins, the on-deck discard phase begins. It
   	/// is reached only after CheckEndOfGame found unequal scores, so the else branch covers a
   	/// Player2 win.
   	/// </summary>
   	public IEnumerator DoEndOfGame() {
		ScoreIndicatorController player1Scoreboard = player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>();
		ScoreIndicatorController player2Scoreboard = player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>();
		
		GetComponent<LayoutManager>().GetHand(Players.Player1).GetComponent<HandController>().SendAllCardsToDugout();
		GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>().SendAllCardsToDugout();

		if (player1Scoreboard.score > player2Scoreboard.score) {
			player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().AddGames(1);
			// An extra-inning win is counted only when the game ended from the ExtraInningResolve
			// state.
			if (gameState == GameStates.ExtraInningResolve) {
				AddExtraInningWinStat(Players.Player1);
			}
			
			switch (player1TeamDeck.GetComponent<DeckController>().team) {
				case CardController.Teams.Boston:
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinBoston);
			   		break;
				case CardController.Teams.LosAngeles:
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinLA);
			   		break;
				case CardController.Teams.NewYork:
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinNewYork);
			   		break;
				case CardController.Teams.SanFrancisco:
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinSanFrancisco);
			   		break;
			}
		}
		else {
			player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().AddGames(1);
			if (gameState == GameStates.ExtraInningResolve) {
				AddExtraInningWinStat(Players.Player2);
			}
			
			// In one-player games the computer's win sound depends on its win count: 3, 4 or any
			// other.
			if (numPlayers == 1) {
				if (player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon == 3) {
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.ComputerWin3);
			   	}
			   	else if (player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon == 4) {
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.ComputerWin4);
			   	}
			   	else {
					audioSource.GetComponent<Audio>().Play(Audio.Sounds.ComputerWin);
				}
			}
			else {
				switch (player2TeamDeck.GetComponent<DeckController>().team) {
					case CardController.Teams.Boston:
						audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinBoston);
				   		break;
					case CardController.Teams.LosAngeles:
						audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinLA);
				   		break;
					case CardController.Teams.NewYork:
						audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinNewYork);
				   		break;
					case CardController.Teams.SanFrancisco:
						audioSource.GetComponent<Audio>().Play(Audio.Sounds.HumanWinSanFrancisco);
				   		break;
				}
			}
		}
		
		// Index of the game just finished: with wins at 2 and 1 it is 2.
		int gameIdx = player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon + player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon - 1;
		if (preseason) {
			player1SeasonScores[gameIdx] = player1Scoreboard.score;
			player2SeasonScores[gameIdx] = player2Scoreboard.score;
		} else {
			player1WorldSeriesScores[gameIdx] = player1Scoreboard.score;
			player2WorldSeriesScores[gameIdx] = player2Scoreboard.score;			
		}
		
		gameState = GameStates.Idle;

		// Setup buys if series not over
		if (player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon < 4 && player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon < 4) {
			OnDeckController homeOnDeck;
			OnDeckController visitorOnDeck;
			
			if (visitingTeam == Players.Player1) {
				homeOnDeck = player2OnDeckCard.GetComponent<OnDeckController>();
				visitorOnDeck = player1OnDeckCard.GetComponent<OnDeckController>();
			} else {
				homeOnDeck = player1OnDeckCard.GetComponent<OnDeckController>();
				visitorOnDeck = player2OnDeckCard.GetComponent<OnDeckController>();
			}
			
			if (visitorOnDeck.GetComponent<OnDeckController>().cardCount > 0) {
				activeTeam = visitingTeam;
				gameState = GameStates.VisitorDiscardOnDeck;
				GetComponent<SaveRestoreGame>().SaveGame();
				yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
				if (numPlayers == 2) {
		   			ShowActiveTeamCards(true);
		   		}
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));

				GetComponent<SaveRestoreGame>().SaveGame();

				if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && visitingTeam == Players.Player2) {
					yield return StartCoroutine(GetComponent<AI>().DiscardOnDeck());
				}
				
				GetComponent<SaveRestoreGame>().SaveGame();
			} else if (homeOnDeck.cardCount > 0) {
				activeTeam = homeTeam;
				gameState = GameStates.HomeDiscardOnDeck;
				GetComponent<SaveRestoreGame>().SaveGame();
				yield return StartCoroutine(DoTwoPlayerDeviceTransfer(false, true, null));
				if (numPlayers == 2) {
		   			ShowActiveTeamCards(true);
		   		}
				yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(activeTeam));
				if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloAI && homeTeam == Players.Player2) {
					yield return StartCoroutine(GetComponent<AI>().DiscardOnDeck());
				}
				
				GetComponent<SaveRestoreGame>().SaveGame();
			}
		}
	}

		
	/// <summary>
	/// In normal play with both hands empty it starts the visitor save. After a save (GameOver) it
	/// resolves the remaining hits, may credit a save, and then starts extra innings on a tie or
	/// ends the game. After an extra inning it only chooses between another inning and the end of
	/// the game.
	/// </summary>
	public IEnumerator CheckEndOfGame(bool saveSituation, bool visitorWinningBeforeSave, bool visitorTiedBeforeSave) {
		if (gameState == GameStates.NormalPlay && GetComponent<LayoutManager>().GetHand(Players.Player1).GetComponent<HandController>().cardCount == 0 && GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>().cardCount == 0) {
			yield return StartCoroutine(SetupForVisitorSave());			
		}
		else if (gameState == GameStates.GameOver) {
			print("Resolving Final Hits");
			yield return StartCoroutine(ResolveHits(activeTeam, null));
			print("Done resolving Final Hits");
			
			Debug.Log("SaveSituation = " + saveSituation);
			Debug.Log("visitorWinningBeforeSave = " + visitorWinningBeforeSave);
			Debug.Log("visitorTiedBeforeSave = " + visitorTiedBeforeSave);
			Debug.Log("visitorWinning = " + IsPlayerWinning(visitingTeam));
			Debug.Log("homeTeamNotWinning = " + !IsPlayerWinning(homeTeam));
						
			if (saveSituation) {
				// The save is credited when the visitor led before the save and still leads, or
				// was tied before and the home side is still not ahead.
				if ((visitorWinningBeforeSave && IsPlayerWinning(visitingTeam)) || (visitorTiedBeforeSave && !IsPlayerWinning(homeTeam))) {
					Debug.Log("Adding Save");
					AddSaveStat(visitingTeam);
				}
			}
			
			ScoreIndicatorController player1Scoreboard = player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>();
			ScoreIndicatorController player2Scoreboard = player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>();	   
			if (player1Scoreboard.score == player2Scoreboard.score) {
				yield return StartCoroutine(SetupForExtraInnings());
			} else {
				yield return StartCoroutine(DoEndOfGame());
			}
		}
		else if (gameState == GameStates.ExtraInningResolve) {
			ScoreIndicatorController player1Scoreboard = player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>();
			ScoreIndicatorController player2Scoreboard = player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>();		
			if (player1Scoreboard.score == player2Scoreboard.score) {
				yield return StartCoroutine(SetupForExtraInnings());
			} else {
				yield return StartCoroutine(DoEndOfGame());
			}				
	   }
	   yield return null;
	}
	
	/// <summary>
	/// Swaps current and previous state: with current A and previous B, the setter first records A
	/// as previous and then tmp writes A again, so the result is current B and previous A, and a
	/// second call restores A.
	/// </summary>
	public void RevertGameState() {
		GameStates tmp = gameState;
		gameState = previousGameState;
		previousGameState = tmp;
	}
	
	/// <summary>
	/// Finishes the active team's buy: purchases go into its deck, the minors pile is cleared and
	/// unbought buy-deck cards go to its dugout. After maxBuyRounds rounds a new game starts;
	/// otherwise SoloStandard buys again for the visitor and other modes pass to the other team.
	/// </summary>
	public void ProcessFreeAgentBuys() {
		SetGameObjects(activeTeam);
		purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController>().SendAllToPlayerDeck(activeDeck.GetComponent<DeckController>());
		sentToMinorsDeck.GetComponent<SentToMinorsDeckController>().Clear();
		GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().SendAllToDugout(activeDugout.GetComponent<DugoutController>());
		
		numBuyRounds++;
		if (numBuyRounds == maxBuyRounds) {
			StartCoroutine(StartNewMiniGame());
		} else {
			if (numPlayers == 1 && gameType == GameTypeButton.GameTypes.SoloStandard) {
				SetupForFreeAgentBuy(visitingTeam);
			} else {
				activeTeam = FlipTeam(activeTeam);
				SetupForFreeAgentBuy(activeTeam);
			}
		}
	}
	
	/// <summary>
	/// Passing sends the buy deck's cards to the active team's discards and starts the other team's
	/// buy.
	/// </summary>
	public void PassFreeAgentBuy() {
		GetComponent<LayoutManager>().GetFreeAgentBuyDeck().GetComponent<FreeAgentBuyDeckController>().SendAllToDiscards(activeDiscards.GetComponent<DiscardsController>());
		GameControlScript.Players nextTeam = GetComponent<GameControlScript>().FlipTeam(GetComponent<GameControlScript>().activeTeam);
		GetComponent<GameControlScript>().SetupForFreeAgentBuy(nextTeam);
	}
	
	/// <summary>
	/// Shows the active team's hand and on-deck card and hides the opponent's; the discards of both
	/// sides are shown only when showInPlay is true.
	/// </summary>
	public void ShowActiveTeamCards(bool showInPlay = true) {
		activeHand.GetComponent<HandController>().ShowHand(true);
		opponentHand.GetComponent<HandController>().ShowHand(false);
		activeOnDeckCard.GetComponent<OnDeckController>().ShowCard(true);
		opponentOnDeckCard.GetComponent<OnDeckController>().ShowCard(false);
		
		if (showInPlay) {
			activeDiscards.GetComponent<DiscardsController>().Show(true);
			opponentDiscards.GetComponent<DiscardsController>().Show(true);
		}
	}
	
	public void HideAllCards(bool hideInPlay) {
		activeHand.GetComponent<HandController>().ShowHand(false);
		opponentHand.GetComponent<HandController>().ShowHand(false);
		activeOnDeckCard.GetComponent<OnDeckController>().ShowCard(false);
		opponentOnDeckCard.GetComponent<OnDeckController>().ShowCard(false);
		
		if (hideInPlay) {
			activeDiscards.GetComponent<DiscardsController>().Show(false);
			opponentDiscards.GetComponent<DiscardsController>().Show(false);
		}
	}
	
	
	/// <summary>
	/// The team with fewer buy points in its discards buys first; on equal points the lower score
	/// goes first, and a full tie goes to Player2, e.g. 7 points each at 3-3.
	/// </summary>
	public GameControlScript.Players GetFirstRoundFreeAgentTeam() {
		Players who = Players.Player1;
		
		int player1DiscardBuyPoints = player1TeamDiscards.GetComponent<DiscardsController>().GetBuyPoints();
		int player2DiscardBuyPoints = player2TeamDiscards.GetComponent<DiscardsController>().GetBuyPoints();
		if (player1DiscardBuyPoints < player2DiscardBuyPoints) {
			who = Players.Player1;
		} else if (player2DiscardBuyPoints < player1DiscardBuyPoints) {
			who = Players.Player2;
		} else {
			int player1Score = player1TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score;
			int player2Score = player2TeamScoreIndicator.GetComponent<ScoreIndicatorController>().score;
			if (player1Score < player2Score) {
				who = Players.Player1;
			} else {
				who = Players.Player2;
			}
		}
		
		return who;
	}
	
	/// <summary>
	/// In a two-player game it hides the cards and waits frame by frame until other code moves
	/// gameState out of TwoPlayerDeviceTransfer. The setter leaves the pre-transfer state in
	/// previousGameState, and later code such as CheckEndOfGame reads gameState again, so whatever
	/// ends the wait decides the state play resumes in. In one-player games the loop exits at once
	/// unless the state is already the transfer state.
	/// </summary>
	public IEnumerator DoTwoPlayerDeviceTransfer(bool hideInPlayCards = false, bool hideCards = true, System.Action doAfter = null) {
		if (numPlayers == 2) {		
			if (hideCards) {
				HideAllCards(hideInPlayCards);			
			}
			
			gameState = GameStates.TwoPlayerDeviceTransfer;
		}

		while(gameState == GameStates.TwoPlayerDeviceTransfer) {
			yield return null;
		}
		
		if(doAfter != null) {
			doAfter();
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Only logs; it checks card 0 of each non-empty deck for being inactive and changes nothing.
	/// </summary>
	public void SanityCheck() {
		// Sanity Check - are all cards in deck activeInHeirarchy == true
		if (player1TeamDeck.GetComponent<DeckController>().cardCount > 0) {
			if (player1TeamDeck.GetComponent<DeckController>().cards[0].activeInHierarchy == false) {
				Debug.Log("Problem with player1 deck - card[0] is inactive");
			}
		}
		
		if (player2TeamDeck.GetComponent<DeckController>().cardCount > 0) {
			if (player2TeamDeck.GetComponent<DeckController>().cards[0].activeInHierarchy == false) {
				Debug.Log("Problem with player2 deck - card[0] is inactive");
			}
		}
	}
	
	
	/// <summary>
	/// Fast mode makes movement ten times quicker (1000 vs 100 for hand cards, 300 vs 30 for
	/// pawns). It is applied to every pawn of both sides but only to Player2's hand cards, skipping
	/// cards with no ObjectAnimator.
	/// </summary>
	public void ApplyAnimationSpeed(bool fastAnimations)
	{
		float handCardAnimationSpeed = 100.0f;
		float pawnAnimationSpeed = 30.0f;

		if (fastAnimations) {
			handCardAnimationSpeed = 1000.0f;
			pawnAnimationSpeed = 300.0f;
		}
		
		player1TeamFirstBasePawn.GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		player1TeamSecondBasePawn.GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		player1TeamThirdBasePawn.GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;

		HomePlatePawnController homePlatePawnController = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>();
		for(int idx = 0; idx < HomePlatePawnController.maxPawnCount; idx++) {
			homePlatePawnController.pawns[idx].GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		}

		player2TeamFirstBasePawn.GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		player2TeamSecondBasePawn.GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		player2TeamThirdBasePawn.GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		
		homePlatePawnController = player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>();
		for(int idx = 0; idx < HomePlatePawnController.maxPawnCount; idx++) {
			homePlatePawnController.pawns[idx].GetComponent<ObjectAnimator>().positionSpeed = pawnAnimationSpeed;
		}

		HandController handController2 = GetComponent<LayoutManager>().GetHand(Players.Player2).GetComponent<HandController>(); 
		for(int idx = 0; idx < HandController.maxHandSize; idx++) {
			if (handController2.cards[idx].GetComponent<ObjectAnimator>() != null) {
				handController2.cards[idx].GetComponent<ObjectAnimator>().positionSpeed = handCardAnimationSpeed;
			}
		}

	}

	
	/*************************************/
	/******START ALL START UP CODE********/ 
	/*************************************/
   // Use this for initialization
	void Start () {
		// Initialize array lists
		player1ImmediateActionNextAllCardIds = new ArrayList();
		player2ImmediateActionNextAllCardIds = new ArrayList();
		// Setup runs only in the "GamePlay" scene; the settings object comes from the main menu,
		// and if it is missing neither a new game nor a restore starts.
		if (SceneManager.GetActiveScene().name == "GamePlay") {
			previousGameState = GameStates.Idle;
			gameState = GameStates.Idle;

			// If Coming from Main Menu
			GameObject gameSettings = GameObject.Find("GameSettings");
			
			// Left in for debugging
			if (gameSettings != null) {
				print("Launch Type = " + gameSettings.GetComponent<GameSettings>().launchType);
				print("Number of players = " + gameSettings.GetComponent<GameSettings>().numPlayers);
				print("Game Type = " + gameSettings.GetComponent<GameSettings>().gameType);
				print("Player 1 Team = " + gameSettings.GetComponent<GameSettings>().player1team);
				print("Player 2 Team = " + gameSettings.GetComponent<GameSettings>().player2team);
				print("Num Buy Rounds  = " + gameSettings.GetComponent<GameSettings>().numBuyRounds);
				print("Skip Preseason = " + gameSettings.GetComponent<GameSettings>().skipPreseason);
				print("AI difficulty " + gameSettings.GetComponent<GameSettings>().aiDifficulty);
				print("Use Expansion 1 " + gameSettings.GetComponent<GameSettings>().expansion1Used);
				print("Use Expansion 2 " + gameSettings.GetComponent<GameSettings>().expansion2Used);
			}
			
			// Get expansion states
			useExpansion1 = false;
			useExpansion2 = false;
			
			if (gameSettings != null) {
				useExpansion1 = gameSettings.GetComponent<GameSettings>().expansion1Used;
				useExpansion2 = gameSettings.GetComponent<GameSettings>().expansion2Used;
			}
			
			// The free-agent hand limit depends only on whether an expansion is in use.
			if (useExpansion1 || useExpansion2) {
				Debug.Log("MaxHandSize set to 10.");
				GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 10;
			} else {
				Debug.Log("MaxHandSize set to 6.");
				GetComponent<LayoutManager>().GetFreeAgentHand().GetComponent<FreeAgentHandController>().maxHandSize = 6;
			}			

			// Start a new game from main menu and keep equipment settings
			if (gameSettings != null && gameSettings.GetComponent<GameSettings>().launchType == GameSettings.LaunchTypes.StartNew) {
				if (gameSettings != null) {
					numPlayers = gameSettings.GetComponent<GameSettings>().numPlayers;
				} else {
					numPlayers = 2;
				}
				
				if (gameSettings != null) {
					gameType = gameSettings.GetComponent<GameSettings>().gameType;
				} else {
					gameType = GameTypeButton.GameTypes.Hotseat;
				}
				
				if (gameSettings != null) {
					preGameBuyRounds = gameSettings.GetComponent<GameSettings>().numBuyRounds;
				} else {
					preGameBuyRounds = 0;
				}
													
				// The AI difficulty is read only for SoloAI games.
				if (gameType == GameTypeButton.GameTypes.SoloAI) {
					aiDifficulty = gameSettings.GetComponent<GameSettings>().aiDifficulty;
				}
									
				visitingTeam = Players.Player1;
				homeTeam = Players.Player2;
				activeTeam = visitingTeam;

				// A preseason is played only in two-player or SoloAI games, and only when the menu
				// did not ask to skip it.
				if (
					(numPlayers == 2 || gameType == GameTypeButton.GameTypes.SoloAI) 
					&& gameSettings != null && gameSettings.GetComponent<GameSettings>().skipPreseason == false
				) {
					preseason = true;
				}
				else {
					preseason = false;	
				}																			
				
				if (gameType == GameTypeButton.GameTypes.SoloAI) {
					GetComponent<AI>().CalculateCardValues();
				}

				// With buy rounds before the first game, the camera goes to the free agents and
				// the visitor buys first; otherwise the first game starts at once.
				if (preGameBuyRounds > 0) {
					maxBuyRounds = preGameBuyRounds;
				 	numBuyRounds = 0;
				 	mainCamera.GetComponent<CameraController>().ShowFreeAgent();
				 	SetupForFreeAgentBuy(visitingTeam);
				} else {
				 	StartCoroutine(StartNewMiniGame());
				}
			}
			// Restore a game you already had going
			else if (gameSettings != null && gameSettings.GetComponent<GameSettings>().launchType == GameSettings.LaunchTypes.Resume) {
				SaveRestoreGame saveRestoreGame = this.gameObject.GetComponent<SaveRestoreGame>(); 
				// A restored game loads its own state and skips the new-game setup; the AI card
				// values are recalculated after loading.
				saveRestoreGame.LoadGame();
				UpdateImmediateActionIndicators();
				
			    if (gameType == GameTypeButton.GameTypes.SoloAI) {
			    	GetComponent<AI>().CalculateCardValues();
			    }
			}
			// The stored preference is 0 for normal speed; any other value selects fast
			// animations.
			ApplyAnimationSpeed(PlayerPrefs.GetInt("fastAnimations", 0) == 0 ? false : true);
		}
	}
	/*************************************/
	/*******END ALL START UP CODE*********/
	/*************************************/  
  
	// Update is called once per frame
	void Update () {		
	}

}
