using UnityEngine;

/// <summary>
/// The AI's choice for a normal turn: the hand card to play and how to play it.
/// </summary>
public class AIBestPlay {
	public enum Strategies { NormalPlay, PinchHitToDeckIncreaseOffense, PinchHitToDeckDefendLead, PinchHitToOnDeck,
		HomeRunToHomePlate, HomeRun }

	public HandCardController card;
	public Strategies strategy = Strategies.NormalPlay;
	public int bestClone = -1;
}
