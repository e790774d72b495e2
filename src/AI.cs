/*
 * Plays the second player's side of a card-based baseball game for the computer. It reads the live
 * board (base and home-plate pawns, scoreboards, hands, discards and on-deck slots) into
 * PlayerPosition snapshots and runs them through Evaluation simulations. A cascade of selector
 * methods scans player 2's hand slot by slot, and each returns the first or best card that meets
 * its test. Public coroutines turn those choices into moves and show timed messages on
 * aiInfoPrompt: normal plays, pinch hitting, on-deck saves and discards, visitor saves and
 * free-agent trading. CalculateCardValues fills the per-card AI values in the card dictionary that
 * the value-based selectors compare, and Start caches the hand objects that almost every method
 * reads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sits on the same GameObject as GameControlScript, LayoutManager and PinchHitterPromptController,
/// because it reaches all three through this.GetComponent instead of through inspector fields.
/// </summary>
public class AI : MonoBehaviour
{
	/// <summary>
	/// There are eight probabilities, one for each combination of occupied bases from empty to
	/// loaded. They are public static and not readonly, so any code can overwrite them at runtime.
	/// </summary>
	public static float AI_K_PROB_BASES_EMPTY = 0.262f;
	public static float AI_K_PROB_RUNNER_FIRST = 0.219f;
	public static float AI_K_PROB_RUNNER_SECOND = 0.085f;
	public static float AI_K_PROB_RUNNER_THIRD = 0.037f;
	public static float AI_K_PROB_RUNNER_FIRST_AND_SECOND = 0.181f;
	public static float AI_K_PROB_RUNNER_FIRST_AND_THIRD = 0.095f;
	public static float AI_K_PROB_RUNNER_SECOND_AND_THIRD = 0.091f;
	public static float AI_K_PROB_BASES_LOADED = 0.043f;
	/// <summary>
	/// These are per-runner weights for first, second and third. The combined weights below are
	/// built from them.
	/// </summary>
	public static float AI_K_VALUE_RUNNER_FIRST = 0.125f;
	public static float AI_K_VALUE_RUNNER_SECOND = 0.375f;
	public static float AI_K_VALUE_RUNNER_THIRD = 0.500f;
	/// <summary>
	/// Each combination is the sum of its single-base weights, computed once when the type is
	/// initialized. For example, first and third is 0.125 + 0.500 = 0.625, and bases loaded is
	/// 0.125 + 0.375 + 0.500 = 1.0. Static initializers run in text order, so these sums must stay
	/// below the three single values they read. Changing a single value later does not update the
	/// sums.
	/// </summary>
	public static float AI_K_VALUE_RUNNER_FIRST_AND_SECOND = AI_K_VALUE_RUNNER_FIRST + AI_K_VALUE_RUNNER_SECOND;
	public static float AI_K_VALUE_RUNNER_FIRST_AND_THIRD = AI_K_VALUE_RUNNER_FIRST + AI_K_VALUE_RUNNER_THIRD;
	public static float AI_K_VALUE_RUNNER_SECOND_AND_THIRD = AI_K_VALUE_RUNNER_SECOND + AI_K_VALUE_RUNNER_THIRD;
	public static float AI_K_VALUE_RUNNER_BASES_LOADED = AI_K_VALUE_RUNNER_FIRST + AI_K_VALUE_RUNNER_SECOND + AI_K_VALUE_RUNNER_THIRD;

	/// <summary>
	/// These stay null until Start assigns them from LayoutManager, so no hand-reading method can
	/// run before Start.
	/// </summary>
	GameObject player2Hand;
	GameObject player1Hand;

	/// <summary>
	/// The free-agent market objects are also assigned in Start. The free-agent selectors and
	/// FreeAgentBuy read them.
	/// </summary>
	GameObject freeAgentHand;
	GameObject freeAgentBuyDeck;

	/// <summary>
	/// Player 2's discard pile. The cloning, teamwork and slider situation tests count its
	/// contents.
	/// </summary>
	public GameObject player2Discards;

	/// <summary>
	/// These are assigned in the inspector. The on-deck objects hold at most the cards their
	/// OnDeckController reports in cardCount, and only slot 0 is ever examined here.
	/// </summary>
	public GameObject player2Deck;
	public GameObject player2OnDeck;
	public GameObject player1OnDeck;
	public GameObject player2Dugout;

	public GameObject audioSource;
	public GameObject cardDictionary;

	/// <summary>
	/// A base counts as occupied when its pawn's PawnController is active and enabled. The
	/// home-plate object holds the pending batters, whose hit types are the team's threats.
	/// </summary>
	public GameObject player1TeamHomePlatePawns;
	public GameObject player1TeamThirdBasePawn;
	public GameObject player1TeamSecondBasePawn;
	public GameObject player1TeamFirstBasePawn;

	/// <summary>
	/// The top card of player 1's discard pile decides whether cancel-hit and quick-eye cards
	/// apply.
	/// </summary>
	public GameObject player1Discards;

	public GameObject player2TeamHomePlatePawns;
	public GameObject player2TeamThirdBasePawn;
	public GameObject player2TeamSecondBasePawn;
	public GameObject player2TeamFirstBasePawn;

	/// <summary>
	/// Every winning, losing and tied test compares the score fields of these two
	/// ScoreIndicatorController components.
	/// </summary>
	public GameObject player1Scoreboard;
	public GameObject player2Scoreboard;
	public GameObject cameraController;
	/// <summary>
	/// This is a panel with a child Text. Each coroutine sets the text, shows the panel, waits, and
	/// hides it again.
	/// </summary>
	public GameObject aiInfoPrompt;

	/// <summary>
	/// Returns true only when player 1's score is strictly higher. IsAiWinning and IsAiTied cover
	/// the other two outcomes, so exactly one of the three is true at any moment.
	/// </summary>
	public bool IsAiLosing()
	{
		bool playerLosing = false;
		if(player1Scoreboard.GetComponent<ScoreIndicatorController>().score > player2Scoreboard.GetComponent<ScoreIndicatorController>().score)
		{
			playerLosing = true;
		}

		return playerLosing;
	}


	/// <summary>
	/// Returns true only when player 2 strictly leads. A tie returns false.
	/// </summary>
	public bool IsAiWinning()
	{
		bool playerWinning = false;
		if(player1Scoreboard.GetComponent<ScoreIndicatorController>().score < player2Scoreboard.GetComponent<ScoreIndicatorController>().score)
		{
			playerWinning = true;
		}
		
		return playerWinning;
	}

	/// <summary>
	/// Returns true only on equal scores. This includes 0 to 0 before anyone has scored.
	/// </summary>
	public bool IsAiTied()
	{
		bool playerTied = false;
		if(player1Scoreboard.GetComponent<ScoreIndicatorController>().score == player2Scoreboard.GetComponent<ScoreIndicatorController>().score)
		{
			playerTied = true;
		}
		
		return playerTied;
	}

	/// <summary>
	/// Builds an Evaluation from the live board with Player2 as the side to act and lets it pick
	/// the clone target. The -1 start value is always replaced by whatever the Evaluation returns.
	/// </summary>
	public int GetBestCloneAction()
	{
		int bestCardId = -1;

		Evaluation evaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
		bestCardId = evaluation.GetBestCloneAction();

		return bestCardId;
	}

	/// <summary>
	/// Puts the card in player 2's batter slot and resolves only its immediate action, not its
	/// hits. The caller inspects the returned Evaluation, and no GameObject on the board is
	/// changed.
	/// </summary>
	Evaluation SimulateImmediateActionPlay(int cardId)
	{
		Evaluation evaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
		evaluation.player2Position.board.batter = new Batter(cardId, cardDictionary.GetComponent<CardDictionaryController>());
		evaluation.ResolveImmediateAction(cardId);
		return evaluation;
	}

	// Simulates playing the given card and returns the resulting Evaluation.
	Evaluation SimulateCardPlay(int cardId)
	{
		// Player 2's position is recorded as having just played this card, so the Evaluation can
		// tell which card triggered the play.
		Evaluation evaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
		evaluation.player2Position.lastCardPlayed = cardId;
		
		// The played card leaves the hand.
		ArrayList currentHandCards = new ArrayList(evaluation.player2Position.handCards);
		// ArrayList.Remove deletes only the first matching boxed int. A second copy of the same id
		// stays in the simulated hand, and an id that is not in the hand leaves it unchanged.
		currentHandCards.Remove(cardId);
		
		// ToArray(typeof(int)) turns the list back into an int array of the reduced length, which
		// PlayerPosition expects.
		evaluation.player2Position.handCards = (int[])currentHandCards.ToArray(typeof(int));
		// The card becomes the batter before PlayCard runs, so the simulated turn resolves this
		// card's threats and action.
		evaluation.player2Position.board.batter = new Batter(cardId, cardDictionary.GetComponent<CardDictionaryController>());
		evaluation.PlayCard();
		return evaluation;
	}

	// Builds the position of the given player from the current board.
	PlayerPosition GetPlayerPosition(GameControlScript.Players player)
	{
		PlayerPosition evalPosition = null;

		BaseRunner team1Base3 = null;
		BaseRunner team2Base3 = null;
		
		BaseRunner team1Base2 = null;
		BaseRunner team2Base2 = null;
		
		BaseRunner team1Base1 = null;
		BaseRunner team2Base1 = null;
		
		// Occupancy uses isActiveAndEnabled, which is true only when the pawn's GameObject is
		// active in the hierarchy and the PawnController component is enabled.
		if(player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			team1Base3 = new BaseRunner(player1TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);  
		}
		
		if(player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			team2Base3 = new BaseRunner(player2TeamThirdBasePawn.GetComponent<PawnController>().playerSpeed);
		}


		if(player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			team1Base2 = new BaseRunner(player1TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);     
		}
		
		if(player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			team2Base2 = new BaseRunner(player2TeamSecondBasePawn.GetComponent<PawnController>().playerSpeed);     
		}

		if(player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			team1Base1 = new BaseRunner(player1TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);       
		}
		
		if(player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			team2Base1 = new BaseRunner(player2TeamFirstBasePawn.GetComponent<PawnController>().playerSpeed);       
		}

		
		Batter team1Batter = null;
		Batter team2Batter = null;
		
		// The pawnCount guard keeps pawns[0] from being read when home plate is empty. The batter
		// takes the first pawn's speed and the full threat list.
		if(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			team1Batter = new Batter(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
		}
		
		if(player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			team2Batter = new Batter(player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[0].GetComponent<PawnController>().GetPlayerSpeed(), player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats());
		}


		// Any value other than Player1 falls through to the player 2 branch, so the method never
		// returns null.
		if(player == GameControlScript.Players.Player1)
		{
			evalPosition = new PlayerPosition(team1Base3, team1Base2, team1Base1, team1Batter, player1Scoreboard.GetComponent<ScoreIndicatorController>().score, player1Hand.GetComponent<HandController>().GetCards(), player1Discards.GetComponent<DiscardsController>().GetCards(), 
			                                  player1Discards.GetComponent<DiscardsController>().GetTopCardId(), player1OnDeck.GetComponent<OnDeckController>().GetCard(), cardDictionary.GetComponent<CardDictionaryController>());
		}
		else
		{
			evalPosition = new PlayerPosition(team2Base3, team2Base2, team2Base1, team2Batter, player2Scoreboard.GetComponent<ScoreIndicatorController>().score, player2Hand.GetComponent<HandController>().GetCards(), player2Discards.GetComponent<DiscardsController>().GetCards(), 
			                                  player2Discards.GetComponent<DiscardsController>().GetTopCardId(), player2OnDeck.GetComponent<OnDeckController>().GetCard(), cardDictionary.GetComponent<CardDictionaryController>());

		}

		return evalPosition;
	}


	/// <summary>
	/// Counts what a card carries: one per threat plus one if it has an immediate action. For
	/// example, a card with two threats and a defensive action scores 3. The buy-deck selectors use
	/// this count to break ties.
	/// </summary>
	int GetNumberOfCardItems(int cardId)
	{
		int numberOfItems = 0;

		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		numberOfItems += cardDictionary.GetThreats(cardId).Count;

		if(cardDictionary.GetImmediateActionType(cardId) != CardController.ImmediateActionType.None)
		{
			numberOfItems++;
		}

		return numberOfItems;
	}

	/// <summary>
	/// True only when second is the sole occupied base. A runner on first or third as well makes it
	/// false. A team value other than the two players also returns false.
	/// </summary>
	bool RunnerOnSecond(GameControlScript.Players team)
	{
		bool runnerOnSecond = false;
		if(team == GameControlScript.Players.Player2)
		{
			if(!player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && !player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				runnerOnSecond = true;
			}
		}
		else if(team == GameControlScript.Players.Player1)
		{
			if(!player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && !player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				runnerOnSecond = true;
			}
		}
		
		return runnerOnSecond;
	}
	
	/// <summary>
	/// True only when third is occupied and both first and second are empty.
	/// </summary>
	bool RunnerOnThird(GameControlScript.Players team)
	{
		bool runnerOnThird = false;
		if(team == GameControlScript.Players.Player2)
		{
			if(!player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && !player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				runnerOnThird = true;
			}
		}
		else if(team == GameControlScript.Players.Player1)
		{
			if(!player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && !player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				runnerOnThird = true;
			}
		}
		
		return runnerOnThird;
	}

	/// <summary>
	/// True only when second and third are occupied and first is empty. Loaded bases do not count.
	/// </summary>
	bool RunnersOnSecondAndThird(GameControlScript.Players team)
	{
		bool runnerOnSecondAndThird = false;
		if(team == GameControlScript.Players.Player2)
		{
			if(!player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				runnerOnSecondAndThird = true;
			}
		}
		else if(team == GameControlScript.Players.Player1)
		{
			if(!player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				runnerOnSecondAndThird = true;
			}
		}
		
		return runnerOnSecondAndThird;
	}

	/// <summary>
	/// Scans player 2's discard pile and stops at the first card that has any immediate action and
	/// that GameControlScript reports as useful with both flags set. An empty pile returns false.
	/// </summary>
	bool IsCloningSituation(int cardId)
	{
		bool cloningSituation = false;

		CardDictionaryController cardDict = cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discards = player2Discards.GetComponent<DiscardsController>();
		
		for(int i = 0; i < discards.cardCount && !cloningSituation; i++)
		{
			if(cardDict.GetImmediateActionType(discards.cards[i].GetComponent<DiscardsCardController>().cardId) != CardController.ImmediateActionType.None 
			   && this.GetComponent<GameControlScript>().IsImmediateActionUseful(discards.cards[i].GetComponent<DiscardsCardController>().cardId, true, true))
			{
				cloningSituation = true;
			}
		}

		return cloningSituation;
	}

	/// <summary>
	/// True when player 2's discards hold at least one card that GetNaturalCount(true) counts. The
	/// Debug.Log calls trace this decision in the console.
	/// </summary>
	bool IsTeamworkForEachSituation(int cardId)
	{
		bool teamworkForEachSituation = false;

		Debug.Log("Entering IsTeamworkForEachSituation()");

		DiscardsController discards = player2Discards.GetComponent<DiscardsController>();

		int naturalCount = discards.GetNaturalCount(true);
		Debug.Log("IsTeamworkForEachSituation() - natural count = " + naturalCount);
		
		if(naturalCount >= 1)
		{
			teamworkForEachSituation = true;
		}

		Debug.Log("IsTeamworkForEachSituation() returning " + teamworkForEachSituation);
		
		return teamworkForEachSituation;
	}

	/// <summary>
	/// Rally cards are judged worth playing whenever player 2 is behind, whatever is on the bases.
	/// </summary>
	bool IsRallySituation()
	{
		bool rallySituation = false;

		if(IsAiLosing())
		{
			rallySituation = true;
		}
		
		return rallySituation;
	}

	/// <summary>
	/// Needs player 2 behind and at least two cards in hand, so that another card remains after
	/// this one.
	/// </summary>
	bool IsRallyNextSituation()
	{
		bool rallyNextSituation = false;
		
		if(IsAiLosing() && player2Hand.GetComponent<HandController>().cardCount >= 2)
		{
			rallyNextSituation = true;
		}
		
		return rallyNextSituation;
	}

	/// <summary>
	/// Uses the same test as IsRallyNextSituation: behind and holding two or more cards.
	/// </summary>
	bool IsRallyAllNextSituation()
	{
		bool rallyAllNextSituation = false;
		
		if(IsAiLosing() && player2Hand.GetComponent<HandController>().cardCount >= 2)
		{
			rallyAllNextSituation = true;
		}
		
		return rallyAllNextSituation;
	}

	/// <summary>
	/// Counts naturals in player 2's own hand, not in the discards. Two or more are required.
	/// </summary>
	bool IsTeamworkNextSituation()
	{
		bool teamworkNextSituation = false;
		
		if(player2Hand.GetComponent<HandController>().GetNaturalCount() >= 2)
		{
			teamworkNextSituation = true;
		}
		
		return teamworkNextSituation;
	}

	/// <summary>
	/// Compares the naturals in player 2's discards with the card's own threshold. For example, a
	/// threshold of 3 with three naturals discarded passes, and two naturals fails.
	/// </summary>
	bool IsTeamworkThresholdSituation(int cardId)
	{
		bool teamworkThresholdSituation = false;
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		DiscardsController discards = player2Discards.GetComponent<DiscardsController>();
		
		int naturalCount = discards.GetNaturalCount(true);
		
		if(naturalCount >= cardDictionary.GetTeamworkThreshold(cardId))
		{
			teamworkThresholdSituation = true;
		}
		
		return teamworkThresholdSituation;
	}

	/// <summary>
	/// Needs more than one cyborg in player 2's discards, so a single cyborg is not enough.
	/// </summary>
	bool IsSliderSituation(int cardId)
	{
		bool sliderSituation = false;
		
		DiscardsController discards = player2Discards.GetComponent<DiscardsController>();
		
		if(discards.GetCyborgCount(true) > 1)
		{
			sliderSituation = true;
		}

		return sliderSituation;
	}

	/// <summary>
	/// Checks player 1's runners and passes if any occupied base holds a runner whose speed is in
	/// the card's pick-off list. Occupancy here uses activeInHierarchy on the pawn GameObject, not
	/// isActiveAndEnabled on the component.
	/// </summary>
	bool IsPickOffSituation(int cardId)
	{
		bool pickOffSituation = false;

		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		if((player1TeamThirdBasePawn.activeInHierarchy && cardDictionary.GetPickOffRunnerSpeeds(cardId).Contains(player1TeamThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) ||
		   (player1TeamSecondBasePawn.activeInHierarchy && cardDictionary.GetPickOffRunnerSpeeds(cardId).Contains(player1TeamSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) ||
		   (player1TeamFirstBasePawn.activeInHierarchy && cardDictionary.GetPickOffRunnerSpeeds(cardId).Contains(player1TeamFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed())))
		{
			pickOffSituation = true;
		}
		
		return pickOffSituation;
	}

	/// <summary>
	/// Needs three things: a top card on player 1's discard pile (an id of 0 is treated as none),
	/// that card's player type in this card's cancel list, and at least one pending threat at
	/// player 1's home plate.
	/// </summary>
	bool IsCancelHitsSituation(int cardId)
	{
		bool cancelHitsSituation = false;
		
		DiscardsController discards = player1Discards.GetComponent<DiscardsController>();
		
		int topCardId = discards.GetTopCardId();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		if(topCardId != 0 && cardDictionary.GetCancelHitsVersusTypes(cardId).Contains(cardDictionary.GetPlayerType(topCardId)) && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			cancelHitsSituation = true;
		}
		
		return cancelHitsSituation;
	}

	/// <summary>
	/// Passes whenever player 1 has any batter waiting at home plate.
	/// </summary>
	bool IsHitsMinusBaseSituation()
	{
		bool hitsMinusBaseSituation = false;
		
		if(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			hitsMinusBaseSituation = true;
		}
		
		return hitsMinusBaseSituation;
	}

	/// <summary>
	/// Passes if any of player 1's pending hits is a double, triple or home run. Otherwise, with
	/// fewer than three threats, it passes when player 1's runners sit on second only, third only,
	/// or second and third. For example, two singles with a runner on second alone pass, but two
	/// singles with runners on first and second fail.
	/// </summary>
	bool IsHitsToWalksSituation(int cardId)
	{
		bool hitsToWalksSituation = false;
		
		if(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			// The loop stops at the first extra-base hit because the flag appears in its
			// condition.
			for(int i = 0; i < player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount && !hitsToWalksSituation; i++)
			{
				if(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i].GetComponent<PawnController>().GetHitType() == CardController.HitTypes.Double ||
				   player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i].GetComponent<PawnController>().GetHitType() == CardController.HitTypes.Triple ||
				   player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i].GetComponent<PawnController>().GetHitType() == CardController.HitTypes.HomeRun)
				{
					hitsToWalksSituation = true;
				}
			}

			if(!hitsToWalksSituation && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount < 3)
			{
				if(RunnerOnSecond(GameControlScript.Players.Player1) || RunnerOnThird(GameControlScript.Players.Player1) || RunnersOnSecondAndThird(GameControlScript.Players.Player1))
				{
					hitsToWalksSituation = true;
				}
			}
		}

		return hitsToWalksSituation;
	}

	/// <summary>
	/// Hold cards are considered only when player 2 trails and player 1 has hits pending.
	/// </summary>
	bool IsHoldSituation()
	{
		bool holdSituation = false;
		
		if(IsAiLosing() && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			holdSituation = true;
		}
		
		return holdSituation;
	}

	/// <summary>
	/// Closer cards are considered only when player 2 leads and player 1 has hits pending.
	/// </summary>
	bool IsCloserSituation()
	{
		bool closerSituation = false;
		
		if(IsAiWinning() && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			closerSituation = true;
		}

		return closerSituation;
	}

	/// <summary>
	/// A runner with a listed speed qualifies only when the base ahead is free. Third always
	/// qualifies, second needs third empty, and first needs second empty. For example, with a
	/// listed speed on first and a runner on second, first does not qualify.
	/// </summary>
	bool IsStolenBaseSituation(int cardId)
	{
		bool stolenBaseSituation = false;

		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		if((player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionary.GetStolenBaseRunnerSpeeds(cardId).Contains(player2TeamThirdBasePawn.GetComponent<PawnController>().GetPlayerSpeed())) ||
		   (player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionary.GetStolenBaseRunnerSpeeds(cardId).Contains(player2TeamSecondBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled) ||
		   (player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && cardDictionary.GetStolenBaseRunnerSpeeds(cardId).Contains(player2TeamFirstBasePawn.GetComponent<PawnController>().GetPlayerSpeed()) && !player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled))
		{
			stolenBaseSituation = true;
		}

		return stolenBaseSituation;
	}

	/// <summary>
	/// Passes when player 1's top discard has a player type that is in this card's quick-eye list.
	/// An empty pile (top id 0) never passes.
	/// </summary>
	bool IsQuickEyeSituation(int cardId)
	{
		bool quickEyeSituation = false;
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		DiscardsController discards = player1Discards.GetComponent<DiscardsController>();
		
		int topCardId = discards.GetTopCardId();
		
		if(topCardId != 0 && cardDictionary.GetQuickEyeHitAgainst(cardId).Contains(cardDictionary.GetPlayerType(topCardId)))
		{
			quickEyeSituation = true;
		}

		return quickEyeSituation;
	}

	/// <summary>
	/// Clutch applies when player 2 has a runner on second or third. A runner on first alone does
	/// not count.
	/// </summary>
	bool IsClutchSituation()
	{
		bool clutchSituation = false;
		
		if(player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled || player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
		{
			clutchSituation = true;
		}

		return clutchSituation;
	}

	/// <summary>
	/// Returns the first hand card that both threatens hits and carries a defensive action other
	/// than Closer or Hold. DoublePlay and Pickoff cards must also pass IsPickOffSituation, and
	/// other defensive kinds are accepted outright. Returns null if none match.
	/// </summary>
	HandCardController GetFirstCardWithOffenseAndDefense()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		// Every selector walks all maxHandSize slots and skips inactive ones, because an empty
		// slot stays in the array as a disabled card.
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.GetThreats(cardId).Count > 0 && cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) != CardController.DefensiveImmediateActionType.Closer && cardDictionary.GetDefensiveImmediateActionType(cardId) != CardController.DefensiveImmediateActionType.Hold)
				{
					if(cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.DoublePlay || cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Pickoff)
					{
						if(IsPickOffSituation(cardId))
						{
							found = true;
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
					else
					{
						found = true;
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// Tries each threat card as player 2's batter in a fresh Evaluation, resolves only the hits,
	/// and accepts the first card whose simulated runs exceed player 2's current score. That means
	/// the card must produce at least one run.
	/// </summary>
	HandCardController GetFirstCardWhichScores()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.GetThreats(cardId).Count > 0)
				{
					// A new position is built for each candidate, so the batter set for one card
					// cannot leak into the next simulation.
					PlayerPosition player2Position = GetPlayerPosition(GameControlScript.Players.Player2);
					player2Position.board.batter = new Batter(cardId, cardDictionary.GetComponent<CardDictionaryController>());
				
					// Player1 is passed as the Evaluation's side argument here, unlike the other
					// simulations in this class, which pass Player2.
					Evaluation evaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), player2Position, GameControlScript.Players.Player1, cardDictionary.GetComponent<CardDictionaryController>());
					
					evaluation.ResolveHits();
					
					if(evaluation.player2Position.runs > player2Scoreboard.GetComponent<ScoreIndicatorController>().score)
					{
						found = true;
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// Picks the card with the most threats. The comparison is strict, so on a tie the earliest
	/// slot wins. Cards with no threats are never chosen, and the method returns null if no card
	/// has any.
	/// </summary>
	HandCardController GetCardWithMostThreats()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		int threatCount = -1;
		
		for(int i = 0; i < HandController.maxHandSize; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.GetThreats(cardId).Count > 0)
				{
					if(cardDictionary.GetThreats(cardId).Count > threatCount)
					{
						threatCount = cardDictionary.GetThreats(cardId).Count;
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// The first defensive immediate-action card that carries no hits at all.
	/// </summary>
	HandCardController GetFirstDefensiveImmActionCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;

				if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetThreats(cardId).Count == 0)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// The first card in hand that the dictionary marks as a pinch hitter.
	/// </summary>
	HandCardController GetFirstPinchHittableCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.IsPinchHitter(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// Picks the pinch hitter with the lowest AI total value. The 999.9 starting point lets any
	/// realistic value win the first comparison, and on equal values the earlier slot is kept.
	/// </summary>
	HandCardController GetBestPinchHittableCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		float lowestValue = 999.9f;
		
		for(int i = 0; i < HandController.maxHandSize; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.IsPinchHitter(cardId) && cardDictionary.GetAiTotalValue(cardId) < lowestValue)
				{
					card = hand.cards[i].GetComponent<HandCardController>();
					lowestValue = cardDictionary.GetAiTotalValue(cardId);
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// The first card with at least one threatened hit, whatever its immediate action.
	/// </summary>
	HandCardController GetFirstCardWithThreatenedHits()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.GetThreats(cardId).Count > 0)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// The first pure HitsToWalks card, meaning defensive and with no threats of its own.
	/// </summary>
	HandCardController GetFirstAllHitsToWalksCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;

				if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.HitsToWalks && cardDictionary.GetThreats(cardId).Count == 0)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, a card qualifies either as a CancelHits card that
	/// cancels at least numHitsToCancel hits against all three types, or as any Closer card. Both
	/// kinds must carry no threats. For example, with numHitsToCancel 2, a CancelHits card that
	/// cancels one hit is rejected, but a Closer is accepted.
	/// </summary>
	HandCardController GetFirstCancelHitCard(int numHitsToCancel)
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;

				if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive)
				{
					if(cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) >= numHitsToCancel && cardDictionary.GetCancelHitsVersusTypes(cardId).Count == 3 ||
						cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer)
					{
						if(cardDictionary.GetThreats(cardId).Count == 0)
						{
							found = true;
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// Ranks cancel-type defensive cards in tiers and picks the highest AI value inside the first
	/// tier that yields a card. The tier order depends on whether player 1 has more than one
	/// threat. A card whose AI value is 0 or less is never chosen because highestValue starts at 0.
	/// </summary>
	HandCardController GetBestCancelHitCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		// The top discard is read once. Its player type is matched against the cancel lists in
		// both tier orders.
		int topCardId = player1Discards.GetComponent<DiscardsController>().GetTopCardId();

		// With several threats, the order is the 99-cancel card matching the top discard's type,
		// then a Closer while winning or Hold while losing, then a 2-hit all-type cancel, then a
		// 1-hit all-type cancel.
		if(ThreatCount(GameControlScript.Players.Player1) > 1)
		{
			float highestValue = 0;
			
			for(int i = 0; i < HandController.maxHandSize; i++)
			{
				if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
				{
					int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
					
					if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) == 99 && cardDictionary.GetCancelHitsVersusTypes(cardId).Contains(cardDictionary.GetPlayerType(topCardId)) &&
					   cardDictionary.GetAiTotalValue(cardId) > highestValue)
					{
						highestValue = cardDictionary.GetAiTotalValue(cardId);
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
			}

			// Each later tier runs only while nothing has been chosen, so an earlier tier's pick
			// is never replaced. highestValue carries over between tiers but is only raised when a
			// card is accepted.
			if(card == null)
			{
				for(int i = 0; i < HandController.maxHandSize; i++)
				{
					if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
					{
						int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
						
						if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && ((cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer && this.GetComponent<GameControlScript>().IsPlayerWinning(GameControlScript.Players.Player2)) ||
						   (cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Hold && this.GetComponent<GameControlScript>().IsPlayerLosing(GameControlScript.Players.Player2)))
						   && cardDictionary.GetAiTotalValue(cardId) > highestValue)
						{
							highestValue = cardDictionary.GetAiTotalValue(cardId);
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}

			if(card == null)
			{
				for(int i = 0; i < HandController.maxHandSize; i++)
				{
					if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
					{
						int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
						
						if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) == 2 && cardDictionary.GetCancelHitsVersusTypes(cardId).Count == 3 &&
						   cardDictionary.GetAiTotalValue(cardId) > highestValue)
						{
							highestValue = cardDictionary.GetAiTotalValue(cardId);
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}

			if(card == null)
			{
				for(int i = 0; i < HandController.maxHandSize; i++)
				{
					if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
					{
						int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
						
						if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) == 1 && cardDictionary.GetCancelHitsVersusTypes(cardId).Count == 3 &&
						   cardDictionary.GetAiTotalValue(cardId) > highestValue)
						{
							highestValue = cardDictionary.GetAiTotalValue(cardId);
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
		}
		else
		{
			// With at most one threat, the order is a 1-hit all-type cancel first, then the
			// 99-cancel matching the top discard's type, then Closer or Hold, and then a 2-hit
			// all-type cancel.
			float highestValue = 0;
			
			for(int i = 0; i < HandController.maxHandSize; i++)
			{
				if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
				{
					int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
					
					if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) == 1 && cardDictionary.GetCancelHitsVersusTypes(cardId).Count == 3 &&
					   cardDictionary.GetAiTotalValue(cardId) > highestValue)
					{
						highestValue = cardDictionary.GetAiTotalValue(cardId);
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
			}

			if(card == null)
			{
				for(int i = 0; i < HandController.maxHandSize; i++)
				{
					if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
					{
						int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
						
						if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) == 99 && cardDictionary.GetCancelHitsVersusTypes(cardId).Contains(cardDictionary.GetPlayerType(topCardId)) &&
						   cardDictionary.GetAiTotalValue(cardId) > highestValue)
						{
							highestValue = cardDictionary.GetAiTotalValue(cardId);
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}

			if(card == null)
			{
				for(int i = 0; i < HandController.maxHandSize; i++)
				{
					if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
					{
						int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
						
						if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && ((cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer && this.GetComponent<GameControlScript>().IsPlayerWinning(GameControlScript.Players.Player2)) ||
						   (cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Hold && this.GetComponent<GameControlScript>().IsPlayerLosing(GameControlScript.Players.Player2)))
						   && cardDictionary.GetAiTotalValue(cardId) > highestValue)
						{
							highestValue = cardDictionary.GetAiTotalValue(cardId);
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
			
			if(card == null)
			{
				for(int i = 0; i < HandController.maxHandSize; i++)
				{
					if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
					{
						int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
						
						if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && cardDictionary.GetNumHitsToCancel(cardId) == 2 && cardDictionary.GetCancelHitsVersusTypes(cardId).Count == 3 &&
						   cardDictionary.GetAiTotalValue(cardId) > highestValue)
						{
							highestValue = cardDictionary.GetAiTotalValue(cardId);
							card = hand.cards[i].GetComponent<HandCardController>();
						}
					}
				}
			}
		}


		return card;
	}

	/// <summary>
	/// The first offensive Leadoff card in hand.
	/// </summary>
	HandCardController GetFirstLeadoffCard()
	{
		HandCardController card = null;

		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;

				if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Leadoff)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}

		return card;
	}
	
	/// <summary>
	/// The Leadoff card with the highest AI value. Values of 0 or below never qualify.
	/// </summary>
	HandCardController GetBestLeadoffCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		float highestValue = 0;
		
		for(int i = 0; i < HandController.maxHandSize; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;
				
				if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Leadoff &&
				   cardDictionary.GetAiTotalValue(cardId) > highestValue)
				{
					highestValue = cardDictionary.GetAiTotalValue(cardId);
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return card;
	}
	
	/// <summary>
	/// The first active slot, whatever the card is. This is the last-resort choice and returns null
	/// only when the hand is empty.
	/// </summary>
	HandCardController GetFirstCard()
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				found = true;
				card = hand.cards[i].GetComponent<HandCardController>();
			}
		}

		return card;
	}

	/// <summary>
	/// Finds player 1's biggest pending hit by sorting the home-plate pawns' hit types with
	/// ReverseComparer and reading back the threat for the pawn the sort places first. Returns None
	/// when no pawn is waiting.
	/// </summary>
	public CardController.HitTypes GetBiggestPlayerThreat()
	{
		CardController.HitTypes playerThreat = CardController.HitTypes.None;

		if(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
		{
			// Both arrays have maxPawnCount slots. Slots past pawnCount keep the value 0 and index
			// 0, and they take part in the sort.
			int[] highestPlayerHitValues = new int[HomePlatePawnController.maxPawnCount];
			int[] originalIndices = new int[HomePlatePawnController.maxPawnCount];
			
			for(int i = 0; i < player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount; i++)
			{
				GameObject pawn = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawns[i];
				highestPlayerHitValues[i] = ((int)pawn.GetComponent<PawnController>().hitType);
				originalIndices[i] = i;
			}
			
			System.Collections.IComparer myComparer = new ReverseComparer();
			// Array.Sort with a keys array and an items array reorders originalIndices in step
			// with the hit values, so each index keeps pointing at its pawn.
			System.Array.Sort(highestPlayerHitValues, originalIndices, myComparer);
			
			// The index from the pawns array reads GetThreats(), so the threat list and the pawns
			// array must list batters in the same order.
			playerThreat = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().GetThreats()[originalIndices[0]];
		}

		return playerThreat;
	}

	/// <summary>
	/// Walks the hand in slot order and returns the first card whose effect applies right now.
	/// Plain hitters with no action are taken at once, and each immediate action must pass its
	/// matching situation test. A card that fails every branch is skipped. Leadoff cards are always
	/// passed over here. With avoidInefficientPlays set, some weak plays are skipped first.
	/// </summary>
	HandCardController GetFirstFullyUsableCard(bool avoidInefficientPlays)
	{
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();
		
		bool found = false;
		
		for(int i = 0; i < HandController.maxHandSize && !found; i++)
		{
			if(hand.cards[i].GetComponent<HandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<HandCardController>().cardId;

				// With the flag set and player 2's bases empty, a card whose first threat is a
				// home run is skipped. The same card is accepted once any runner is on base.
				if(avoidInefficientPlays && !player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled && !player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled && !player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled &&
				   cardDictionary.GetThreats(cardId).Count > 0 && (CardController.HitTypes)cardDictionary.GetThreats(cardId)[0] == CardController.HitTypes.HomeRun)
				{
					Debug.Log("Ignoring bases empty home run.");
				}
				else if(avoidInefficientPlays && cardDictionary.IsPinchHitter(cardId) && hand.cardCount >= 5)
				{
					Debug.Log("Ignoring pinch hittable card.");
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.None)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Clutch && IsClutchSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Leadoff)
				{
					// Setting found to false keeps the loop going, so a Leadoff card is never
					// returned by this method.
					found = false;
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.QuickEye && IsQuickEyeSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.StolenBase && IsStolenBaseSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Cloning && IsCloningSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Gambler)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Replace)
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.TeamworkForEach && IsTeamworkForEachSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.TeamworkThreshold && IsTeamworkThresholdSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Rally && IsRallySituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.RallyNext && IsRallyNextSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.RallyAllNext && IsRallyAllNextSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.TeamworkNext && IsTeamworkNextSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.CancelHits && IsCancelHitsSituation(cardId))
				{
					// When the biggest pending threat is only a single, a cancel-hit card is held
					// back. It is accepted against a double or bigger.
					if(avoidInefficientPlays && GetBiggestPlayerThreat() == CardController.HitTypes.Single)
					{
						Debug.Log("Ignoring Cancel Hit against one or many singles.");
					}
					else
					{
						found = true;
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && (cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.DoublePlay || cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Pickoff) && IsPickOffSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.HitsMinusBase && IsHitsMinusBaseSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.HitsToWalks && IsHitsToWalksSituation(cardId))
				{
					// A HitsToWalks card is held back when player 1 has at most one batter
					// pending.
					if(avoidInefficientPlays && player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount <= 1)
					{
						Debug.Log("Ignoring hits minus one against only one threat.");
					}
					else
					{
						found = true;
						card = hand.cards[i].GetComponent<HandCardController>();
					}
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Slider && IsSliderSituation(cardId))
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}				
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Hold && IsHoldSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
				else if(cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive && cardDictionary.GetDefensiveImmediateActionType(cardId) == CardController.DefensiveImmediateActionType.Closer && IsCloserSituation())
				{
					found = true;
					card = hand.cards[i].GetComponent<HandCardController>();
				}
			}
		}
		
		return card;
	}

	/// <summary>
	/// Among the free agents player 2 can afford (cost at most buyPoints), this picks the highest
	/// AI total value and breaks ties on the higher GetValue. bestAiValue starts at 0 and bestValue
	/// at -1, so a card worth exactly 0 can still win through the tie-break, but a negative AI
	/// value never does.
	/// </summary>
	FreeAgentHandCardController GetBestFreeAgent(int buyPoints)
	{
		FreeAgentHandCardController chosenCard = null;
		
		FreeAgentHandController hand = freeAgentHand.GetComponent<FreeAgentHandController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		float bestAiValue = 0;
		int bestValue = -1;

		for(int i = 0; i < freeAgentHand.GetComponent<FreeAgentHandController>().maxHandSize; i++)
		{
			if(hand.cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<FreeAgentHandCardController>().cardId;

				if(cardDictionary.GetCost(cardId) <= buyPoints)
				{
					if(cardDictionary.GetAiTotalValue(cardId) > bestAiValue || (cardDictionary.GetAiTotalValue(cardId) == bestAiValue && cardDictionary.GetValue(cardId) > bestValue))
					{
						bestAiValue = cardDictionary.GetAiTotalValue(cardId);
						bestValue = cardDictionary.GetValue(cardId);
						chosenCard = hand.cards[i].GetComponent<FreeAgentHandCardController>();
					}
				}
			}
		}
		
		return chosenCard;
	}

	/// <summary>
	/// Picks the most expensive affordable free agent and breaks ties on the higher value. The -1
	/// starting cost lets any affordable card, even one costing 0, win the first comparison.
	/// </summary>
	FreeAgentHandCardController GetHighestValueFreeAgent(int buyPoints)
	{
		FreeAgentHandCardController chosenCard = null;
		
		FreeAgentHandController hand = freeAgentHand.GetComponent<FreeAgentHandController>();

		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		int bestCost = -1;
		int bestValue = -1;

		for(int i = 0; i < freeAgentHand.GetComponent<FreeAgentHandController>().maxHandSize; i++)
		{
			if(hand.cards[i].GetComponent<FreeAgentHandCardController>().isActiveAndEnabled)
			{
				int cardId = hand.cards[i].GetComponent<FreeAgentHandCardController>().cardId;

				if(cardDictionary.GetCost(cardId) <= buyPoints)
				{
					if(cardDictionary.GetCost(cardId) > bestCost || (cardDictionary.GetCost(cardId) == bestCost && cardDictionary.GetValue(cardId) > bestValue))
					{
						bestCost = cardDictionary.GetCost(cardId);
						bestValue = cardDictionary.GetValue(cardId);
						chosenCard = hand.cards[i].GetComponent<FreeAgentHandCardController>();
					}
				}
			}
		}
		
		return chosenCard;
	}

	/// <summary>
	/// Chooses a buy-deck card to send down by the lowest value plus cost, and breaks ties on fewer
	/// items. For example, value 3 with cost 2 and value 2 with cost 3 both total 5, so the card
	/// with fewer threats and actions goes.
	/// </summary>
	FreeAgentBuyDeckCardController GetLowestValuePlayerInBuyDeck()
	{
		FreeAgentBuyDeckCardController chosenCard = null;
		
		FreeAgentBuyDeckController buyDeck = freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		// The first pass only records whether any card from a team other than FreeAgents is still
		// in the buy deck. While one is, FreeAgents-team cards are excluded in the second pass.
		bool haveOriginalMember = false;
		for(int i = 0; i < buyDeck.maxHandSize && !haveOriginalMember; i++)
		{
			if(buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled)
			{
				int cardId = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;

				if(cardDictionary.GetTeamId(cardId) != CardController.Teams.FreeAgents)
				{
					haveOriginalMember = true;
				}
			}
		}

		int bestValue = 9999;
		int bestItems = 9999;

		for(int i = 0; i < buyDeck.maxHandSize; i++)
		{
			if(buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled)
			{
				int cardId = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;

				print("Evaluating player " + cardDictionary.GetPlayerName(cardId));
				if(!haveOriginalMember || cardDictionary.GetTeamId(cardId) != CardController.Teams.FreeAgents)
				{
					print("Value is " + (cardDictionary.GetValue(cardId) + cardDictionary.GetCost(cardId)));
					if(cardDictionary.GetValue(cardId) + cardDictionary.GetCost(cardId) < bestValue || (cardDictionary.GetValue(cardId) + cardDictionary.GetCost(cardId) == bestValue && GetNumberOfCardItems(cardId) < bestItems))
					{
						bestValue = cardDictionary.GetValue(cardId) + cardDictionary.GetCost(cardId);
						bestItems = GetNumberOfCardItems(cardId);
						print("Accepted - Best current player to be sent down. ");
						chosenCard = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>();
					}
					else
					{
						print("Rejected - Value not <  " + bestValue);
					}
				}
				else
				{
					print("Free Agent Off limits when original team members still exist.");
				}
			}
		}
		
		return chosenCard;
	}

	/// <summary>
	/// Chooses the buy-deck card with the lowest AI total value whose revenue value is at most
	/// valueTarget, and breaks ties on fewer items. If that restricted search finds nothing, it
	/// repeats the search without the value limit. The FreeAgents exclusion from
	/// GetLowestValuePlayerInBuyDeck applies to both passes.
	/// </summary>
	FreeAgentBuyDeckCardController GetWorstPlayerInBuyDeck(float valueTarget)
	{
		FreeAgentBuyDeckCardController chosenCard = null;
		
		FreeAgentBuyDeckController buyDeck = freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>();
		
		CardDictionaryController cardDictionary = this.cardDictionary.GetComponent<CardDictionaryController>();

		bool haveOriginalMember = false;
		for(int i = 0; i < buyDeck.maxHandSize && !haveOriginalMember; i++)
		{
			if(buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled)
			{
				int cardId = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
				
				if(cardDictionary.GetTeamId(cardId) != CardController.Teams.FreeAgents)
				{
					haveOriginalMember = true;
				}
			}
		}
		
		float bestValue = 9999.9f;
		int bestItems = 9999;

		// The restricted pass is skipped when player 1's games-won indicator shows exactly 3 and
		// the target is zero or more. A negative target always runs it.
		if(this.GetComponent<GameControlScript>().player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript>().gamesWon != 3 || valueTarget < 0)
		{
			for(int i = 0; i < buyDeck.maxHandSize; i++)
			{
				if(buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled)
				{
					int cardId = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
					
					print("Evaluating player " + cardDictionary.GetPlayerName(cardId));
					
					if(cardDictionary.GetValue(cardId) <= valueTarget)
					{
						if(!haveOriginalMember || cardDictionary.GetTeamId(cardId) != CardController.Teams.FreeAgents)
						{
							print("Value is " + cardDictionary.GetAiTotalValue(cardId));
							if(cardDictionary.GetAiTotalValue(cardId) < bestValue || (cardDictionary.GetAiTotalValue(cardId) == bestValue && GetNumberOfCardItems(cardId) < bestItems))
							{
								bestValue = cardDictionary.GetAiTotalValue(cardId);
								bestItems = GetNumberOfCardItems(cardId);
								print("Accepted - Best current player to be sent down. ");
								chosenCard = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>();
							}
							else
							{
								print("Rejected - Value not <  " + bestValue);
							}
						}
						else
						{
							print("Free Agent Off limits when original team members still exist.");
						}
					}
					else
					{
						print("Player ignored - Value of: " + cardDictionary.GetValue(cardId) + " is greater than target revenue value: " + valueTarget);
					}
				}
			}
		}

		// If no player found to respect revenue goal then perform again without restriction.
		if(chosenCard == null)
		{
			print("No player found which can respect revenue limits. Redoing check search without.");
			
			// The best-so-far trackers are reset so the unrestricted pass compares from scratch.
			bestValue = 9999.9f;
			bestItems = 9999;
			
			for(int i = 0; i < buyDeck.maxHandSize; i++)
			{
				if(buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().isActiveAndEnabled)
				{
					int cardId = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>().cardId;
					
					print("Evaluating player " + cardDictionary.GetPlayerName(cardId));
					
					if(!haveOriginalMember || cardDictionary.GetTeamId(cardId) != CardController.Teams.FreeAgents)
					{
						print("Value is " + cardDictionary.GetAiTotalValue(cardId));
						if(cardDictionary.GetAiTotalValue(cardId) < bestValue || (cardDictionary.GetAiTotalValue(cardId) == bestValue && GetNumberOfCardItems(cardId) < bestItems))
						{
							bestValue = cardDictionary.GetAiTotalValue(cardId);
							bestItems = GetNumberOfCardItems(cardId);
							print("Accepted - Best current player to be sent down. ");
							chosenCard = buyDeck.cards[i].GetComponent<FreeAgentBuyDeckCardController>();
						}
						else
						{
							print("Rejected - Value not <  " + bestValue);
						}
					}
					else
					{
						print("Free Agent Off limits when original team members still exist.");
					}
				}
			}
		}
		
		return chosenCard;
	}

	/// <summary>
	/// Gets the plan from GetBestNormalPlay and carries it out. A normal play goes straight to the
	/// hand. Each pinch-hit plan first shows a message for two seconds, then calls
	/// AIPlayCardForPinchHitter with false to take the replacement from the deck or true to use the
	/// on-deck card. Each yield return StartCoroutine waits until the nested coroutine finishes.
	/// </summary>
	public IEnumerator PlayCard()
	{
		HandController hand = player2Hand.GetComponent<HandController>();
		
		AIBestPlay aiBestPlay = GetBestNormalPlay();
		
		switch(aiBestPlay.strategy)
		{
		case AIBestPlay.Strategies.NormalPlay:
			yield return StartCoroutine(hand.AIPlayCard(aiBestPlay.card));
			break;
		case AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense:

			// Outside the two extra-inning states, the offense message uses a longer wording.
			if(this.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningHome && this.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.ExtraInningVisitor)
			{
				aiInfoPrompt.GetComponentInChildren<Text>().text = "It's starting to look pretty bad out there. I'm bringing in a pinch hitter. ";
			}
			else
			{
				aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm bringing in a pinch hitter. ";
			}
			
			aiInfoPrompt.gameObject.SetActive(true);
			
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			yield return StartCoroutine(hand.AIPlayCardForPinchHitter(aiBestPlay.card, false));
			break;
		case AIBestPlay.Strategies.PinchHitToDeckDefendLead:
			aiInfoPrompt.gameObject.SetActive(true);
			
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm going to try to protect this lead. I'm bringing in a pinch hitter. ";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			yield return StartCoroutine(hand.AIPlayCardForPinchHitter(aiBestPlay.card, false));
			break;
		case AIBestPlay.Strategies.PinchHitToOnDeck:
			aiInfoPrompt.gameObject.SetActive(true);
			
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm going to try to protect this lead. I'm bringing in a pinch hitter. ";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);			

			yield return StartCoroutine(hand.AIPlayCardForPinchHitter(aiBestPlay.card, true));
			break;
		}

		// The prompt is hidden again after every branch, including a normal play that never showed
		// it.
		aiInfoPrompt.gameObject.SetActive(false);
	}

	/// <summary>
	/// Decides which hand card, if any, to save to the on-deck slot. The preference order is a
	/// cancel-two-or-Closer card, then an all-hits-to-walks card, then a cancel-one-or-Closer card,
	/// then any pure defensive card. If none exists, the placement is declined through
	/// PinchHitterPromptController after a two-second message.
	/// </summary>
	public IEnumerator ChoosePinchHitter()
	{
		print("Entering ChoosePinchHitter()");
		aiInfoPrompt.gameObject.SetActive(true);
		
		aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm deciding whether to save an On Deck player.";
		yield return new WaitForSeconds(2.0f);
		
		HandCardController card = null;
		
		HandController hand = player2Hand.GetComponent<HandController>();

		card = GetFirstCancelHitCard(2);
		
		if(card == null)
			card = GetFirstAllHitsToWalksCard();
		
		if(card == null)
			card = GetFirstCancelHitCard(1);
		
		if(card == null)
			card = GetFirstDefensiveImmActionCard();

		if(card != null)
		{
			aiInfoPrompt.gameObject.SetActive(false);
			yield return StartCoroutine(hand.AISaveOnDeckCard(card));
		}
		else
		{
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm not using an On Deck player in this game.";
		
			yield return new WaitForSeconds(2.0f);
		
			this.GetComponent<PinchHitterPromptController>().RefusePinchHitterPlacement();
		
			// Yielding null waits one frame before the prompt is hidden.
			yield return null;
		}

		aiInfoPrompt.gameObject.SetActive(false);
		print("Leaving ChoosePinchHitter()");
	}

	/// <summary>
	/// Disables the gameplay menu while the AI clears its on-deck slot and re-enables it at the
	/// end. A defensive CancelHits, HitsToWalks or Closer card is sent back to the deck. Any other
	/// card goes to the dugout, and so does the call made when the slot is empty, because
	/// onDeckCard then stays null.
	/// </summary>
	public IEnumerator DiscardOnDeck()
	{
		this.GetComponent<GameControlScript>().gamePlayMenu.GetComponent<GameplayMenu>().DisableAll();

		OnDeckController onDeckController = player2OnDeck.GetComponent<OnDeckController>();
		OnDeckCardController onDeckCard = null;

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		if(onDeckController.cardCount > 0)
		{
			// Only slot 0 of the on-deck controller is examined.
			onDeckCard = onDeckController.cards[0].GetComponent<OnDeckCardController>();

			aiInfoPrompt.gameObject.SetActive(true);
			
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm discarding my On Deck player.";
			yield return new WaitForSeconds(2.0f);
		}

		if(onDeckCard != null && cardDictionaryController.GetImmediateActionType(onDeckCard.cardId) == CardController.ImmediateActionType.Defensive && (cardDictionaryController.GetDefensiveImmediateActionType(onDeckCard.cardId) == CardController.DefensiveImmediateActionType.CancelHits || cardDictionaryController.GetDefensiveImmediateActionType(onDeckCard.cardId) == CardController.DefensiveImmediateActionType.HitsToWalks || cardDictionaryController.GetDefensiveImmediateActionType(onDeckCard.cardId) == CardController.DefensiveImmediateActionType.Closer))
		{
			aiInfoPrompt.GetComponentInChildren<Text>().text = "He'll be back next game.";
			yield return new WaitForSeconds(2.0f);	
			yield return StartCoroutine(player2OnDeck.GetComponent<OnDeckController>().AISendToDeck());
		}
		else
		{
			yield return StartCoroutine(player2OnDeck.GetComponent<OnDeckController>().AISendToDugout());
		}

		aiInfoPrompt.gameObject.SetActive(false);
		this.GetComponent<GameControlScript>().gamePlayMenu.GetComponent<GameplayMenu>().EnableAll();
	}

	/// <summary>
	/// The camera wipes to player 2 before the save card is played, so the move is shown on the
	/// AI's side.
	/// </summary>
	public IEnumerator PlayVisitorSaveFromOnDeck()
	{
		cameraController.GetComponent<CameraController>().WipeToPlayer(GameControlScript.Players.Player2);
		yield return StartCoroutine(player2OnDeck.GetComponent<OnDeckController>().AIPlayVisitorSave());
	}

	public IEnumerator PlayVisitorSaveFromDeck()
	{
		cameraController.GetComponent<CameraController>().WipeToPlayer(GameControlScript.Players.Player2);
		yield return StartCoroutine(player2Deck.GetComponent<DeckController>().AIPlayVisitorSave());
	}

	/// <summary>
	/// Buys free agents while points cover the cheapest one in the market, then sends exactly as
	/// many buy-deck players to the minors. On Normal difficulty the picks are by cost and by value
	/// plus cost. On other difficulties they use AI values and a revenue target. The free-agent
	/// menu is disabled for the whole sequence.
	/// </summary>
	public IEnumerator FreeAgentBuy(int buyPoints)
	{
		FreeAgentHandCardController card = null;

		FreeAgentBuyDeckCardController dumpCard = null;

		this.GetComponent<GameControlScript>().freeAgentMenu.GetComponent<FreeAgentMenu>().DisableAll();
		int freeAgentsPurchased = 0;
		int freeAgentsPurchasedRevenue = 0;

		// When nothing is affordable, the game state moves from FreeAgentBuy1 to
		// FreeAgentSendToMinors1 or from FreeAgentBuy2 to FreeAgentSendToMinors2. Other states are
		// left unchanged.
		if(buyPoints < freeAgentHand.GetComponent<FreeAgentHandController>().GetLowestCostFreeAgent())
		{
			aiInfoPrompt.gameObject.SetActive(true);
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I can't afford any free agents.";
			yield return new WaitForSeconds(2.0f);

			if(this.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy1)
			{
				this.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors1;
			}
			else if(this.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.FreeAgentBuy2)
			{
				this.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.FreeAgentSendToMinors2;
			}
		}
		else
		{
			// The cheapest cost is read again on each pass, so the loop ends once the remaining
			// points fall below the cheapest card still in the market.
			while(buyPoints >= freeAgentHand.GetComponent<FreeAgentHandController>().GetLowestCostFreeAgent())
			{
				aiInfoPrompt.gameObject.SetActive(true);
				aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm selecting a free agent to buy. I have " + buyPoints + " points.";
				yield return new WaitForSeconds(2.0f);

				if(this.GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Normal)
				{
					card = GetHighestValueFreeAgent(buyPoints);
				}
				else
				{
					card = GetBestFreeAgent(buyPoints);
				}
		
				if(card != null)
				{
					aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm buying " + cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(card.cardId) + " for " + cardDictionary.GetComponent<CardDictionaryController>().GetCost(card.cardId) + " points.";
					yield return new WaitForSeconds(2.0f);
					aiInfoPrompt.gameObject.SetActive(false);

					// Points are deducted before the purchase coroutine runs, so the message and
					// the next loop test already see the reduced total.
					buyPoints -= cardDictionary.GetComponent<CardDictionaryController>().GetCost(card.cardId);

					// Revenue adds up the GetValue of every purchase. The send-down phase spends
					// it as a per-pick target.
					freeAgentsPurchasedRevenue += cardDictionary.GetComponent<CardDictionaryController>().GetValue(card.cardId);
					
					yield return StartCoroutine(freeAgentHand.GetComponent<FreeAgentHandController>().AIBuyFreeAgent(card));					
					freeAgentsPurchased++;
					print("FreeAgentBuy() - " + buyPoints + " points left.");
				}
			}

			for(int i = 0; i < freeAgentsPurchased; i++)
			{
				aiInfoPrompt.gameObject.SetActive(true);
				aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm choosing players to send to the minors.";
				yield return new WaitForSeconds(2.0f);

				if(this.GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Normal)
				{
					dumpCard = GetLowestValuePlayerInBuyDeck();
				}
				else
				{
					// The division is between ints and is converted to float afterwards. For
					// example, revenue 7 over two remaining picks gives 3, then 3.0. The last
					// pick's target is all of the remaining revenue.
					float revenueTarget = (freeAgentsPurchasedRevenue / (freeAgentsPurchased - i));

					dumpCard = GetWorstPlayerInBuyDeck(revenueTarget);
				}
				if(dumpCard != null)
				{
					// The dumped card's value is removed from the revenue, so the next pick's
					// target shares what is left.
					freeAgentsPurchasedRevenue -= cardDictionary.GetComponent<CardDictionaryController>().GetValue(dumpCard.cardId);

					aiInfoPrompt.GetComponentInChildren<Text>().text = cardDictionary.GetComponent<CardDictionaryController>().GetPlayerName(dumpCard.cardId) + " is going down.";
					yield return new WaitForSeconds(2.0f);
					aiInfoPrompt.gameObject.SetActive(false);

					yield return StartCoroutine(freeAgentBuyDeck.GetComponent<FreeAgentBuyDeckController>().AISendToMinors(dumpCard));
				}
			}
		}

		aiInfoPrompt.gameObject.SetActive(false);
		this.GetComponent<GameControlScript>().freeAgentMenu.GetComponent<FreeAgentMenu>().EnableAll();
	}

	/// <summary>
	/// Shows a two-second message, asks GetBestVisitorSavePlay for a strategy, and acts on it. The
	/// two NotNeeded strategies set the game to GameOver and run CheckEndOfGame. The On Deck
	/// strategies play the save from the on-deck slot, and the Deck strategies play it from the
	/// deck.
	/// </summary>
	public IEnumerator PlayVisitorSave()
	{
		aiInfoPrompt.gameObject.SetActive(true);
		
		aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm deciding whether to play a visitor's save.";
		yield return new WaitForSeconds(2.0f);
		
		AIBestVisitorSavePlay aiBestVisSavePlay = GetBestVisitorSavePlay();
		
		switch(aiBestVisSavePlay.strategy)
		{
		case AIBestVisitorSavePlay.Strategies.NotNeededWin:
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I've got the win! Don't need it.";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);

			this.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.GameOver;

			yield return StartCoroutine(this.GetComponent<GameControlScript>().CheckEndOfGame(false, false, false));
			break;
		case AIBestVisitorSavePlay.Strategies.NotNeeded:
			aiInfoPrompt.GetComponentInChildren<Text>().text = "Nah. It's not going to make a difference.";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			this.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.GameOver;
			
			yield return StartCoroutine(this.GetComponent<GameControlScript>().CheckEndOfGame(false, false, false));
			break;
		case AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin:
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I think I have the win with my On Deck card!";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			yield return StartCoroutine(PlayVisitorSaveFromOnDeck());
			break;
		case AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition:
			print("On deck card would improve position in tie - play On Deck card.");
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm going to try and improve my position in extra innings with my On Deck card!";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			yield return StartCoroutine(PlayVisitorSaveFromOnDeck());
			break;
		case AIBestVisitorSavePlay.Strategies.DeckPreserveWin:
			aiInfoPrompt.GetComponentInChildren<Text>().text = "Here goes nothing! Win it for CPU Stengel!";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			yield return StartCoroutine(PlayVisitorSaveFromDeck());
			break;
		case AIBestVisitorSavePlay.Strategies.OnDeckPreserveTie:
			print("On deck card would preserve tie - play On Deck card.");
			
			aiInfoPrompt.GetComponentInChildren<Text>().text = "I'm going to preserve the tie with my On Deck card!";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			yield return StartCoroutine(PlayVisitorSaveFromOnDeck());
			break;
		case AIBestVisitorSavePlay.Strategies.DeckPreserveTie:
			aiInfoPrompt.GetComponentInChildren<Text>().text = "Alright boys. Let's try and send this one to extra innings!";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			print("On deck card has no effect - play Visitor Save from deck.");
			yield return StartCoroutine(PlayVisitorSaveFromDeck());
			break;
		case AIBestVisitorSavePlay.Strategies.DeckImproveExtraInningPosition:
			aiInfoPrompt.GetComponentInChildren<Text>().text = "Alright boys. Let's try to improve our position in extra innings!";
			yield return new WaitForSeconds(2.0f);
			aiInfoPrompt.gameObject.SetActive(false);
			
			print("No on-deck card - play Visitor Save from deck.");
			yield return StartCoroutine(PlayVisitorSaveFromDeck());
			break;
		}
		
		aiInfoPrompt.gameObject.SetActive(false);			
	}

	/// <summary>
	/// Counts occupied bases for one team, so the result is 0 to 3. Any value other than Player1
	/// counts player 2's bases.
	/// </summary>
	public int BaserunnerCount(GameControlScript.Players team)
	{
		int baserunnerCount = 0;

		if(team == GameControlScript.Players.Player1)
		{
			if(player1TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				baserunnerCount++;
			}

			if(player1TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				baserunnerCount++;
			}

			if(player1TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				baserunnerCount++;
			}
		}
		else
		{
			if(player2TeamFirstBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				baserunnerCount++;
			}
			
			if(player2TeamSecondBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				baserunnerCount++;
			}
			
			if(player2TeamThirdBasePawn.GetComponent<PawnController>().isActiveAndEnabled)
			{
				baserunnerCount++;
			}
		}



		return baserunnerCount;
	}

	/// <summary>
	/// Counts the pawns waiting at the team's home plate. That count is the number of pending
	/// threats.
	/// </summary>
	public int ThreatCount(GameControlScript.Players team)
	{
		int threatCount = 0;
		
		if(team == GameControlScript.Players.Player1)
		{
			threatCount = player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount;
		}
		else
		{
			threatCount = player2TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount;
		}

		return threatCount;
	}

	/// <summary>
	/// Builds the AI's normal-turn plan. Outside extra innings it picks a card through a fallback
	/// chain, simulates it, and may switch to a pinch hitter based on runs potential and player 1's
	/// forecast runs. In extra innings it prefers cards that score or threaten and never simulates
	/// first.
	/// </summary>
	public AIBestPlay GetBestNormalPlay()
	{
		AIBestPlay bestPlay = new AIBestPlay();

		GameControlScript gameControl = this.GetComponent<GameControlScript>();

		HandController hand = player2Hand.GetComponent<HandController>();
		
		if(gameControl.gameState != GameControlScript.GameStates.ExtraInningHome && gameControl.gameState != GameControlScript.GameStates.ExtraInningVisitor)
		{
			// With a full hand, Leadoff cards come first: the first one on Normal difficulty, the
			// most valuable one otherwise. If there is none, the fully-usable search follows,
			// skipping weak plays on harder difficulties.
			if(hand.cardCount == HandController.maxHandSize)
			{
				if(this.GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Normal)
				{
					print("Trying GetFirstLeadoffCard()");
					bestPlay.card = GetFirstLeadoffCard();
				}
				else
				{
					print("Trying GetBestLeadoffCard()");
					bestPlay.card = GetBestLeadoffCard();
				}
				if(bestPlay.card == null && this.GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Normal)
				{
					print("Trying GetFirstFullyUsableCard() - avoiding inefficient plays.");
					bestPlay.card = GetFirstFullyUsableCard(true);
				}
				if(bestPlay.card == null)
				{
					print("Trying GetFirstFullyUsableCard()");
					bestPlay.card = GetFirstFullyUsableCard(false);
				}
			}
			else
			{
				// This test runs only above Normal difficulty. Player 2 must not be behind, player
				// 1's biggest pending hit must be a home run, and player 1's runners plus threats
				// must at least equal player 2's lead. For example, leading 5 to 3 against one
				// runner and one home-run threat gives 1 + 1 ≥ 2, so a cancel card is tried. When
				// tied, the lead is 0 and any count passes.
				if(this.GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Normal && player2Scoreboard.GetComponent<ScoreIndicatorController>().score >= player1Scoreboard.GetComponent<ScoreIndicatorController>().score && GetBiggestPlayerThreat() == CardController.HitTypes.HomeRun && BaserunnerCount(GameControlScript.Players.Player1) + ThreatCount(GameControlScript.Players.Player1) >= player2Scoreboard.GetComponent<ScoreIndicatorController>().score - player1Scoreboard.GetComponent<ScoreIndicatorController>().score)
				{
					print("Trying GetBestCancelHitCard() to eliminate key home run.");
					bestPlay.card = GetBestCancelHitCard();
				}
				if(this.GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Normal && bestPlay.card == null)
				{
					print("Trying GetFirstFullyUsableCard() - avoiding inefficient plays");
					bestPlay.card = GetFirstFullyUsableCard(true);
				}
				if(bestPlay.card == null)
				{
					print("Trying GetFirstFullyUsableCard()");
					bestPlay.card = GetFirstFullyUsableCard(false);
				}
			}
			
			// If no card is usable yet, any threat card is taken, and after that any card at all.
			if(bestPlay.card == null)
			{
				print("Trying GetFirstCardWithThreatenedHits()");
				bestPlay.card = GetFirstCardWithThreatenedHits();
			}
			
			if(bestPlay.card == null)
			{
				print("Trying GetFirstCard()");
				bestPlay.card = GetFirstCard();
			}
			
			// The chosen card is simulated. Player 2's runs potential and player 1's forecast runs
			// from this simulation decide whether to pinch hit.
			Evaluation evaluation = SimulateCardPlay(bestPlay.card.cardId);
			int runs = evaluation.player2Position.CalculateRunsPotential();
			
			print("Runs potential of hand is: " + runs);
			print("Forecast Player Runs is: " + evaluation.player1Position.runs);

			// && binds tighter than ||, so this reads as: at most two cards in hand, and either
			// winning with potential at most the forecast, or tied with potential below it. For
			// example, winning with 2 cards, potential 4 and a forecast of 4 enters the branch.
			if(hand.GetComponent<HandController>().cardCount <= 2 && (IsAiWinning() && runs <= evaluation.player1Position.runs || IsAiTied() && runs < evaluation.player1Position.runs))
			{
				HandCardController pinchHitterCard = GetFirstPinchHittableCard();
				if(pinchHitterCard != null)
				{
					print("Defending lead by pinch-hitting.");
					
					bestPlay.card = pinchHitterCard;
					
					Evaluation newEvaluation = SimulateCardPlay(bestPlay.card.cardId);
					
					runs = newEvaluation.player2Position.CalculateRunsPotential();

					// If the pinch hitter played as a normal card leaves player 2 ahead on both
					// runs and potential, it is simply played normally.
					if(newEvaluation.player2Position.runs > newEvaluation.player1Position.runs && runs > newEvaluation.player1Position.runs)
					{
						print("Playing proposed pinch hitter normally.");
						bestPlay.strategy = AIBestPlay.Strategies.NormalPlay;
					}
					else
					{
						// With an on-deck card, a pinch hit using that card is simulated. It is
						// chosen when its potential beats the forecast while winning, or at least
						// matches it while tied. Otherwise the replacement comes from the deck.
						if(player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
						{
							Evaluation onDeckEvaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
							
							onDeckEvaluation.ResolvePinchHitWithOnDeck(bestPlay.card.cardId);							
							onDeckEvaluation.ResolveHits();
							
							runs = onDeckEvaluation.player2Position.CalculateRunsPotential();
							
							if(IsAiWinning() && runs > onDeckEvaluation.player1Position.runs || IsAiTied() && runs >= onDeckEvaluation.player1Position.runs)
							{
								print("Pinch-hitting for on deck card to defend lead.");
								bestPlay.strategy = AIBestPlay.Strategies.PinchHitToOnDeck;
							}
							else
							{
								print("On-deck card won't help. Pinch-hitting from deck to defend lead.");
								bestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckDefendLead;
							}
						}
						else
						{
							print("No-on deck card. Pinch-hitting from deck to defend lead.");
							bestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckDefendLead;
						}
					}					
				}
			}
			else if(runs < evaluation.player1Position.runs)
			{
				HandCardController pinchHitterCard = null;
				
				if(this.GetComponent<GameControlScript>().aiDifficulty == GameControlScript.AIDifficulty.Normal)
				{
					print("Trying GetFirstPinchHittableCard()");
					pinchHitterCard = GetFirstPinchHittableCard();
				}
				else
				{
					print("Trying GetBestPinchHittableCard()");
					pinchHitterCard = GetBestPinchHittableCard();
				}
				
				if(pinchHitterCard != null)
				{
					bestPlay.card = pinchHitterCard;
					bestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense;
				}			
			}
		}
		else
		{
			// In extra innings the order is: a card with both hits and a usable defensive action,
			// then a card that scores, then the card with the most threats.
			print("Trying GetFirstCardWithOffenseAndDefense()");
			bestPlay.card = GetFirstCardWithOffenseAndDefense();
			
			if(bestPlay.card == null)
			{
				print("Trying GetFirstCardWhichScores()");
				bestPlay.card = GetFirstCardWhichScores();
			}
			
			if(bestPlay.card == null)
			{
				print("Trying GetCardWithMostThreats()");
				bestPlay.card = GetCardWithMostThreats();
			}
			
			if(bestPlay.card == null)
			{
				// Above Normal difficulty, the least valuable pinch hitter is tried before falling
				// back to the first card.
				if(this.GetComponent<GameControlScript>().aiDifficulty != GameControlScript.AIDifficulty.Normal)
				{
					HandCardController pinchHitterCard = GetBestPinchHittableCard();
					
					if(pinchHitterCard != null)
					{
						bestPlay.card = pinchHitterCard;
						bestPlay.strategy = AIBestPlay.Strategies.PinchHitToDeckIncreaseOffense;
					}			
				}

				if(bestPlay.card == null)
				{
					print("Trying GetFirstCard()");
					bestPlay.card = GetFirstCard();
				}
			}			
		}
		
		// A null card here means player 2's hand was empty. The log records it for the caller.
		if(bestPlay.card == null)
		{
			print("AI exits with null card chosen");
		}

		return bestPlay;
	}

	/// <summary>
	/// Decides whether and how player 2 plays a visitor's save. Two Evaluations are built from the
	/// same board. One resolves the remaining hits as they stand, and the other applies the on-deck
	/// save first when a branch needs it. The result depends on whether player 2 was ahead or tied
	/// before the last batter and where the resolved runs leave it.
	/// </summary>
	public AIBestVisitorSavePlay GetBestVisitorSavePlay()
	{
		AIBestVisitorSavePlay visSavePlay = new AIBestVisitorSavePlay();

		Evaluation evaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());
		Evaluation onDeckSaveEvaluation = new Evaluation(GetPlayerPosition(GameControlScript.Players.Player1), GetPlayerPosition(GameControlScript.Players.Player2), GameControlScript.Players.Player2, cardDictionary.GetComponent<CardDictionaryController>());

		// Approximation. If AI is winning before final batter and After.
		bool aiConsideredWinning = false;
		bool aiConsideredTie = false;
		
		if(player2Scoreboard.GetComponent<ScoreIndicatorController>().score > player1Scoreboard.GetComponent<ScoreIndicatorController>().score)
		{
			print("AI winning before last batter");
			aiConsideredWinning = true;
		}
		else if(player2Scoreboard.GetComponent<ScoreIndicatorController>().score == player1Scoreboard.GetComponent<ScoreIndicatorController>().score)
		{
			print("AI tied before last batter");
			aiConsideredTie = true;
		}
		else
		{
			print("AI losing before last batter");
		}
		
		print("Before last card resolution: " + evaluation.ToString());
		// Only the first Evaluation is resolved here. onDeckSaveEvaluation stays unresolved until
		// a branch applies the on-deck save to it.
		evaluation.ResolveHits();
		print("After last card resolution: " + evaluation.ToString());
		
		// Ahead before and still ahead after the last hits, so the save is not needed.
		if(aiConsideredWinning && evaluation.player2Position.runs > evaluation.player1Position.runs)
		{
			visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.NotNeededWin;
		}
		// Evaluate with on deck card versus present situation.
		else if(aiConsideredWinning && evaluation.player2Position.runs <= evaluation.player1Position.runs)
		{
			if(player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
			{
				onDeckSaveEvaluation.ResolveVisitorSaveWithOnDeck();
				onDeckSaveEvaluation.ResolveHits();

				if(onDeckSaveEvaluation.player2Position.runs > onDeckSaveEvaluation.player1Position.runs)
				{
					visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.OnDeckPreserveWin;
				}
				else if(onDeckSaveEvaluation.player2Position.runs == onDeckSaveEvaluation.player1Position.runs && onDeckSaveEvaluation.GetScore() > evaluation.GetScore())
				{
					visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition;
				}
				else
				{
					visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.DeckPreserveWin;
				}
			}
			// If there's no on deck card, just play the visitor save when losing by currently revealed cards.
			else
			{
				visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.DeckPreserveWin;
				print("AI has no On deck card - play Visitor save from deck.");
			}
		}
		else if(aiConsideredTie && evaluation.player2Position.runs < evaluation.player1Position.runs)
		{
			print("AI would lose rather than tie after last batter - checking On Deck card.");

			if(player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
			{
				onDeckSaveEvaluation.ResolveVisitorSaveWithOnDeck();
				onDeckSaveEvaluation.ResolveHits();
			}
			else
			{
				print("AI would lose rather than tie after last batter - there is no on-deck card.");
				onDeckSaveEvaluation.ResolveHits();
			}
			
			if(onDeckSaveEvaluation.player2Position.runs == onDeckSaveEvaluation.player1Position.runs)
			{
				visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.OnDeckPreserveTie;
				print("On deck card would preserve tie - play On Deck card.");
			}
			else
			{
				visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.DeckPreserveTie;
				print("On deck card has no effect - play Visitor Save from deck.");
			}
		}
		else if(aiConsideredTie && evaluation.player2Position.runs == evaluation.player1Position.runs)
		{
			print("AI would remain tied after last batter - checking On Deck card.");
			
			if(player2OnDeck.GetComponent<OnDeckController>().cardCount > 0)
			{
				onDeckSaveEvaluation.ResolveVisitorSaveWithOnDeck();
				onDeckSaveEvaluation.ResolveHits();
				
				if(onDeckSaveEvaluation.GetScore() > evaluation.GetScore())
				{
					visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.OnDeckImproveExtraInningPosition;
				}
				else
				{
					Debug.Log("Playing On Deck card would have no effect.");
				}
			}
			else
			{
				Debug.Log("There is no on deck card - check if opponent has threats.");

				if(player1TeamHomePlatePawns.GetComponent<HomePlatePawnController>().pawnCount > 0)
				{
					visSavePlay.strategy = AIBestVisitorSavePlay.Strategies.DeckImproveExtraInningPosition;
				}
			}
		}
		else
		{
			print("Visitor save would have no impact on match.");
		}

		return visSavePlay;
	}

	/// <summary>
	/// Fills the card dictionary's AI values in dependent stages. The stages are: offensive values,
	/// aggregates from them, defensive and offensive immediate-action values, cloning aggregates,
	/// cloning and replace values, revenue values, and finally totals. The base cards are ids
	/// 1–120, the first expansion adds 151–180 and the second adds 136–150. Ids 121–135 are never
	/// processed here.
	/// </summary>
	public void CalculateCardValues()
	{
		for(int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);
		}

		if(this.GetComponent<GameControlScript>().useExpansion1)
		{
			for(int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);
			}
		}		

		if(this.GetComponent<GameControlScript>().useExpansion2)
		{
			for(int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveValue(i);
			}
		}
		
		// Calculate the values for the defensive immediate action cards.
		float aveOffensiveValue = 0;
		float aveOffensiveValueMinusOneHit = 0;
		float aveOffensiveValueMinusTwoHits = 0;
		float aveOffensiveValueHitsToWalks = 0;
		float aveOffensiveValueHitsMinusBase = 0;
		float aveCyborgOffensiveValue = 0;
		float aveRobotOffensiveValue = 0;
		float aveNaturalOffensiveValue = 0;
		float aveFreeAgentsOffensiveValue = 0;
		float cost = 0;
		
		int numRobots = 0;
		int numCyborgs = 0;
		int numNaturals = 0;
		int numSlow = 0;
		int numAverage = 0;
		int numFast = 0;
		
		// Every out variable is assigned by this call, so the zero initial values above are always
		// replaced. All later stages take these averages and counts as inputs.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAggregateValues(out aveOffensiveValue, out aveOffensiveValueMinusOneHit, out aveOffensiveValueMinusTwoHits, out aveOffensiveValueHitsToWalks, out aveOffensiveValueHitsMinusBase,
			                                                                           out aveCyborgOffensiveValue, out aveRobotOffensiveValue, out aveNaturalOffensiveValue, out aveFreeAgentsOffensiveValue, out
			                                                                           numRobots, out numCyborgs, out numNaturals, out numSlow, out numAverage, out numFast, out cost);
		Debug.Log("CalculateCardValues() - aveOffensiveValue = " + aveOffensiveValue);
		Debug.Log("CalculateCardValues() - aveOffensiveValueMinusOneHit = " + aveOffensiveValueMinusOneHit);
		Debug.Log("CalculateCardValues() - aveOffensiveValueMinusTwoHits = " + aveOffensiveValueMinusTwoHits);
		Debug.Log("CalculateCardValues() - aveOffensiveValueHitsToWalks = " + aveOffensiveValueHitsToWalks);
		Debug.Log("CalculateCardValues() - aveOffensiveValueHitsMinusBase = " + aveOffensiveValueHitsMinusBase);
		Debug.Log("CalculateCardValues() - numRobots = " + numRobots);
		Debug.Log("CalculateCardValues() - numCyborgs = " + numCyborgs);
		Debug.Log("CalculateCardValues() - numNaturals = " + numNaturals);
		Debug.Log("CalculateCardValues() - numSlow = " + numSlow);
		Debug.Log("CalculateCardValues() - numAverage = " + numAverage);
		Debug.Log("CalculateCardValues() - numFast = " + numFast);
		Debug.Log("CalculateCardValues() - aveCyborgOffensiveValue = " + aveCyborgOffensiveValue);
		Debug.Log("CalculateCardValues() - aveRobotOffensiveValue = " + aveRobotOffensiveValue);
		Debug.Log("CalculateCardValues() - aveNaturalOffensiveValue = " + aveNaturalOffensiveValue);
		Debug.Log("CalculateCardValues() - aveFreeAgentsOffensiveValue = " + aveFreeAgentsOffensiveValue);
		Debug.Log("CalculateCardValues() - aveFreeAgentCost = " + cost);

		// Now calculate ai defensive values based on these appropriately for each card.
		for(int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, 
			                                                                                          numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);
		}
		
		if(this.GetComponent<GameControlScript>().useExpansion1)
		{
			for(int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, 
				                                                                                          numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);
			}
		}

		if(this.GetComponent<GameControlScript>().useExpansion2)
		{
			for(int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiDefensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, 
				                                                                                          numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue);
			}
		}		
		
		// Offensive immediate-action values also take the free-agent average offensive value,
		// which the defensive pass does not use.
		for(int i = 1; i <= 120; i++)
		{
			
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, 
			                                                                                           numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);
		}
		
		if(this.GetComponent<GameControlScript>().useExpansion1)
		{
			for(int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, 
				                                                                                           numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);
			}
		}
		
		if(this.GetComponent<GameControlScript>().useExpansion2)
		{
			for(int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiOffensiveImmActionValue(i, aveOffensiveValue, aveOffensiveValueMinusOneHit, aveOffensiveValueMinusTwoHits, aveOffensiveValueHitsToWalks, aveOffensiveValueHitsMinusBase, 
				                                                                                           numRobots, numCyborgs, numNaturals, numSlow, numAverage, numFast, aveCyborgOffensiveValue, aveRobotOffensiveValue, aveNaturalOffensiveValue, aveFreeAgentsOffensiveValue);
			}
		}
		
		float aveDefensiveImmActionValue = 0;
		float aveOffensiveImmActionValue = 0;
		
		// The cloning averages are gathered after both immediate-action passes have filled the
		// per-card values.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAggregateValuesForCloning(out aveDefensiveImmActionValue, out aveOffensiveImmActionValue);
		Debug.Log("CalculateCardValues() - aveDefensiveImmActionValue = " + aveDefensiveImmActionValue);		
		Debug.Log("CalculateCardValues() - aveOffensiveImmActionValue = " + aveOffensiveImmActionValue);
		
		// Only the first expansion's id range is checked for Cloning and Replace cards, so these
		// values are computed only when that expansion is enabled.
		if(this.GetComponent<GameControlScript>().useExpansion1)
		{
			for(int i = 151; i <= 180; i++)
			{
				if(cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(i) == CardController.OffensiveImmediateActionType.Cloning)
				{
					cardDictionary.GetComponent<CardDictionaryController>().CalculateCloningImmActionValue(i, aveDefensiveImmActionValue, aveOffensiveImmActionValue);
				}
			}
		}
		
		if(this.GetComponent<GameControlScript>().useExpansion1)
		{
			for(int i = 151; i <= 180; i++)
			{
				if(cardDictionary.GetComponent<CardDictionaryController>().GetOffensiveImmediateActionType(i) == CardController.OffensiveImmediateActionType.Replace)
				{
					cardDictionary.GetComponent<CardDictionaryController>().CalculateReplaceImmActionValue(i, aveDefensiveImmActionValue, aveOffensiveImmActionValue, aveFreeAgentsOffensiveValue);
				}
			}
		}

		// Revenue values take the average free-agent cost and the cloning averages, so they must
		// follow the steps above.
		for(int i = 1; i <= 120; i++)
		{
			cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, cost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);		
		}
		
		if(this.GetComponent<GameControlScript>().useExpansion1)
		{
			for(int i = 151; i <= 180; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, cost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);
			}
		}		
		
		if(this.GetComponent<GameControlScript>().useExpansion2)
		{
			for(int i = 136; i <= 150; i++)
			{
				cardDictionary.GetComponent<CardDictionaryController>().CalculateAiRevenueValue(i, cost, aveFreeAgentsOffensiveValue, aveDefensiveImmActionValue, aveOffensiveImmActionValue);	
			}
		}		
		
		// Totals come last, after every component value they combine has been set.
		cardDictionary.GetComponent<CardDictionaryController>().CalculateAiTotalPlayerValues();
	}

	/// <summary>
	/// Sums the AI total value of the cards in each hand's first cardCount slots and boasts only
	/// when player 2's sum exceeds player 1's by more than 2. For example, 10.5 against 8.0 shows a
	/// message because 10.5 &gt; 10.0. The message is assembled from three randomly chosen parts
	/// and stays for five seconds.
	/// </summary>
	public IEnumerator ShowFavoriteMessage()
	{
		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController>();

		float player2HandAiValues = 0;
		float player1HandAiValues = 0;
		for(int i = 0; i < player2Hand.GetComponent<HandController>().cardCount; i++)
		{
			HandCardController card = player2Hand.GetComponent<HandController>().cards[i].GetComponent<HandCardController>();
			player2HandAiValues += cardDictionaryController.GetAiTotalValue(card.cardId);
		}
		for(int i = 0; i < player1Hand.GetComponent<HandController>().cardCount; i++)
		{
			HandCardController card = player1Hand.GetComponent<HandController>().cards[i].GetComponent<HandCardController>();
			player1HandAiValues += cardDictionaryController.GetAiTotalValue(card.cardId);
		}

		Debug.Log("ShowFavoriteMessage() - player2TotalAiValues = " + player2HandAiValues + " player1TotalAiValues = " + player1HandAiValues);
		if(player2HandAiValues > player1HandAiValues + 2)
		{
			string introString = string.Empty;
			string middleString = string.Empty;
			string endString = string.Empty;
			
			// Random.Range with ints excludes the upper bound, so the draws are 0–4, 0–2 and 0–3.
			// Each switch covers every value it can draw, so no part is left empty.
			int intro = Random.Range(0, 5);
			switch(intro)
			{
			case 0:
				introString = "Hey! ";
				break;
			case 1:
				introString = "Hello There! ";
				break;
			case 2:
				introString = "Hey! ";
				break;
			case 3:
				introString = "Hi! ";
				break;
			case 4:
				introString = "Greetings! ";
				break;
			}
			
			int middle = Random.Range(0, 3);
			switch(middle)
			{
			case 0:
				middleString = "My sensors indicate that ";
				break;
			case 1:
				middleString = "Preliminary scans show that ";
				break;
			case 2:
				middleString = "My simulations prove that ";
				break;
			}
			
			int end = Random.Range(0, 4);
			switch(end)
			{
			case 0:
				endString = "this will be an easy game for CPU Stengel.";
				break;
			case 1:
				endString = "CPU Stengel is favored to win this game.";
				break;
			case 2:
				endString = "you don't have a chance in this one.";
				break;
			case 3:
				endString = "this should be a blowout!";
				break;
			}
			
			string promptString = introString + middleString + endString;
			
			aiInfoPrompt.gameObject.SetActive(true);
			aiInfoPrompt.GetComponentInChildren<Text>().text = promptString;
			yield return new WaitForSeconds(5.0f);
			aiInfoPrompt.gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Caches both hands and the free-agent objects from LayoutManager. Every selector and
		// coroutine that reads them depends on Start having run.
		player2Hand = this.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2);

		freeAgentHand = this.GetComponent<LayoutManager>().GetFreeAgentHand();
		freeAgentBuyDeck = this.GetComponent<LayoutManager>().GetFreeAgentBuyDeck();


		player1Hand = this.GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
