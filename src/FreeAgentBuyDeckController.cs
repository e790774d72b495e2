/*
 * Holds the player's bought free agents on a deck that turns in 90-degree steps, one step per
 * segment of slots. AddCard fills the lowest free slot and counts it. The SendAll methods empty
 * every filled slot into a dugout or the discards and reset the count. AISendToMinors moves one
 * card to the minors deck as a coroutine. The Move and Animate methods change segmentShown and
 * targetRotation, and Update eases the transform toward that target each frame. cardCount must
 * match the filled slots, because AddCard relies on it and the tablet indicator arrows are chosen
 * from it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Holds up to maxHandSize bought cards on a rotating deck split into three segments of six slots,
/// 0-5, 6-11 and 12-14; a slot is free when its cardId is 0 (a masked card keeps its id).
/// </summary>
public class FreeAgentBuyDeckController : MonoBehaviour {
	/// <summary>
	/// Each entry needs a FreeAgentBuyDeckCardController, and most loops read the first maxHandSize
	/// entries, so the array must hold at least that many.
	/// </summary>
	public GameObject[] cards;
	public GameObject cardDictionary;
	/// <summary>
	/// Euler angles that Update turns toward; z is 90*(segmentShown-1), so segment 1 is 0, segment
	/// 2 is 90 and segment 3 is 180 degrees.
	/// </summary>
	public Vector3 targetRotation;
	public GameObject set1RightIndicator;
	public GameObject set2RightIndicator;
	public GameObject set2LeftIndicator;
	public GameObject set3LeftIndicator;
	/// <summary>
	/// One-based segment in view; nothing in this class bounds it when it is stepped.
	/// </summary>
	public int segmentShown;
	public GameObject sentToMinorsDeck;
	public GameObject audioSource;
	public GameObject gameController;
	public int cardCount;
	public GameObject zoom;

    /// <summary>
    /// Degrees per second passed to RotateTowards, so a 90-degree turn at 100 takes about 0.9
    /// seconds.
    /// </summary>
    public float rotationSpeed = 100;

	public int maxHandSize = 15;

	/// <summary>
	/// Clears the zoom panel first so it is rebuilt, not appended to, then copies the active cards
	/// in slot order; the flag tells whether each card shows its face.
	/// </summary>
	public void CopyToZoom() {
		zoom.GetComponent<ZoomPanel> ().DeleteAllCards ();
		for (int i = 0; i < maxHandSize; i++) {
			if (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().isActiveAndEnabled) {
				zoom.GetComponent<ZoomPanel> ().AddCard (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId, cards[i].GetComponent<FreeAgentBuyDeckCardController>().display == FreeAgentBuyDeckCardController.DisplayType.Face);
			}
		}
	}

	/// <summary>
	/// Returns false without changing anything when full; otherwise it puts the id in the lowest
	/// free slot, shows its face, counts it and returns true.
	/// </summary>
	public bool AddCard(int cardId) {
 		if (cardCount >= maxHandSize) {
			print ("Hand is full. Cannot add more cards");
			return false;
		}

		int foundEmpty = -1;
		// The foundEmpty test ends the loop at the first free slot, so filling is always
		// lowest-index first.
		for (int i = 0; i < maxHandSize && foundEmpty == -1; i++) {
			if (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId == 0) {
				foundEmpty = i;
			}
		}

		// If cardCount is below maxHandSize but no slot is free, foundEmpty stays -1 and this
		// indexing throws; cardCount must match the number of slots holding a card.
		FreeAgentBuyDeckCardController card = cards [foundEmpty].GetComponent<FreeAgentBuyDeckCardController> ();
		card.cardId = cardId;
		cardCount++;
		card.ShowFace ();

		// Set indicators
		if (MainMenu.isTablet()) {
			// With slots filled in order, 1-6 cards fit in segment 1, so all arrows are off; 7-12
			// reach segment 2, so only the arrows joining segments 1 and 2 are on; 13 or more turn
			// on all four. For example, the 7th card lands in slot 6 and turns on set1Right and
			// set2Left.
			if (cardCount < 7) {
				set1RightIndicator.gameObject.SetActive (false);
				set1RightIndicator.GetComponent<Renderer> ().enabled = false;
				set2RightIndicator.gameObject.SetActive (false);
				set2RightIndicator.GetComponent<Renderer> ().enabled = false;
				set2LeftIndicator.gameObject.SetActive (false);
				set2LeftIndicator.GetComponent<Renderer> ().enabled = false;
				set3LeftIndicator.gameObject.SetActive (false);
				set3LeftIndicator.GetComponent<Renderer> ().enabled = false;
			} else if (cardCount < 13) {
				set1RightIndicator.gameObject.SetActive (true);
				set1RightIndicator.GetComponent<Renderer> ().enabled = true;
				set2RightIndicator.gameObject.SetActive (false);
				set2RightIndicator.GetComponent<Renderer> ().enabled = false;
				set2LeftIndicator.gameObject.SetActive (true);
				set2LeftIndicator.GetComponent<Renderer> ().enabled = true;
				set3LeftIndicator.gameObject.SetActive (false);
				set3LeftIndicator.GetComponent<Renderer> ().enabled = false;
			} else {
				set1RightIndicator.gameObject.SetActive (true);
				set1RightIndicator.GetComponent<Renderer> ().enabled = true;
				set2RightIndicator.gameObject.SetActive (true);
				set2RightIndicator.GetComponent<Renderer> ().enabled = true;
				set2LeftIndicator.gameObject.SetActive (true);
				set2LeftIndicator.GetComponent<Renderer> ().enabled = true;
				set3LeftIndicator.gameObject.SetActive (true);
				set3LeftIndicator.GetComponent<Renderer> ().enabled = true;
			}
		}
		return true;
	}

	/// <summary>
	/// Hands each filled slot's id to the dugout in slot order and hides that slot. The count is
	/// then set straight to 0 and the tablet arrows are turned off.
	/// </summary>
	public void SendAllToDugout(DugoutController dugoutController) {
		for (int i = 0; i < maxHandSize; i++) {
			if (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId != 0) {
				dugoutController.AddCard (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId);
				cards [i].GetComponent<FreeAgentBuyDeckCardController> ().HideCard (true);
			}
		}
		cardCount = 0;

		if (MainMenu.isTablet()) {
			set1RightIndicator.gameObject.SetActive (false);
			set1RightIndicator.GetComponent<Renderer> ().enabled = false;
			set2RightIndicator.gameObject.SetActive (false);
			set2RightIndicator.GetComponent<Renderer> ().enabled = false;
			set2LeftIndicator.gameObject.SetActive (false);
			set2LeftIndicator.GetComponent<Renderer> ().enabled = false;
			set3LeftIndicator.gameObject.SetActive (false);
			set3LeftIndicator.GetComponent<Renderer> ().enabled = false;
		}
	}

	/// <summary>
	/// Same sweep as SendAllToDugout, but the ids go to the discards, with true as the second
	/// argument.
	/// </summary>
	public void SendAllToDiscards(DiscardsController discardsController) {
		for (int i = 0; i < maxHandSize; i++) {
			if (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId != 0) {
				discardsController.AddCard (cards [i].GetComponent<FreeAgentBuyDeckCardController> ().cardId, true);
				cards [i].GetComponent<FreeAgentBuyDeckCardController> ().HideCard (true);
			}
		}
		cardCount = 0;

		if (MainMenu.isTablet()) {
			set1RightIndicator.gameObject.SetActive (false);
			set1RightIndicator.GetComponent<Renderer> ().enabled = false;
			set2RightIndicator.gameObject.SetActive (false);
			set2RightIndicator.GetComponent<Renderer> ().enabled = false;
			set2LeftIndicator.gameObject.SetActive (false);
			set2LeftIndicator.GetComponent<Renderer> ().enabled = false;
			set3LeftIndicator.gameObject.SetActive (false);
			set3LeftIndicator.GetComponent<Renderer> ().enabled = false;
		}
	}

// ====== ROLODEX STUFF =====
	public void MoveRight() {
		// Turns the deck at once, unlike AnimateRight, which lets Update turn it to
		// targetRotation; the target follows so Update holds the deck there.
		gameObject.transform.Rotate (0, 0, 90);
		segmentShown++;
		targetRotation = new Vector3(0, 0, 90*(segmentShown-1));
	}

	/// <summary>
	/// Mirror of MoveRight: it turns back 90 degrees at once and moves the target with it, so
	/// Update does not pull the deck back.
	/// </summary>
	public void MoveLeft() {
		gameObject.transform.Rotate (0, 0, -90);
		segmentShown--;
		targetRotation = new Vector3(0, 0, 90*(segmentShown-1));
	}

	/// <summary>
	/// Resets only the segment and the target, not the transform, so Update turns the deck back to
	/// 0 degrees gradually.
	/// </summary>
	public void Initialize() {
		segmentShown = 1;
		targetRotation = new Vector3(0, 0, 90*(segmentShown - 1));
	}

	/// <summary>
	/// Walks the three segments; in each hidden segment, filled cards that are active are hidden
	/// with HideCard(false); in the shown segment, filled cards that are inactive get their face
	/// back.
	/// </summary>
	public void MaskCards() {
		for (int i = 1; i <= 3; i++) {
			if (i != segmentShown) {
				// The Mathf.Min bound cuts the third segment short; with maxHandSize 15 it covers
				// slots 12-14 and never indexes past the hand.
				for (int j = (i-1) * 6; j < Mathf.Min(i * 6, maxHandSize); j++){
					FreeAgentBuyDeckCardController card = cards [j].GetComponent<FreeAgentBuyDeckCardController> ();
					if (card.cardId != 0 && card.isActiveAndEnabled) {
						card.HideCard (false);
					}
				}
			} else {
				for (int j = (i-1) * 6; j < Mathf.Min(i * 6, maxHandSize); j++){
					FreeAgentBuyDeckCardController card = cards [j].GetComponent<FreeAgentBuyDeckCardController> ();
					// An inactive card that still has an id is one masked by an earlier pass, so
					// only those are re-shown.
					if (card.cardId != 0 && card.isActiveAndEnabled == false) {
						card.ShowFace ();
					}
				}
			}
		}
	}

	/// <summary>
	/// Only the target moves here; Update does the turn over the next frames, while MaskCards swaps
	/// the faces at once.
	/// </summary>
	public void AnimateRight() {
		segmentShown++;
		targetRotation = new Vector3(0, 0, 90*(segmentShown-1));
		MaskCards ();
	}

	public void AnimateLeft() {
		segmentShown--;
		targetRotation = new Vector3(0, 0, 90*(segmentShown-1));
		MaskCards ();
	}
// === END ROLODEX STUFF ===

	public IEnumerator AISendToMinors(FreeAgentBuyDeckCardController card) {
		// Runs under StartCoroutine; a null card does nothing. The card is animated to the minors
		// deck, its id is handed over and it is hidden, and this deck's count drops at once; the
		// minors deck's count rises only after the 3-second wait, just before the game is saved.
		if (card != null) {
			SentToMinorsDeckController sentToMinorsDeckController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController> ();

			// Takes x and z from the minors deck's slot 14 and fixes y at 20, so the card flies to
			// a point above that slot.
			Vector3 destPosition = new Vector3(sentToMinorsDeckController.cards[14].transform.position.x, 20, sentToMinorsDeckController.cards[14].transform.position.z);

			yield return StartCoroutine (card.MoveTo (destPosition));
			audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);
			// Snaps the slot object back to its animator's start position after the flight, so it
			// is in place for reuse.
			card.transform.position = card.GetComponent<ObjectAnimator>().startPosition;

			sentToMinorsDeckController.AddCard(card.cardId, false);
			card.HideCard(true);
			cardCount--;
			yield return new WaitForSeconds(3);
			sentToMinorsDeckController.cardCount++;
			gameController.GetComponent<SaveRestoreGame> ().SaveGame ();
		}
	}

    /// <summary>
    /// Hides and deactivates every entry in cards, not just the first maxHandSize. targetRotation's
    /// default zero already matches segment 1.
    /// </summary>
    void Awake() {
		segmentShown = 1;

		for(int i = 0; i < cards.Length; i++) {
			FreeAgentBuyDeckCardController card = cards[i].GetComponent<FreeAgentBuyDeckCardController>();
			card.HideCard(false);
			cards[i].SetActive(false);
		}

		if (MainMenu.isTablet()) {
			set1RightIndicator.gameObject.SetActive (false);
			set1RightIndicator.GetComponent<Renderer> ().enabled = false;
			set2RightIndicator.gameObject.SetActive (false);
			set2RightIndicator.GetComponent<Renderer> ().enabled = false;
			set2LeftIndicator.gameObject.SetActive (false);
			set2LeftIndicator.GetComponent<Renderer> ().enabled = false;
			set3LeftIndicator.gameObject.SetActive (false);
			set3LeftIndicator.GetComponent<Renderer> ().enabled = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// RotateTowards moves at most rotationSpeed*deltaTime degrees per frame and stops at the
		// target; at 100 and 60 fps that is about 1.67 degrees per frame.
		Quaternion target = Quaternion.Euler(targetRotation);
		transform.rotation = Quaternion.RotateTowards(transform.rotation,
					target, rotationSpeed * Time.deltaTime);
	}
}
