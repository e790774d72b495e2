using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The computer opponent's card valuations (AI.CalculateCardValues calls these in a fixed order,
/// then reads GetAiTotalValue). All values are in runs, the unit of the AI's runner values:
/// - offensive value: the runs plus runner worth a card's threatened hits are expected to
///   produce, over the AI's base-state chances (AI.AI_K_PROB_*, AI.AI_K_VALUE_RUNNER_*), using
///   the base running rules of the board (PlayerPosition.ProcessHit);
/// - defensive action value: the offensive value an action is expected to take from the other
///   side (cancelled, weakened or walked hits, picked-off runners);
/// - offensive action value: the runs an offensive action is expected to add;
/// - revenue value: the card's revenue for its cost, in the worth of the free agents its buy
///   points can pay for;
/// - total: the sum of the four.
/// Every CalculateCardValues run starts afresh; ids never valued give 0.
/// </summary>
public partial class CardDictionaryController {

	// How many cards lie in a side's discards when a card is played, on average (6-card hands).
	const float aivAverageDiscardsAtPlay = 2.5f;
	// Chance that a side is behind (Hold, Rally) or ahead (Closer) when the card is played.
	const float aivChanceLosing = 0.4f;
	const float aivChanceWinning = 0.4f;
	// Chance that a Leadoff card is among the six dealt from a 15-card deck.
	const float aivChanceLeadoff = 6.0f / 15.0f;
	// Average number of later cards a RallyAllNext bonus reaches.
	const float aivRallyAllNextCards = 2.0f;
	// Revenue only pays at the next free-agent buy, and only if the card is played.
	const float aivRevenueDiscount = 0.5f;
	// Weight of a card's cost against the average free-agent cost.
	const float aivCostWeight = 0.25f;
	// A Cloning card copies the better kind of action, when there is one to copy.
	const float aivCloningShare = 0.8f;

	bool aivRunComplete = false;
	List<int> aivValuedIds = new List<int>();

	Dictionary<int, float> aivOffensive = new Dictionary<int, float>();
	Dictionary<int, float> aivOffensiveMinusOneHit = new Dictionary<int, float>();
	Dictionary<int, float> aivOffensiveMinusTwoHits = new Dictionary<int, float>();
	Dictionary<int, float> aivOffensiveHitsToWalks = new Dictionary<int, float>();
	Dictionary<int, float> aivOffensiveHitsMinusBase = new Dictionary<int, float>();
	Dictionary<int, float> aivDefensiveImmAction = new Dictionary<int, float>();
	Dictionary<int, float> aivOffensiveImmAction = new Dictionary<int, float>();
	Dictionary<int, float> aivRevenue = new Dictionary<int, float>();
	Dictionary<int, float> aivTotal = new Dictionary<int, float>();

	// ------------------------------------------------------------------------------------------
	// Public API
	// ------------------------------------------------------------------------------------------

	/// <summary>
	/// The card's total AI value from the last CalculateCardValues run; 0 for ids never valued.
	/// </summary>
	public float GetAiTotalValue(int cardId) {
		float value;
		if (aivTotal.TryGetValue(cardId, out value)) {
			return value;
		}
		return 0;
	}

	/// <summary>
	/// Step 1: the card's offensive value, and the same value after each defensive weakening
	/// (strongest hit cancelled, two strongest cancelled, all hits to walks, all hits one base
	/// less), which the aggregates average. The first call of a new run clears the last run.
	/// </summary>
	public void CalculateAiOffensiveValue(int cardId) {
		if (aivRunComplete) {
			AivReset();
		}

		CardDictionaryControllerIFace data = this;
		CardController.HitTypes[] threats = Batter.PlacedThreats(data.GetThreats(cardId));
		CardController.Speed speed = data.GetSpeed(cardId);

		float offensive = AivExpectedValue(threats, speed);
		float minusOne = AivExpectedValue(AivCancelHighest(threats, 1), speed);
		float minusTwo = AivExpectedValue(AivCancelHighest(threats, 2), speed);
		float toWalks = AivExpectedValue(AivToWalks(threats), speed);
		float minusBase = AivExpectedValue(AivMinusBase(threats), speed);

		// Gambler and Replace cards never place their own threats (a free agent's are placed
		// instead, which their action values count).
		if (data.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive) {
			CardController.OffensiveImmediateActionType type = data.GetOffensiveImmediateActionType(cardId);
			if (type == CardController.OffensiveImmediateActionType.Gambler || type == CardController.OffensiveImmediateActionType.Replace) {
				offensive = 0;
				minusOne = 0;
				minusTwo = 0;
				toWalks = 0;
				minusBase = 0;
			}
		}

		aivValuedIds.Add(cardId);
		aivOffensive[cardId] = offensive;
		aivOffensiveMinusOneHit[cardId] = minusOne;
		aivOffensiveMinusTwoHits[cardId] = minusTwo;
		aivOffensiveHitsToWalks[cardId] = toWalks;
		aivOffensiveHitsMinusBase[cardId] = minusBase;
	}

