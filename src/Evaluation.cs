using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The AI's look-ahead: both sides' positions and the side to move, with the board rules of
/// GameControlScript applied to the position model instead of GameObjects.
///
/// A turn on the board (GameControlScript.PlayCard) is: the mover's card runs its immediate
/// action, then the threatened hits waiting at the other side's home plate resolve for that
/// side, then the mover's card places its threats at the mover's own home plate, where they wait
/// for the other side's next card. So:
/// - the side to move is fixed for the life of an Evaluation, and every method acts for it;
/// - PlayCard plays the mover's board.batter card (set by the caller): action, then ResolveHits;
///   the card's threats stay as the mover's batter;
/// - ResolveHits resolves the NON-moving side's batter for the non-moving side (its runners
///   advance, its runs go up) and clears that home plate;
/// - GetScore is seen from the side to move: higher is better for it.
/// The constructor copies both positions, so simulations never touch the caller's objects.
/// </summary>
public class Evaluation {

	public PlayerPosition player1Position;
	public PlayerPosition player2Position;

	GameControlScript.Players sideToMove;
	CardDictionaryControllerIFace cardDictionary;

	// The threats assumed for a free agent dealt by Gambler or Replace, which the model cannot
	// know in advance.
	static readonly CardController.HitTypes[] unknownFreeAgentThreats = new CardController.HitTypes[] { CardController.HitTypes.Single };

	public Evaluation(PlayerPosition player1Position, PlayerPosition player2Position,
	                  GameControlScript.Players sideToMove, CardDictionaryControllerIFace cardDictionary) {
		this.player1Position = player1Position.Copy();
		this.player2Position = player2Position.Copy();
		this.sideToMove = sideToMove;
		this.cardDictionary = cardDictionary;
	}

	Evaluation Copy() {
		return new Evaluation(player1Position, player2Position, sideToMove, cardDictionary);
	}

	PlayerPosition Mover() {
		return sideToMove == GameControlScript.Players.Player1 ? player1Position : player2Position;
	}

	PlayerPosition NonMover() {
		return sideToMove == GameControlScript.Players.Player1 ? player2Position : player1Position;
	}

	// ------------------------------------------------------------------------------------------
	// Public API (called by AI and GameControlScript)
	// ------------------------------------------------------------------------------------------

	/// <summary>
	/// The mover plays the card standing as its batter (AI.SimulateCardPlay sets it and takes the
	/// card out of the hand): its immediate action runs, then the other side's threatened hits
	/// resolve. The card's threats stay at the mover's home plate; the card goes on the discards.
	/// </summary>
	public void PlayCard() {
		PlayerPosition mover = Mover();
		PlayerPosition other = NonMover();

		int cardId = mover.board.batter.cardId;
		mover.RemoveFromHand(cardId);
		ApplyImmediateAction(mover, other, cardId, cardDictionary.GetSpeed(cardId), cardId, false, true);

		ResolveHits();

		FinishPlay(mover, cardId);
	}

	/// <summary>
	/// Resolves the threatened hits at the non-moving side's home plate for that side, and clears
	/// them (GameControlScript.ResolveHits(sideToMove)).
	/// </summary>
	public void ResolveHits() {
		NonMover().ResolveOwnThreats();
	}

	/// <summary>
	/// Runs only the card's immediate action for the side to move (a Cloning card clones the
	/// best action of the mover's discards). No hits resolve and the hand is left as it is.
	/// </summary>
	public void ResolveImmediateAction(int cardId) {
		ApplyImmediateAction(Mover(), NonMover(), cardId, cardDictionary.GetSpeed(cardId), cardId, false, true);
	}

	/// <summary>
	/// The mover sends pinch hitter cardId from its hand to the dugout and plays its on-deck card
	/// instead: the on-deck card becomes the batter and its immediate action runs. The other
	/// side's hits are not resolved here (the caller calls ResolveHits).
	/// </summary>
	public void ResolvePinchHitWithOnDeck(int cardId) {
		PlayerPosition mover = Mover();
		PlayerPosition other = NonMover();

		mover.RemoveFromHand(cardId);

		int onDeckCardId = mover.onDeckCardId;
		mover.onDeckCardId = -1;
		mover.board.batter = new Batter(onDeckCardId, cardDictionary);
		ApplyImmediateAction(mover, other, onDeckCardId, cardDictionary.GetSpeed(onDeckCardId), onDeckCardId, false, true);
		FinishPlay(mover, onDeckCardId);
	}

