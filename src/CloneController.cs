using UnityEngine;
using System.Collections;

/// <summary>
/// The pile of cards that a Cloning card has cloned.
/// </summary>
public class CloneController : MonoBehaviour {
	public GameObject[] cards;
	public void AddCard(int cardId, bool faceUp) { }
	public IEnumerator DeleteTopCard() { yield break; }
}