	/// <summary>
	/// Step 2: averages and counts over the cards valued in step 1. cost is the average cost of
	/// the free agents among them.
	/// </summary>
	public void CalculateAggregateValues(out float aveOffensiveValue, out float aveOffensiveValueMinusOneHit,
	                                     out float aveOffensiveValueMinusTwoHits, out float aveOffensiveValueHitsToWalks, out float aveOffensiveValueHitsMinusBase,
	                                     out float aveCyborgOffensiveValue, out float aveRobotOffensiveValue, out float aveNaturalOffensiveValue,
	                                     out float aveFreeAgentsOffensiveValue, out int numRobots, out int numCyborgs, out int numNaturals,
	                                     out int numSlow, out int numAverage, out int numFast, out float cost) {
		aveOffensiveValue = 0;
		aveOffensiveValueMinusOneHit = 0;
		aveOffensiveValueMinusTwoHits = 0;
		aveOffensiveValueHitsToWalks = 0;
		aveOffensiveValueHitsMinusBase = 0;
		aveCyborgOffensiveValue = 0;
		aveRobotOffensiveValue = 0;
		aveNaturalOffensiveValue = 0;
		aveFreeAgentsOffensiveValue = 0;
		numRobots = 0;
		numCyborgs = 0;
		numNaturals = 0;
		numSlow = 0;
		numAverage = 0;
		numFast = 0;
		cost = 0;

		CardDictionaryControllerIFace data = this;
		int count = 0;
		float sumCyborg = 0, sumRobot = 0, sumNatural = 0, sumFreeAgents = 0, sumFreeAgentCost = 0;
		int numFreeAgents = 0;

		for (int i = 0; i < aivValuedIds.Count; i++) {
			int cardId = aivValuedIds[i];
			float offensive = aivOffensive[cardId];

			count++;
			aveOffensiveValue += offensive;
			aveOffensiveValueMinusOneHit += aivOffensiveMinusOneHit[cardId];
			aveOffensiveValueMinusTwoHits += aivOffensiveMinusTwoHits[cardId];
			aveOffensiveValueHitsToWalks += aivOffensiveHitsToWalks[cardId];
			aveOffensiveValueHitsMinusBase += aivOffensiveHitsMinusBase[cardId];

			switch (data.GetPlayerType(cardId)) {
				case CardController.PlayerTypes.Cyborg:
					numCyborgs++;
					sumCyborg += offensive;
					break;
				case CardController.PlayerTypes.Robot:
					numRobots++;
					sumRobot += offensive;
					break;
				case CardController.PlayerTypes.Natural:
					numNaturals++;
					sumNatural += offensive;
					break;
			}

			switch (data.GetSpeed(cardId)) {
				case CardController.Speed.Slow:
					numSlow++;
					break;
				case CardController.Speed.Average:
					numAverage++;
					break;
				case CardController.Speed.Fast:
					numFast++;
					break;
			}

			if (data.GetTeamId(cardId) == CardController.Teams.FreeAgents) {
				numFreeAgents++;
				sumFreeAgents += offensive;
				sumFreeAgentCost += data.GetCost(cardId);
			}
		}

		if (count > 0) {
			aveOffensiveValue /= count;
			aveOffensiveValueMinusOneHit /= count;
			aveOffensiveValueMinusTwoHits /= count;
			aveOffensiveValueHitsToWalks /= count;
			aveOffensiveValueHitsMinusBase /= count;
		}
		if (numCyborgs > 0) aveCyborgOffensiveValue = sumCyborg / numCyborgs;
		if (numRobots > 0) aveRobotOffensiveValue = sumRobot / numRobots;
		if (numNaturals > 0) aveNaturalOffensiveValue = sumNatural / numNaturals;
		if (numFreeAgents > 0) {
			aveFreeAgentsOffensiveValue = sumFreeAgents / numFreeAgents;
			cost = sumFreeAgentCost / numFreeAgents;
		}
	}