	/// <summary>
	/// The mover plays its on-deck card as a visitor's save: the card goes to the dugout, runs its
	/// action only if it is Defensive, and places no threats (GameControlScript.PlayCardAsVisitorSave).
	/// The final hits are not resolved here (the caller calls ResolveHits).
	/// </summary>
	public void ResolveVisitorSaveWithOnDeck() {
		PlayerPosition mover = Mover();
		PlayerPosition other = NonMover();

		int onDeckCardId = mover.onDeckCardId;
		mover.onDeckCardId = -1;
		if (cardDictionary.GetImmediateActionType(onDeckCardId) == CardController.ImmediateActionType.Defensive) {
			ApplyImmediateAction(mover, other, onDeckCardId, cardDictionary.GetSpeed(onDeckCardId), onDeckCardId, true, false);
		}
	}

	/// <summary>
	/// The position seen from the side to move (higher is better for it): for each side, its runs
	/// once the hits at its home plate resolve, plus the worth of the runners then on base
	/// (AI.AI_K_VALUE_RUNNER_*); the score is the mover's total minus the other side's.
	/// </summary>
	public float GetScore() {
		return GetPotential(Mover()) - GetPotential(NonMover());
	}

	/// <summary>
	/// The id among the mover's discards whose immediate action, cloned now, leaves the best
	/// score once the other side's hits resolve; -1 when no discard has a clonable action.
	/// Leadoff, Cloning, Optional and action-less cards are never cloned, nor is the Cloning card
	/// being played.
	/// </summary>
	public int GetBestCloneAction() {
		PlayerPosition mover = Mover();
		int cloningCardId = FindCloningCardId(mover);
		CardController.Speed speed = cloningCardId > 0 ? cardDictionary.GetSpeed(cloningCardId) : (mover.board.batter != null ? mover.board.batter.speed : CardController.Speed.Average);

		// On the board the Cloning card clones before its own threats are placed: count them in.
		Evaluation work = this;
		if (cloningCardId > 0 && mover.board.batter == null) {
			work = Copy();
			work.Mover().board.batter = new Batter(cloningCardId, cardDictionary);
		}

		int best = work.ChooseClone(cloningCardId, speed, true);
		if (best <= 0) {
			// Nothing looks useful in the model: any clonable discard is still a legal choice.
			best = work.ChooseClone(cloningCardId, speed, false);
		}
		return best;
	}

	public override string ToString() {
		return "P1: " + player1Position.ToString() + " | P2: " + player2Position.ToString() + " | to move: " + sideToMove;
	}

	// ------------------------------------------------------------------------------------------
	// Rules
	// ------------------------------------------------------------------------------------------

	float GetPotential(PlayerPosition position) {
		PlayerPosition copy = position.Copy();
		copy.ResolveOwnThreats();
		return copy.runs + copy.GetRunnerValue();
	}

	/// <summary>
	/// After a card is played: it is the last card played and lies on top of the discards. A
	/// Replace card goes to the dugout instead, and its unknown free agent is not recorded.
	/// </summary>
	void FinishPlay(PlayerPosition mover, int cardId) {
		mover.lastCardPlayed = cardId;
		if (cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive
		    && cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Replace) {
			return;
		}
		mover.AddToDiscards(cardId);
	}

	/// <summary>
	/// GameControlScript.DoImmediateAction on the model. cardId is the card whose action runs,
	/// hitSpeed the speed of any hit it creates (the Cloning card's speed when cloned), and
	/// playedCardId the card actually played (left out of the discard counts, as the board's
	/// GetNaturalCount(false)/GetCyborgCount(false) leave out the top card).
	/// </summary>
	void ApplyImmediateAction(PlayerPosition mover, PlayerPosition other, int cardId, CardController.Speed hitSpeed,
	                          int playedCardId, bool visitorSave, bool allowCloning) {
		switch (cardDictionary.GetImmediateActionType(cardId)) {
			case CardController.ImmediateActionType.Defensive:
				ApplyDefensiveAction(mover, other, cardId, playedCardId);
				break;
			case CardController.ImmediateActionType.Offensive:
				if (!visitorSave) {
					ApplyOffensiveAction(mover, other, cardId, hitSpeed, playedCardId, allowCloning);
				}
				break;
		}
	}

