using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One side's field in the AI's look-ahead model: the runners on third, second and first, and
/// the batter at home plate, i.e. the threatened hits that resolve at the other side's next card.
/// null means an empty base or no pawn at home plate.
/// </summary>
public class Board {
	internal BaseRunner thirdBase;
	internal BaseRunner secondBase;
	internal BaseRunner firstBase;
	public Batter batter;

	internal Board Copy() {
		Board copy = new Board();
		copy.thirdBase = thirdBase == null ? null : thirdBase.Copy();
		copy.secondBase = secondBase == null ? null : secondBase.Copy();
		copy.firstBase = firstBase == null ? null : firstBase.Copy();
		copy.batter = batter == null ? null : batter.Copy();
		return copy;
	}

	// Each pass removes the lead runner of a listed speed, as the board's pickoff does.
	internal void PickOff(ArrayList speeds, int passes) {
		for (int pass = 0; pass < passes; pass++) {
			if (thirdBase != null && PlayerPosition.ListContains(speeds, (int)thirdBase.speed)) {
				thirdBase = null;
			}
			else if (secondBase != null && PlayerPosition.ListContains(speeds, (int)secondBase.speed)) {
				secondBase = null;
			}
			else if (firstBase != null && PlayerPosition.ListContains(speeds, (int)firstBase.speed)) {
				firstBase = null;
			}
			else {
				break;
			}
		}
	}

	internal int GetRunnerCount() {
		int count = 0;
		if (thirdBase != null) count++;
		if (secondBase != null) count++;
		if (firstBase != null) count++;
		return count;
	}
}

/// <summary>
/// One side's position in the AI's look-ahead model: its board, runs, hand, discards, top
/// discard (0 = empty pile), on-deck card (-1 = none) and the last card it played. The base
/// running rules are those of GameControlScript.ProcessHit.
/// </summary>
public class PlayerPosition {

	public Board board;
	public int runs;
	public int[] handCards;
	internal int[] discards;
	internal int topDiscardCardId;
	internal int onDeckCardId;
	public int lastCardPlayed;

	CardDictionaryControllerIFace cardDictionary;

	public PlayerPosition(BaseRunner thirdBase, BaseRunner secondBase, BaseRunner firstBase, Batter batter, int runs,
	                      int[] handCards, int[] discards, int topDiscardCardId, int onDeckCardId,
	                      CardDictionaryControllerIFace cardDictionary) {
		board = new Board();
		board.thirdBase = thirdBase;
		board.secondBase = secondBase;
		board.firstBase = firstBase;
		board.batter = batter;
		this.runs = runs;
		this.handCards = (int[])handCards.Clone();
		this.discards = (int[])discards.Clone();
		this.topDiscardCardId = topDiscardCardId;
		this.onDeckCardId = onDeckCardId;
		this.lastCardPlayed = topDiscardCardId > 0 ? topDiscardCardId : -1;
		this.cardDictionary = cardDictionary;
	}

	// From third down, listed runners advance one base; a runner who cannot steal blocks the
	// runners behind him, as the board's stolen base does.
	internal void StealBases(ArrayList speeds) {
		bool thirdOccupied = false;
		bool secondOccupied = false;
		if (board.thirdBase != null) {
			if (ListContains(speeds, (int)board.thirdBase.speed)) {
				runs++;
				board.thirdBase = null;
			}
			else {
				thirdOccupied = true;
			}
		}
		if (board.secondBase != null) {
			if (ListContains(speeds, (int)board.secondBase.speed) && !thirdOccupied) {
				board.thirdBase = board.secondBase;
				board.secondBase = null;
			}
			else {
				secondOccupied = true;
			}
		}
		if (board.firstBase != null && ListContains(speeds, (int)board.firstBase.speed) && !secondOccupied) {
			board.secondBase = board.firstBase;
			board.firstBase = null;
		}
	}

