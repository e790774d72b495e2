using UnityEngine;

/// <summary>
/// Shows the cards of one pile in full.
/// </summary>
public class ZoomPanel : MonoBehaviour {
	public void AddCard(int cardId, bool faceUp) { }
	public void DeleteAllCards() { }
}