	void ApplyDefensiveAction(PlayerPosition mover, PlayerPosition other, int cardId, int playedCardId) {
		Batter otherBatter = other.board.batter;
		bool otherHasThreats = otherBatter != null && otherBatter.threats.Length > 0;

		switch (cardDictionary.GetDefensiveImmediateActionType(cardId)) {
			case CardController.DefensiveImmediateActionType.CancelHits: {
				int otherLastCard = GetLastCardPlayed(other);
				if (otherHasThreats && otherLastCard > 0
				    && PlayerPosition.ListContains(cardDictionary.GetCancelHitsVersusTypes(cardId), (int)cardDictionary.GetPlayerType(otherLastCard))) {
					CancelHighestHits(otherBatter, cardDictionary.GetNumHitsToCancel(cardId));
				}
				break;
			}

			case CardController.DefensiveImmediateActionType.HitsMinusBase:
				if (otherHasThreats) {
					for (int i = 0; i < otherBatter.threats.Length; i++) {
						switch (otherBatter.threats[i]) {
							case CardController.HitTypes.Walk:
							case CardController.HitTypes.Single:
								otherBatter.threats[i] = CardController.HitTypes.None;
								break;
							case CardController.HitTypes.Double:
								otherBatter.threats[i] = CardController.HitTypes.Single;
								break;
							case CardController.HitTypes.Triple:
								otherBatter.threats[i] = CardController.HitTypes.Double;
								break;
							case CardController.HitTypes.HomeRun:
								otherBatter.threats[i] = CardController.HitTypes.Triple;
								break;
						}
					}
				}
				break;

			case CardController.DefensiveImmediateActionType.HitsToWalks:
				if (otherHasThreats) {
					for (int i = 0; i < otherBatter.threats.Length; i++) {
						if (otherBatter.threats[i] != CardController.HitTypes.None) {
							otherBatter.threats[i] = CardController.HitTypes.Walk;
						}
					}
				}
				break;

			case CardController.DefensiveImmediateActionType.Pickoff:
			case CardController.DefensiveImmediateActionType.DoublePlay: {
				other.board.PickOff(cardDictionary.GetPickOffRunnerSpeeds(cardId), cardDictionary.GetNumRunnersToPickoff(cardId));
				break;
			}

			case CardController.DefensiveImmediateActionType.Slider:
				if (mover.CountDiscardsOfType(CardController.PlayerTypes.Cyborg, playedCardId) > 1) {
					CancelAllHits(otherBatter);
				}
				break;

			case CardController.DefensiveImmediateActionType.Hold:
				if (mover.runs < other.runs) {
					CancelAllHits(otherBatter);
				}
				break;

			case CardController.DefensiveImmediateActionType.Closer:
				if (mover.runs > other.runs) {
					CancelAllHits(otherBatter);
				}
				break;
		}
	}