	/// <summary>
	/// Step 3: what a Defensive card's action is expected to take from the other side's card.
	/// Cards without a Defensive action get 0.
	/// </summary>
	public void CalculateAiDefensiveImmActionValue(int cardId, float aveOffensiveValue, float aveOffensiveValueMinusOneHit,
	                                               float aveOffensiveValueMinusTwoHits, float aveOffensiveValueHitsToWalks, float aveOffensiveValueHitsMinusBase,
	                                               int numRobots, int numCyborgs, int numNaturals, int numSlow, int numAverage, int numFast,
	                                               float aveCyborgOffensiveValue, float aveRobotOffensiveValue, float aveNaturalOffensiveValue) {
		float value = 0;
		CardDictionaryControllerIFace data = this;
		if (data.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive) {
			int numTypes = numRobots + numCyborgs + numNaturals;
			float fracRobot = numTypes > 0 ? (float)numRobots / numTypes : 0;
			float fracCyborg = numTypes > 0 ? (float)numCyborgs / numTypes : 0;
			float fracNatural = numTypes > 0 ? (float)numNaturals / numTypes : 0;

			switch (data.GetDefensiveImmediateActionType(cardId)) {
				case CardController.DefensiveImmediateActionType.CancelHits: {
					// It works only when the other side's last card is of a listed type.
					ArrayList versus = data.GetCancelHitsVersusTypes(cardId);
					int numToCancel = data.GetNumHitsToCancel(cardId);
					if (numToCancel == 99) {
						if (PlayerPosition.ListContains(versus, (int)CardController.PlayerTypes.Cyborg)) value += fracCyborg * aveCyborgOffensiveValue;
						if (PlayerPosition.ListContains(versus, (int)CardController.PlayerTypes.Robot)) value += fracRobot * aveRobotOffensiveValue;
						if (PlayerPosition.ListContains(versus, (int)CardController.PlayerTypes.Natural)) value += fracNatural * aveNaturalOffensiveValue;
					}
					else if (numToCancel > 0) {
						float cancelled = aveOffensiveValue;
						if (numToCancel == 1) {
							cancelled = aveOffensiveValue - aveOffensiveValueMinusOneHit;
						}
						else if (numToCancel == 2) {
							cancelled = aveOffensiveValue - aveOffensiveValueMinusTwoHits;
						}
						float fracMatching = 0;
						if (PlayerPosition.ListContains(versus, (int)CardController.PlayerTypes.Cyborg)) fracMatching += fracCyborg;
						if (PlayerPosition.ListContains(versus, (int)CardController.PlayerTypes.Robot)) fracMatching += fracRobot;
						if (PlayerPosition.ListContains(versus, (int)CardController.PlayerTypes.Natural)) fracMatching += fracNatural;
						value = fracMatching * cancelled;
					}
					break;
				}

				case CardController.DefensiveImmediateActionType.HitsMinusBase:
					value = aveOffensiveValue - aveOffensiveValueHitsMinusBase;
					break;

				case CardController.DefensiveImmediateActionType.HitsToWalks:
					value = aveOffensiveValue - aveOffensiveValueHitsToWalks;
					break;

				case CardController.DefensiveImmediateActionType.Pickoff:
				case CardController.DefensiveImmediateActionType.DoublePlay:
					value = AivExpectedPickoffValue(data.GetNumRunnersToPickoff(cardId), data.GetPickOffRunnerSpeeds(cardId), numSlow, numAverage, numFast);
					break;

				case CardController.DefensiveImmediateActionType.Slider:
					// Needs more than one Cyborg in the own discards.
					value = aveOffensiveValue * AivChanceAtLeast(Mathf.RoundToInt(aivAverageDiscardsAtPlay + 0.5f), fracCyborg, 2);
					break;

				case CardController.DefensiveImmediateActionType.Hold:
					value = aveOffensiveValue * aivChanceLosing;
					break;

				case CardController.DefensiveImmediateActionType.Closer:
					value = aveOffensiveValue * aivChanceWinning;
					break;
			}
		}

		aivDefensiveImmAction[cardId] = Mathf.Max(0, value);
	}

