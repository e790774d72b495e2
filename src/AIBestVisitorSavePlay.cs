using UnityEngine;

/// <summary>
/// The AI's choice for the visitor's save.
/// </summary>
public class AIBestVisitorSavePlay {
	public enum Strategies { NotNeeded, NotNeededWin, OnDeckPreserveWin, OnDeckImproveExtraInningPosition, DeckPreserveWin,
		OnDeckPreserveTie, DeckPreserveTie, DeckImproveExtraInningPosition, DeckImproveKeptInHand }

	public Strategies strategy = Strategies.NotNeeded;
}