	void ApplyOffensiveAction(PlayerPosition mover, PlayerPosition other, int cardId, CardController.Speed hitSpeed,
	                          int playedCardId, bool allowCloning) {
		switch (cardDictionary.GetOffensiveImmediateActionType(cardId)) {
			case CardController.OffensiveImmediateActionType.Leadoff: {
				// Only as the first card of a full hand (six before the play, five after).
				int handCount = mover.handCards.Length;
				if (mover.HandContains(cardId)) {
					handCount--;
				}
				if (handCount == 5) {
					mover.ProcessHit(cardDictionary.GetLeadOffHitType(cardId), cardDictionary.GetSpeed(cardId));
				}
				break;
			}

			case CardController.OffensiveImmediateActionType.StolenBase: {
				mover.StealBases(cardDictionary.GetStolenBaseRunnerSpeeds(cardId));
				break;
			}

			case CardController.OffensiveImmediateActionType.Clutch: {
				// Runners on second and third score; the runner on first reaches third on a
				// clutch Single and scores on a Double; the batter takes first or second.
				Board board = mover.board;
				if (board.thirdBase != null || board.secondBase != null) {
					CardController.HitTypes clutchHit = cardDictionary.GetClutchHitType(cardId);
					BaseRunner newThird = null;
					BaseRunner newSecond = null;
					BaseRunner newFirst = null;
					if (board.thirdBase != null) {
						mover.runs++;
					}
					if (board.secondBase != null) {
						mover.runs++;
					}
					if (board.firstBase != null) {
						if (clutchHit == CardController.HitTypes.Single) {
							newThird = board.firstBase;
						}
						else {
							mover.runs++;
						}
					}
					if (clutchHit == CardController.HitTypes.Single) {
						newFirst = new BaseRunner(hitSpeed);
					}
					else if (clutchHit == CardController.HitTypes.Double) {
						newSecond = new BaseRunner(hitSpeed);
					}
					board.thirdBase = newThird;
					board.secondBase = newSecond;
					board.firstBase = newFirst;
				}
				break;
			}

			case CardController.OffensiveImmediateActionType.QuickEye: {
				int otherLastCard = GetLastCardPlayed(other);
				if (otherLastCard > 0 && PlayerPosition.ListContains(cardDictionary.GetQuickEyeHitAgainst(cardId), (int)cardDictionary.GetPlayerType(otherLastCard))) {
					mover.ProcessHit(cardDictionary.GetQuickEyeHitType(cardId), hitSpeed);
				}
				break;
			}

			case CardController.OffensiveImmediateActionType.Cloning:
				if (allowCloning) {
					int clonedCardId = ChooseClone(playedCardId, hitSpeed, true);
					if (clonedCardId > 0) {
						ApplyImmediateAction(mover, other, clonedCardId, hitSpeed, playedCardId, false, false);
					}
				}
				break;

			case CardController.OffensiveImmediateActionType.Gambler:
				// The card's own threats are never placed; a free agent's threats are, at the
				// Gambler's speed.
				ReplaceBatterThreats(mover, cardId, hitSpeed);
				break;

			case CardController.OffensiveImmediateActionType.Replace:
				// The card leaves; a free agent's action runs and its threats are placed.
				ReplaceBatterThreats(mover, cardId, hitSpeed);
				break;

			case CardController.OffensiveImmediateActionType.TeamworkForEach: {
				int naturals = mover.CountDiscardsOfType(CardController.PlayerTypes.Natural, playedCardId);
				CardController.HitTypes hit = cardDictionary.GetTeamworkHitType(cardId);
				for (int i = 0; i < naturals; i++) {
					mover.ProcessHit(hit, hitSpeed);
				}
				break;
			}

			case CardController.OffensiveImmediateActionType.TeamworkThreshold:
				if (mover.CountDiscardsOfType(CardController.PlayerTypes.Natural, playedCardId) >= cardDictionary.GetTeamworkThreshold(cardId)) {
					mover.ProcessHit(cardDictionary.GetTeamworkHitType(cardId), hitSpeed);
				}
				break;

			case CardController.OffensiveImmediateActionType.Rally:
				if (mover.runs < other.runs) {
					foreach (CardController.HitTypes hit in cardDictionary.GetRallyHits(cardId)) {
						mover.ProcessHit(hit, hitSpeed);
					}
				}
				break;

			// TeamworkNext, RallyNext and RallyAllNext only add hits to later cards, which lie
			// beyond this look-ahead.
		}
	}

	void ReplaceBatterThreats(PlayerPosition mover, int cardId, CardController.Speed speed) {
		Batter batter = new Batter(speed, unknownFreeAgentThreats);
		batter.cardId = cardId;
		mover.board.batter = batter;
	}

	/// <summary>
	/// DoCancelHits: the highest hits go first (ReverseComparer on the hit values).
	/// </summary>
	static void CancelHighestHits(Batter batter, int count) {
		int length = batter.threats.Length;
		int[] values = new int[length];
		int[] indices = new int[length];
		for (int i = 0; i < length; i++) {
			values[i] = (int)batter.threats[i];
			indices[i] = i;
		}
		// A stable sort, so equal hits are cancelled left to right.
		for (int i = 1; i < length; i++) {
			int value = values[i];
			int index = indices[i];
			int j = i - 1;
			while (j >= 0 && values[j] < value) {
				values[j + 1] = values[j];
				indices[j + 1] = indices[j];
				j--;
			}
			values[j + 1] = value;
			indices[j + 1] = index;
		}
		for (int cnt = 0; cnt < count && cnt < length; cnt++) {
			batter.threats[indices[cnt]] = CardController.HitTypes.None;
		}
	}

