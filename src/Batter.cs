using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The pawns standing at one side's home plate in the AI's look-ahead model: the threatened hits
/// that resolve when the other side plays its next card, all run at one speed.
/// Built either from the board (the front pawn's speed and every pawn's hit) or from a card (its
/// speed and the threats PlaceThreatenedHits would place for it; Walk and None are never placed).
/// </summary>
public class Batter {

	internal CardController.Speed speed;
	// Resolved left to right. A cancelled hit is None and moves nobody.
	internal CardController.HitTypes[] threats;
	// The card the threats come from, or -1 when the batter was read from the board.
	internal int cardId = -1;

	public Batter(CardController.Speed speed, CardController.HitTypes[] threats) {
		this.speed = speed;
		this.threats = (CardController.HitTypes[])threats.Clone();
	}

	public Batter(int cardId, CardDictionaryControllerIFace cardDictionary) {
		this.cardId = cardId;
		this.speed = cardDictionary.GetSpeed(cardId);
		this.threats = PlacedThreats(cardDictionary.GetThreats(cardId));
	}

	/// <summary>
	/// The hits of a card's threat list that become pawns: PlaceThreat ignores Walk and None.
	/// </summary>
	internal static CardController.HitTypes[] PlacedThreats(ArrayList cardThreats) {
		List<CardController.HitTypes> placed = new List<CardController.HitTypes>();
		foreach (CardController.HitTypes hit in cardThreats) {
			if (hit != CardController.HitTypes.None && hit != CardController.HitTypes.Walk) {
				placed.Add(hit);
			}
		}
		return placed.ToArray();
	}

	/// <summary>
	/// The number of hits still threatened (cancelled ones excluded).
	/// </summary>
	internal int GetLiveThreatCount() {
		int count = 0;
		for (int i = 0; i < threats.Length; i++) {
			if (threats[i] != CardController.HitTypes.None) {
				count++;
			}
		}
		return count;
	}

	internal Batter Copy() {
		Batter copy = new Batter(speed, threats);
		copy.cardId = cardId;
		return copy;
	}

	public override string ToString() {
		string text = speed.ToString() + "[";
		for (int i = 0; i < threats.Length; i++) {
			if (i > 0) {
				text += ",";
			}
			text += threats[i].ToString();
		}
		text += "]";
		if (cardId > 0) {
			text += "#" + cardId;
		}
		return text;
	}
}