	/// <summary>
	/// Step 4: what an Offensive card's action is expected to add. Cloning and Replace are valued
	/// in their own steps; cards without an Offensive action get 0.
	/// </summary>
	public void CalculateAiOffensiveImmActionValue(int cardId, float aveOffensiveValue, float aveOffensiveValueMinusOneHit,
	                                               float aveOffensiveValueMinusTwoHits, float aveOffensiveValueHitsToWalks, float aveOffensiveValueHitsMinusBase,
	                                               int numRobots, int numCyborgs, int numNaturals, int numSlow, int numAverage, int numFast,
	                                               float aveCyborgOffensiveValue, float aveRobotOffensiveValue, float aveNaturalOffensiveValue,
	                                               float aveFreeAgentsOffensiveValue) {
		float value = 0;
		CardDictionaryControllerIFace data = this;
		if (data.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive) {
			int numTypes = numRobots + numCyborgs + numNaturals;
			float fracNatural = numTypes > 0 ? (float)numNaturals / numTypes : 0;
			CardController.Speed speed = data.GetSpeed(cardId);

			switch (data.GetOffensiveImmediateActionType(cardId)) {
				case CardController.OffensiveImmediateActionType.Leadoff: {
					// An immediate hit with the bases empty, when it is the first card played.
					PlayerPosition position = AivScratchPosition(false, false, false, CardController.Speed.Average);
					position.ProcessHit(data.GetLeadOffHitType(cardId), speed);
					value = aivChanceLeadoff * (position.runs + position.GetRunnerValue());
					break;
				}

				case CardController.OffensiveImmediateActionType.StolenBase:
					value = AivExpectedStolenBaseValue(data.GetStolenBaseRunnerSpeeds(cardId), numSlow, numAverage, numFast);
					break;

				case CardController.OffensiveImmediateActionType.Clutch:
					value = AivExpectedClutchValue(data.GetClutchHitType(cardId), speed);
					break;

				case CardController.OffensiveImmediateActionType.QuickEye: {
					// Works when the other side's last card is of a listed type.
					ArrayList against = data.GetQuickEyeHitAgainst(cardId);
					float fracMatching = 0;
					if (numTypes > 0) {
						if (PlayerPosition.ListContains(against, (int)CardController.PlayerTypes.Cyborg)) fracMatching += (float)numCyborgs / numTypes;
						if (PlayerPosition.ListContains(against, (int)CardController.PlayerTypes.Robot)) fracMatching += (float)numRobots / numTypes;
						if (PlayerPosition.ListContains(against, (int)CardController.PlayerTypes.Natural)) fracMatching += (float)numNaturals / numTypes;
					}
					value = fracMatching * AivExpectedValue(new CardController.HitTypes[] { data.GetQuickEyeHitType(cardId) }, speed);
					break;
				}

				case CardController.OffensiveImmediateActionType.Gambler:
					// A free agent's threats are placed instead of the card's own.
					value = aveFreeAgentsOffensiveValue;
					break;

				case CardController.OffensiveImmediateActionType.TeamworkForEach:
					value = aivAverageDiscardsAtPlay * fracNatural * AivExpectedValue(new CardController.HitTypes[] { data.GetTeamworkHitType(cardId) }, speed);
					break;

				case CardController.OffensiveImmediateActionType.TeamworkThreshold: {
					float chance = AivChanceAtLeast(Mathf.RoundToInt(aivAverageDiscardsAtPlay + 0.5f), fracNatural, data.GetTeamworkThreshold(cardId));
					value = chance * AivExpectedValue(new CardController.HitTypes[] { data.GetTeamworkHitType(cardId) }, speed);
					break;
				}

				case CardController.OffensiveImmediateActionType.TeamworkNext:
					// An extra hit on the next card, if it is a Natural.
					value = fracNatural * AivExpectedValue(new CardController.HitTypes[] { data.GetTeamworkHitType(cardId) }, speed);
					break;

				case CardController.OffensiveImmediateActionType.Rally:
				case CardController.OffensiveImmediateActionType.RallyNext:
					value = aivChanceLosing * AivExpectedValue(AivHits(data.GetRallyHits(cardId)), speed);
					break;

				case CardController.OffensiveImmediateActionType.RallyAllNext:
					value = aivChanceLosing * aivRallyAllNextCards * AivExpectedValue(AivHits(data.GetRallyHits(cardId)), speed);
					break;
			}
		}

		aivOffensiveImmAction[cardId] = Mathf.Max(0, value);
	}