	static void CancelAllHits(Batter batter) {
		if (batter == null) {
			return;
		}
		for (int i = 0; i < batter.threats.Length; i++) {
			batter.threats[i] = CardController.HitTypes.None;
		}
	}

	// ------------------------------------------------------------------------------------------
	// Cloning
	// ------------------------------------------------------------------------------------------

	/// <summary>
	/// The Cloning card being played by the mover: its batter card, else its top discard (on the
	/// board the Cloning card is already on the discards when it clones), else none.
	/// </summary>
	int FindCloningCardId(PlayerPosition mover) {
		if (mover.board.batter != null && IsCloningCard(mover.board.batter.cardId)) {
			return mover.board.batter.cardId;
		}
		if (IsCloningCard(mover.topDiscardCardId)) {
			return mover.topDiscardCardId;
		}
		return -1;
	}

	bool IsCloningCard(int cardId) {
		return cardId > 0 && cardDictionary.GetImmediateActionType(cardId) == CardController.ImmediateActionType.Offensive
			&& cardDictionary.GetOffensiveImmediateActionType(cardId) == CardController.OffensiveImmediateActionType.Cloning;
	}

	/// <summary>
	/// Tries each clonable discard of the mover on a copy of this evaluation (its action with the
	/// Cloning card's speed, then the other side's hits) and keeps the best score. Equal scores go
	/// to the card the AI values higher, then to the earlier discard.
	/// </summary>
	int ChooseClone(int cloningCardId, CardController.Speed speed, bool usefulOnly) {
		PlayerPosition mover = Mover();
		PlayerPosition other = NonMover();

		int bestCardId = -1;
		float bestScore = 0;
		float bestValue = 0;
		List<int> tried = new List<int>();

		for (int i = 0; i < mover.discards.Length; i++) {
			int candidate = mover.discards[i];
			if (candidate == cloningCardId || tried.Contains(candidate)) {
				continue;
			}
			tried.Add(candidate);

			if (!IsClonable(candidate)) {
				continue;
			}
			if (usefulOnly && !IsActionUseful(mover, other, candidate, cloningCardId)) {
				continue;
			}

			Evaluation trial = Copy();
			trial.ApplyImmediateAction(trial.Mover(), trial.NonMover(), candidate, speed, cloningCardId, false, false);
			trial.ResolveHits();
			float score = trial.GetScore();
			float value = ((CardDictionaryController)cardDictionary).GetAiTotalValue(candidate);

			if (bestCardId <= 0 || score > bestScore || (score == bestScore && value > bestValue)) {
				bestCardId = candidate;
				bestScore = score;
				bestValue = value;
			}
		}

		return bestCardId;
	}

	bool IsClonable(int cardId) {
		switch (cardDictionary.GetImmediateActionType(cardId)) {
			case CardController.ImmediateActionType.Defensive:
				return true;
			case CardController.ImmediateActionType.Offensive:
				CardController.OffensiveImmediateActionType type = cardDictionary.GetOffensiveImmediateActionType(cardId);
				return type != CardController.OffensiveImmediateActionType.Leadoff && type != CardController.OffensiveImmediateActionType.Cloning;
			default:
				return false;
		}
	}

