/*
 * Keeps a fixed row of card slots that AddCard fills from index 0, with cardCount marking the next
 * free slot. Clear hides every slot and resets the count. CopyToZoom rebuilds the zoom panel from
 * the slots that are visible.
 */
using UnityEngine;

public class SentToMinorsDeckController : MonoBehaviour {
	public GameObject[] cards;
	public int cardCount;
	public GameObject audioSource;
	public GameObject zoom;
	public static int maxDeckSize = 15;

	public void CopyToZoom() {
		zoom.GetComponent<ZoomPanel>().DeleteAllCards ();
		for (int i = 0; i < maxDeckSize; i++) {
			// Only active slots are copied, and each keeps whether it showed its face.
			if (cards [i].GetComponent<SentToMinorsDeckCardController> ().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel> ().AddCard (cards [i].GetComponent<SentToMinorsDeckCardController> ().cardId, cards [i].GetComponent<SentToMinorsDeckCardController>().display == SentToMinorsDeckCardController.DisplayType.Face);
			}
		}
	}

	public void AddCard (int cardId, bool incrementCardCount) {
		SentToMinorsDeckCardController c = cards [cardCount].GetComponent<SentToMinorsDeckCardController> ();
		c.cardId = cardId;
		c.ShowFace ();
		// With false, the next AddCard writes the same slot again and replaces this card.
		if (incrementCardCount) {
			cardCount++;
		}

		audioSource.GetComponent<Audio> ().Play (Audio.Sounds.PlayerSell);
	}

	public void Clear() {
		for (int i = 0; i < cards.Length; i++) { 
			cards [i].GetComponent<SentToMinorsDeckCardController> ().cardId = 0;
			cards [i].GetComponent<SentToMinorsDeckCardController> ().HideCard ();
		}
		cardCount = 0;
	}

	void Awake () {
		for (int i = 0; i < cards.Length; i++) {
			cards [i].GetComponent<SentToMinorsDeckCardController> ().HideCard ();
		}
		gameObject.GetComponent<BoxCollider> ().enabled = false;
	}

	void Start () {
	}

	void Update () {
	}
}