	/// <summary>
	/// Step 5: the average action values of the cards that have a clonable action of each kind
	/// (Leadoff and Cloning are never cloned).
	/// </summary>
	public void CalculateAggregateValuesForCloning(out float aveDefensiveImmActionValue, out float aveOffensiveImmActionValue) {
		aveDefensiveImmActionValue = 0;
		aveOffensiveImmActionValue = 0;

		CardDictionaryControllerIFace data = this;
		int numDefensive = 0;
		int numOffensive = 0;

		for (int i = 0; i < aivValuedIds.Count; i++) {
			int cardId = aivValuedIds[i];
			CardController.ImmediateActionType type = data.GetImmediateActionType(cardId);
			if (type == CardController.ImmediateActionType.Defensive) {
				numDefensive++;
				aveDefensiveImmActionValue += aivDefensiveImmAction[cardId];
			}
			else if (type == CardController.ImmediateActionType.Offensive) {
				CardController.OffensiveImmediateActionType offensiveType = data.GetOffensiveImmediateActionType(cardId);
				if (offensiveType != CardController.OffensiveImmediateActionType.Leadoff && offensiveType != CardController.OffensiveImmediateActionType.Cloning) {
					numOffensive++;
					aveOffensiveImmActionValue += aivOffensiveImmAction[cardId];
				}
			}
		}

		if (numDefensive > 0) aveDefensiveImmActionValue /= numDefensive;
		if (numOffensive > 0) aveOffensiveImmActionValue /= numOffensive;
	}

	/// <summary>
	/// Step 6: a Cloning card copies the best action among its discards, so it is worth a share of
	/// the better of the two average action values.
	/// </summary>
	public void CalculateCloningImmActionValue(int cardId, float aveDefensiveImmActionValue, float aveOffensiveImmActionValue) {
		aivOffensiveImmAction[cardId] = Mathf.Max(0, aivCloningShare * Mathf.Max(aveDefensiveImmActionValue, aveOffensiveImmActionValue));
	}

	/// <summary>
	/// Step 7: a Replace card leaves for a free agent, whose action runs and whose threats are
	/// placed: the average free agent's offensive and action values.
	/// </summary>
	public void CalculateReplaceImmActionValue(int cardId, float aveDefensiveImmActionValue, float aveOffensiveImmActionValue,
	                                           float aveFreeAgentsOffensiveValue) {
		float value = aveFreeAgentsOffensiveValue + AivAverageFreeAgentActionValue(aveDefensiveImmActionValue, aveOffensiveImmActionValue);
		aivOffensiveImmAction[cardId] = Mathf.Max(0, value);
	}

	/// <summary>
	/// Step 8: the card's revenue for its cost. A buy point is worth what the average free agent
	/// brings per point of its cost; the revenue pays later and only if the card is played, and a
	/// card dearer than the average free agent loses a little for it.
	/// </summary>
	public void CalculateAiRevenueValue(int cardId, float cost, float aveFreeAgentsOffensiveValue,
	                                    float aveDefensiveImmActionValue, float aveOffensiveImmActionValue) {
		float value = 0;
		CardDictionaryControllerIFace data = this;
		if (cost > 0) {
			float freeAgentWorth = aveFreeAgentsOffensiveValue + AivAverageFreeAgentActionValue(aveDefensiveImmActionValue, aveOffensiveImmActionValue);
			float pointWorth = freeAgentWorth / cost;
			value = pointWorth * (aivRevenueDiscount * data.GetValue(cardId) + aivCostWeight * (cost - data.GetCost(cardId)));
		}

		aivRevenue[cardId] = value;
	}