	/// <summary>
	/// GameControlScript.IsImmediateActionUseful(cardId, false, true) on the model: would the
	/// action do anything now.
	/// </summary>
	bool IsActionUseful(PlayerPosition mover, PlayerPosition other, int cardId, int playedCardId) {
		Batter otherBatter = other.board.batter;
		bool otherHasThreats = otherBatter != null && otherBatter.GetLiveThreatCount() > 0;

		switch (cardDictionary.GetImmediateActionType(cardId)) {
			case CardController.ImmediateActionType.Defensive:
				switch (cardDictionary.GetDefensiveImmediateActionType(cardId)) {
					case CardController.DefensiveImmediateActionType.CancelHits: {
						int otherLastCard = GetLastCardPlayed(other);
						return otherHasThreats && otherLastCard > 0
							&& PlayerPosition.ListContains(cardDictionary.GetCancelHitsVersusTypes(cardId), (int)cardDictionary.GetPlayerType(otherLastCard));
					}
					case CardController.DefensiveImmediateActionType.HitsToWalks:
					case CardController.DefensiveImmediateActionType.HitsMinusBase:
						return otherHasThreats;
					case CardController.DefensiveImmediateActionType.Pickoff:
					case CardController.DefensiveImmediateActionType.DoublePlay: {
						ArrayList speeds = cardDictionary.GetPickOffRunnerSpeeds(cardId);
						Board board = other.board;
						return (board.thirdBase != null && PlayerPosition.ListContains(speeds, (int)board.thirdBase.speed))
							|| (board.secondBase != null && PlayerPosition.ListContains(speeds, (int)board.secondBase.speed))
							|| (board.firstBase != null && PlayerPosition.ListContains(speeds, (int)board.firstBase.speed));
					}
					case CardController.DefensiveImmediateActionType.Slider:
						return otherHasThreats && mover.CountDiscardsOfType(CardController.PlayerTypes.Cyborg, playedCardId) > 1;
					case CardController.DefensiveImmediateActionType.Closer:
						return otherHasThreats && mover.runs > other.runs;
					case CardController.DefensiveImmediateActionType.Hold:
						return otherHasThreats && mover.runs < other.runs;
				}
				return false;

			case CardController.ImmediateActionType.Offensive:
				switch (cardDictionary.GetOffensiveImmediateActionType(cardId)) {
					case CardController.OffensiveImmediateActionType.StolenBase: {
						ArrayList speeds = cardDictionary.GetStolenBaseRunnerSpeeds(cardId);
						Board board = mover.board;
						return (board.thirdBase != null && PlayerPosition.ListContains(speeds, (int)board.thirdBase.speed))
							|| (board.secondBase != null && PlayerPosition.ListContains(speeds, (int)board.secondBase.speed) && board.thirdBase == null)
							|| (board.firstBase != null && PlayerPosition.ListContains(speeds, (int)board.firstBase.speed) && board.secondBase == null);
					}
					case CardController.OffensiveImmediateActionType.Clutch:
						return mover.board.thirdBase != null || mover.board.secondBase != null;
					case CardController.OffensiveImmediateActionType.QuickEye: {
						int otherLastCard = GetLastCardPlayed(other);
						return otherLastCard > 0 && PlayerPosition.ListContains(cardDictionary.GetQuickEyeHitAgainst(cardId), (int)cardDictionary.GetPlayerType(otherLastCard));
					}
					case CardController.OffensiveImmediateActionType.Gambler:
					case CardController.OffensiveImmediateActionType.Replace:
						return true;
					case CardController.OffensiveImmediateActionType.TeamworkForEach:
						return mover.CountDiscardsOfType(CardController.PlayerTypes.Natural, playedCardId) >= 1;
					case CardController.OffensiveImmediateActionType.TeamworkThreshold:
						return mover.CountDiscardsOfType(CardController.PlayerTypes.Natural, playedCardId) >= cardDictionary.GetTeamworkThreshold(cardId);
					case CardController.OffensiveImmediateActionType.TeamworkNext:
						return CountHandOfType(mover, CardController.PlayerTypes.Natural) >= 2;
					case CardController.OffensiveImmediateActionType.Rally:
						return mover.runs < other.runs;
					case CardController.OffensiveImmediateActionType.RallyNext:
					case CardController.OffensiveImmediateActionType.RallyAllNext:
						return mover.runs < other.runs && mover.handCards.Length >= 1;
				}
				return false;
		}
		return false;
	}

	int CountHandOfType(PlayerPosition position, CardController.PlayerTypes playerType) {
		int count = 0;
		for (int i = 0; i < position.handCards.Length; i++) {
			if (cardDictionary.GetPlayerType(position.handCards[i]) == playerType) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// The card the other side played last (its top discard), 0 when it has played none.
	/// </summary>
	static int GetLastCardPlayed(PlayerPosition position) {
		if (position.lastCardPlayed > 0) {
			return position.lastCardPlayed;
		}
		return position.topDiscardCardId > 0 ? position.topDiscardCardId : 0;
	}
}
