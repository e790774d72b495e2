/*
 * Collects card ids in a fixed row of slots filled from the front. AddCard writes the slot at
 * cardCount, shows its face and plays the buy sound. SendAllToPlayerDeck hands every filled slot
 * to a DeckController, hides it and resets the count. CopyToZoom mirrors the active slots into the
 * zoom panel.
 */
using UnityEngine;

public class PurchasedPlayersDeckController : MonoBehaviour
{
    public GameObject[] cards;
    /// <summary>
    /// Index of the next free slot and the number filled; slots 0 to cardCount-1 are in use.
    /// </summary>
    public int cardCount = 0;
    /// <summary>
    /// CopyToZoom scans this many slots, so cards must hold at least 15 entries.
    /// </summary>
    public static int maxDeckSize = 15;
    public GameObject audioSource;
    public GameObject zoom;

    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();
        for (int x = 0; x < maxDeckSize; x++)
        {
            // Uses the slot's active state rather than cardCount, so any shown slot is copied.
            if (cards[x].GetComponent<PurchasedPlayerDeckCardController>().isActiveAndEnabled == true)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(cards[x].GetComponent<PurchasedPlayerDeckCardController>().cardId, cards[x].GetComponent<PurchasedPlayerDeckCardController>().display == PurchasedPlayerDeckCardController.DisplayType.Face);
            }
        }
    }

    public void AddCard(int cardId)
    {
        // cardCount must be below cards.Length, or this index is out of range.
        PurchasedPlayerDeckCardController card = cards[cardCount].GetComponent<PurchasedPlayerDeckCardController>();
        card.cardId = cardId;
        card.ShowFace();
        cardCount++;
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.PlayerBuy);
    }

    public void SendAllToPlayerDeck(DeckController deckController)
    {
        for (int x = 0; x < cardCount; x++)
        {
            // Slots go over in order; with three cards, slots 0, 1 and 2 are sent, then all three
            // are hidden.
            deckController.AddCard(cards[x].GetComponent<PurchasedPlayerDeckCardController>().cardId, true);
            cards[x].GetComponent<PurchasedPlayerDeckCardController>().HideCard();
        }
        cardCount = 0;
    }

    void Awake()
    {
        for (int x = 0; x < cards.Length; x++)
        {
            cards[x].GetComponent<PurchasedPlayerDeckCardController>().HideCard();
        }
        gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    // Use this for initialization
    void Start ()
    {
    }
    
    // Update is called once per frame
    void Update ()
    {
		
	}
}