	/// <summary>
	/// Step 9: the totals that GetAiTotalValue returns. Ends the run: the next step 1 starts a
	/// new one from nothing.
	/// </summary>
	public void CalculateAiTotalPlayerValues() {
		aivTotal.Clear();
		for (int i = 0; i < aivValuedIds.Count; i++) {
			int cardId = aivValuedIds[i];
			float total = aivOffensive[cardId] + aivDefensiveImmAction[cardId] + aivOffensiveImmAction[cardId] + aivRevenue[cardId];
			aivTotal[cardId] = total;
		}
		aivRunComplete = true;
	}

	// ------------------------------------------------------------------------------------------
	// Helpers
	// ------------------------------------------------------------------------------------------

	void AivReset() {
		aivRunComplete = false;
		aivValuedIds.Clear();
		aivOffensive.Clear();
		aivOffensiveMinusOneHit.Clear();
		aivOffensiveMinusTwoHits.Clear();
		aivOffensiveHitsToWalks.Clear();
		aivOffensiveHitsMinusBase.Clear();
		aivDefensiveImmAction.Clear();
		aivOffensiveImmAction.Clear();
		aivRevenue.Clear();
		aivTotal.Clear();
	}

	static CardController.HitTypes[] AivHits(ArrayList list) {
		List<CardController.HitTypes> hits = new List<CardController.HitTypes>();
		foreach (CardController.HitTypes hit in list) {
			if (hit != CardController.HitTypes.None) {
				hits.Add(hit);
			}
		}
		return hits.ToArray();
	}

	/// <summary>
	/// The average action value of the free agents valued in this run (Defensive plus
	/// Offensive); without any, half of each average.
	/// </summary>
	float AivAverageFreeAgentActionValue(float aveDefensiveImmActionValue, float aveOffensiveImmActionValue) {
		CardDictionaryControllerIFace data = this;
		float sum = 0;
		int count = 0;
		for (int i = 0; i < aivValuedIds.Count; i++) {
			int cardId = aivValuedIds[i];
			if (data.GetTeamId(cardId) == CardController.Teams.FreeAgents) {
				CardController.OffensiveImmediateActionType offensiveType = CardController.OffensiveImmediateActionType.None;
				if (data.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive) {
					offensiveType = data.GetOffensiveImmediateActionType(cardId);
				}
				// Replace cards' own values count a free agent already.
				if (offensiveType != CardController.OffensiveImmediateActionType.Replace) {
					sum += aivDefensiveImmAction[cardId] + aivOffensiveImmAction[cardId];
					count++;
				}
			}
		}
		if (count > 0) {
			return sum / count;
		}
		return 0.5f * (aveDefensiveImmActionValue + aveOffensiveImmActionValue);
	}

	/// <summary>
	/// The base states a card can find on its side: runners on (third, second, first) and the
	/// AI's chance of each.
	/// </summary>
	static bool[][] AivStates() {
		return new bool[][] {
			new bool[] { false, false, false },
			new bool[] { false, false, true },
			new bool[] { false, true, false },
			new bool[] { true, false, false },
			new bool[] { false, true, true },
			new bool[] { true, false, true },
			new bool[] { true, true, false },
			new bool[] { true, true, true }
		};
	}

	static float[] AivStateChances() {
		return new float[] {
			AI.AI_K_PROB_BASES_EMPTY,
			AI.AI_K_PROB_RUNNER_FIRST,
			AI.AI_K_PROB_RUNNER_SECOND,
			AI.AI_K_PROB_RUNNER_THIRD,
			AI.AI_K_PROB_RUNNER_FIRST_AND_SECOND,
			AI.AI_K_PROB_RUNNER_FIRST_AND_THIRD,
			AI.AI_K_PROB_RUNNER_SECOND_AND_THIRD,
			AI.AI_K_PROB_BASES_LOADED
		};
	}