	// Contains for the card data's lists of boxed enums, compared by value.
	internal static bool ListContains(ArrayList list, int value) {
		foreach (object item in list) {
			if (System.Convert.ToInt32(item) == value) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A deep copy: simulations on the copy leave this position as it is.
	/// </summary>
	internal PlayerPosition Copy() {
		PlayerPosition copy = new PlayerPosition(null, null, null, null, runs, handCards, discards, topDiscardCardId, onDeckCardId, cardDictionary);
		copy.board = board.Copy();
		copy.lastCardPlayed = lastCardPlayed;
		return copy;
	}

	/// <summary>
	/// The runs this side will have once the threatened hits at its home plate resolve, if the
	/// other side does nothing about them. Runners left on base add nothing.
	/// </summary>
	public int CalculateRunsPotential() {
		PlayerPosition copy = Copy();
		copy.ResolveOwnThreats();
		return copy.runs;
	}

	/// <summary>
	/// Resolves the hits at this side's home plate, left to right, and clears home plate
	/// (GameControlScript.ResolveHits, seen from the hitting side).
	/// </summary>
	internal void ResolveOwnThreats() {
		Batter batter = board.batter;
		board.batter = null;

		if (batter == null) {
			return;
		}

		for (int i = 0; i < batter.threats.Length; i++) {
			ProcessHit(batter.threats[i], batter.speed);
		}
	}

	/// <summary>
	/// One hit by a batter of the given speed, moving this side's runners as
	/// GameControlScript.ProcessHit does:
	/// Walk: only forced runners move, batter to first.
	/// Single: third scores; second scores unless Slow (then third); first goes to third if Fast
	/// and third is free after the hit, else to second; batter to first.
	/// Double: second and third score; first scores if Fast, else third; batter to second.
	/// Triple: everyone scores, batter to third. Home run: everyone and the batter score.
	/// None (a cancelled hit) does nothing.
	/// </summary>
	internal void ProcessHit(CardController.HitTypes hit, CardController.Speed batterSpeed) {
		BaseRunner third = board.thirdBase;
		BaseRunner second = board.secondBase;
		BaseRunner first = board.firstBase;
		BaseRunner batterRunner = new BaseRunner(batterSpeed);

		switch (hit) {
			case CardController.HitTypes.Walk:
				if (third != null && second != null && first != null) {
					runs++;
					third = null;
				}
				if (second != null && first != null) {
					third = second;
					second = null;
				}
				if (first != null) {
					second = first;
					first = null;
				}
				first = batterRunner;
				break;

			case CardController.HitTypes.Single: {
				BaseRunner newThird = null;
				BaseRunner newSecond = null;
				if (third != null) {
					runs++;
				}
				if (second != null) {
					if (second.speed == CardController.Speed.Slow) {
						newThird = second;
					}
					else {
						runs++;
					}
				}
				if (first != null) {
					if (first.speed == CardController.Speed.Fast && newThird == null) {
						newThird = first;
					}
					else {
						newSecond = first;
					}
				}
				third = newThird;
				second = newSecond;
				first = batterRunner;
				break;
			}

			case CardController.HitTypes.Double: {
				BaseRunner newThird = null;
				if (third != null) {
					runs++;
				}
				if (second != null) {
					runs++;
				}
				if (first != null) {
					if (first.speed == CardController.Speed.Fast) {
						runs++;
					}
					else {
						newThird = first;
					}
				}
				third = newThird;
				second = batterRunner;
				first = null;
				break;
			}

			case CardController.HitTypes.Triple:
				runs += (third != null ? 1 : 0) + (second != null ? 1 : 0) + (first != null ? 1 : 0);
				third = batterRunner;
				second = null;
				first = null;
				break;

			case CardController.HitTypes.HomeRun:
				runs += 1 + (third != null ? 1 : 0) + (second != null ? 1 : 0) + (first != null ? 1 : 0);
				third = null;
				second = null;
				first = null;
				break;

			default:
				return;
		}

		board.thirdBase = third;
		board.secondBase = second;
		board.firstBase = first;
	}

	/// <summary>
	/// What the runners on base are worth, with the AI's runner values (first 0.125, second 0.375,
	/// third 0.5).
	/// </summary>
	internal float GetRunnerValue() {
		float value = 0;
		if (board.firstBase != null) value += AI.AI_K_VALUE_RUNNER_FIRST;
		if (board.secondBase != null) value += AI.AI_K_VALUE_RUNNER_SECOND;
		if (board.thirdBase != null) value += AI.AI_K_VALUE_RUNNER_THIRD;
		return value;
	}

	internal bool HandContains(int cardId) {
		for (int i = 0; i < handCards.Length; i++) {
			if (handCards[i] == cardId) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Takes one copy of the card out of the hand, if it is there.
	/// </summary>
	internal void RemoveFromHand(int cardId) {
		if (!HandContains(cardId)) {
			return;
		}
		List<int> cards = new List<int>(handCards);
		cards.Remove(cardId);
		handCards = cards.ToArray();
	}

	/// <summary>
	/// Puts a played card on top of the discards.
	/// </summary>
	internal void AddToDiscards(int cardId) {
		List<int> cards = new List<int>(discards);
		cards.Add(cardId);
		discards = cards.ToArray();
		topDiscardCardId = cardId;
	}

	/// <summary>
	/// The number of discards of a player type, leaving out one card id (the card being played,
	/// which GetNaturalCount(false)/GetCyborgCount(false) leave out on the board).
	/// </summary>
	internal int CountDiscardsOfType(CardController.PlayerTypes playerType, int excludedCardId) {
		int count = 0;
		for (int i = 0; i < discards.Length; i++) {
			int cardId = discards[i];
			if (cardId == excludedCardId) {
				continue;
			}
			if (cardDictionary.GetPlayerType(cardId) == playerType) {
				count++;
			}
		}
		return count;
	}

	public override string ToString() {
		string text = "runs=" + runs;
		text += " 3B=" + (board.thirdBase == null ? "-" : board.thirdBase.ToString());
		text += " 2B=" + (board.secondBase == null ? "-" : board.secondBase.ToString());
		text += " 1B=" + (board.firstBase == null ? "-" : board.firstBase.ToString());
		text += " HP=" + (board.batter == null ? "-" : board.batter.ToString());
		text += " hand=" + IdsToString(handCards);
		text += " discards=" + IdsToString(discards);
		text += " top=" + topDiscardCardId;
		text += " onDeck=" + onDeckCardId;
		text += " last=" + lastCardPlayed;
		return text;
	}

	static string IdsToString(int[] ids) {
		string text = "{";
		for (int i = 0; i < ids.Length; i++) {
			if (i > 0) {
				text += ",";
			}
			text += ids[i];
		}
		return text + "}";
	}
}