	static PlayerPosition AivScratchPosition(bool third, bool second, bool first, CardController.Speed runnerSpeed) {
		return new PlayerPosition(third ? new BaseRunner(runnerSpeed) : null, second ? new BaseRunner(runnerSpeed) : null,
		                          first ? new BaseRunner(runnerSpeed) : null, null, 0, new int[0], new int[0], 0, -1, null);
	}

	/// <summary>
	/// The runs plus the change in runner worth that the hits produce, left to right, averaged
	/// over the base states (Average runners).
	/// </summary>
	static float AivExpectedValue(CardController.HitTypes[] hits, CardController.Speed speed) {
		if (hits.Length == 0) {
			return 0;
		}
		bool[][] states = AivStates();
		float[] chances = AivStateChances();
		float total = 0;
		float sumChances = 0;
		for (int s = 0; s < states.Length; s++) {
			PlayerPosition position = AivScratchPosition(states[s][0], states[s][1], states[s][2], CardController.Speed.Average);
			float before = position.GetRunnerValue();
			for (int h = 0; h < hits.Length; h++) {
				position.ProcessHit(hits[h], speed);
			}
			total += chances[s] * (position.runs + position.GetRunnerValue() - before);
			sumChances += chances[s];
		}
		return sumChances > 0 ? total / sumChances : 0;
	}

	static CardController.HitTypes[] AivCancelHighest(CardController.HitTypes[] hits, int count) {
		CardController.HitTypes[] result = (CardController.HitTypes[])hits.Clone();
		for (int c = 0; c < count; c++) {
			int best = -1;
			for (int i = 0; i < result.Length; i++) {
				if (result[i] != CardController.HitTypes.None && (best < 0 || (int)result[i] > (int)result[best])) {
					best = i;
				}
			}
			if (best < 0) {
				break;
			}
			result[best] = CardController.HitTypes.None;
		}
		return result;
	}

	static CardController.HitTypes[] AivToWalks(CardController.HitTypes[] hits) {
		CardController.HitTypes[] result = new CardController.HitTypes[hits.Length];
		for (int i = 0; i < hits.Length; i++) {
			result[i] = hits[i] == CardController.HitTypes.None ? CardController.HitTypes.None : CardController.HitTypes.Walk;
		}
		return result;
	}

	static CardController.HitTypes[] AivMinusBase(CardController.HitTypes[] hits) {
		CardController.HitTypes[] result = new CardController.HitTypes[hits.Length];
		for (int i = 0; i < hits.Length; i++) {
			switch (hits[i]) {
				case CardController.HitTypes.Double: result[i] = CardController.HitTypes.Single; break;
				case CardController.HitTypes.Triple: result[i] = CardController.HitTypes.Double; break;
				case CardController.HitTypes.HomeRun: result[i] = CardController.HitTypes.Triple; break;
				default: result[i] = CardController.HitTypes.None; break;
			}
		}
		return result;
	}

	/// <summary>
	/// The chance of at least 'needed' successes in n tries of chance p.
	/// </summary>
	static float AivChanceAtLeast(int n, float p, int needed) {
		if (needed <= 0) {
			return 1;
		}
		if (needed > n || p <= 0) {
			return 0;
		}
		float chance = 0;
		for (int k = needed; k <= n; k++) {
			float ways = 1;
			for (int j = 1; j <= k; j++) {
				ways = ways * (n - k + j) / j;
			}
			chance += ways * Mathf.Pow(p, k) * Mathf.Pow(1 - p, n - k);
		}
		return chance;
	}

	/// <summary>
	/// The chances of a runner being Slow, Average or Fast, from the valued cards.
	/// </summary>
	static float[] AivSpeedChances(int numSlow, int numAverage, int numFast) {
		int total = numSlow + numAverage + numFast;
		if (total <= 0) {
			return new float[] { 0, 1, 0 };
		}
		return new float[] { (float)numSlow / total, (float)numAverage / total, (float)numFast / total };
	}

	/// <summary>
	/// Every way of filling a base state with runner speeds, with its chance: calls back with a
	/// scratch position for each.
	/// </summary>
	delegate float AivStateValue(PlayerPosition position);

	static float AivExpectedOverSpeeds(int numSlow, int numAverage, int numFast, AivStateValue valueOf) {
		bool[][] states = AivStates();
		float[] chances = AivStateChances();
		float[] speedChances = AivSpeedChances(numSlow, numAverage, numFast);
		CardController.Speed[] speeds = new CardController.Speed[] { CardController.Speed.Slow, CardController.Speed.Average, CardController.Speed.Fast };
		float total = 0;
		float sumChances = 0;

		for (int s = 0; s < states.Length; s++) {
			sumChances += chances[s];
			for (int t = 0; t < 3; t++) {
				if (!states[s][0] && t > 0) continue;
				for (int u = 0; u < 3; u++) {
					if (!states[s][1] && u > 0) continue;
					for (int f = 0; f < 3; f++) {
						if (!states[s][2] && f > 0) continue;
						float chance = chances[s];
						PlayerPosition position = AivScratchPosition(false, false, false, CardController.Speed.Average);
						if (states[s][0]) { position.board.thirdBase = new BaseRunner(speeds[t]); chance *= speedChances[t]; }
						if (states[s][1]) { position.board.secondBase = new BaseRunner(speeds[u]); chance *= speedChances[u]; }
						if (states[s][2]) { position.board.firstBase = new BaseRunner(speeds[f]); chance *= speedChances[f]; }
						if (chance > 0) {
							total += chance * valueOf(position);
						}
					}
				}
			}
		}
		return sumChances > 0 ? total / sumChances : 0;
	}

	/// <summary>
	/// The worth of the other side's runners a pickoff removes (lead runners of a listed speed,
	/// up to the card's number), as DoPickoff does.
	/// </summary>
	static float AivExpectedPickoffValue(int numToPickoff, ArrayList speeds, int numSlow, int numAverage, int numFast) {
		if (numToPickoff <= 0) {
			return 0;
		}
		return AivExpectedOverSpeeds(numSlow, numAverage, numFast, delegate(PlayerPosition position) {
			float before = position.GetRunnerValue();
			position.board.PickOff(speeds, numToPickoff);
			return before - position.GetRunnerValue();
		});
	}

	/// <summary>
	/// The runs and runner worth a stolen base adds, as DoStolenBase moves runners.
	/// </summary>
	static float AivExpectedStolenBaseValue(ArrayList speeds, int numSlow, int numAverage, int numFast) {
		return AivExpectedOverSpeeds(numSlow, numAverage, numFast, delegate(PlayerPosition position) {
			float before = position.GetRunnerValue();
			position.StealBases(speeds);
			return position.runs + position.GetRunnerValue() - before;
		});
	}

	/// <summary>
	/// The runs and runner worth a clutch hit adds, as DoClutchHit moves runners (only with a
	/// runner on second or third).
	/// </summary>
	static float AivExpectedClutchValue(CardController.HitTypes clutchHit, CardController.Speed speed) {
		bool[][] states = AivStates();
		float[] chances = AivStateChances();
		float total = 0;
		float sumChances = 0;
		for (int s = 0; s < states.Length; s++) {
			sumChances += chances[s];
			bool third = states[s][0], second = states[s][1], first = states[s][2];
			if (!third && !second) {
				continue;
			}
			PlayerPosition position = AivScratchPosition(third, second, first, CardController.Speed.Average);
			float before = position.GetRunnerValue();
			int runs = (third ? 1 : 0) + (second ? 1 : 0);
			Board board = position.board;
			BaseRunner newThird = null;
			if (first) {
				if (clutchHit == CardController.HitTypes.Single) {
					newThird = board.firstBase;
				}
				else {
					runs++;
				}
			}
			board.thirdBase = newThird;
			board.secondBase = clutchHit == CardController.HitTypes.Double ? new BaseRunner(speed) : null;
			board.firstBase = clutchHit == CardController.HitTypes.Single ? new BaseRunner(speed) : null;
			total += chances[s] * (runs + position.GetRunnerValue() - before);
		}
		return sumChances > 0 ? total / sumChances : 0;
	}
}
