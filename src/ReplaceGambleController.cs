using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slots fill from index 0, so cards[cardCount - 1] is the top card.
/// </summary>
public class ReplaceGambleController : MonoBehaviour
{
    public GameObject[] cards;
    public int cardCount = 0;
    public GameObject discards;
    public GameObject gameController;
    public GameObject zoom;
    public GameObject freeAgentDeck;
    public static int maxReplaceGambleSize = 3;

    public int GetTopCardId()
    {
        // Returns 0 when the pile is empty.
        int topId = 0;

        if (cardCount > 0)
        {
            topId = cards[cardCount - 1].GetComponent<ReplaceGambleCardController>().cardId;
        }
        return topId;
    }
    
    // Animate one card to the discard.
    public IEnumerator MoveToDiscards()
    {
        // Both animations move slot 0 and expect exactly one card; any other count pauses the
        // editor through Debug.Break.
        if (cardCount != 1)
        {
            Debug.Break();
        }
        ReplaceGambleCardController cardToPlay = cards[0].GetComponent<ReplaceGambleCardController>();
        
        // The card being moved to the side
        List<Vector3> destPositions = new List<Vector3>();
        // The first waypoint lifts the card to y = 20 above its own spot before it moves to the
        // pile.
        Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20, cardToPlay.gameObject.transform.position.z);
        destPositions.Add(position);

        // Moving the card into the discard
        position = discards.GetComponent<DiscardsController>().cards[14].transform.position;
        destPositions.Add(position);
        
        // Execute the animation.
        yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions));

        // Add card to discard
        discards.GetComponent<DiscardsController>().AddCard(cardToPlay.cardId, true);

        // Delete card
        cards[0].GetComponent<ReplaceGambleCardController>().HideCard();
        cardCount--;

        // Reset animation objects.
        cardToPlay.gameObject.SetActive(true);
        cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
        cardToPlay.gameObject.SetActive(false);

    }

    // Animate one card to the free agent pile.
    public IEnumerator DeleteTopCard()
    {
        if (cardCount != 1)
        {
            Debug.Break();
        }
        ReplaceGambleCardController cardToPlay = cards[0].GetComponent<ReplaceGambleCardController>();

        // The card being moved to the side
        List<Vector3> destPositions = new List<Vector3>();
        // Animation: Move card to the side.
        Vector3 position = new Vector3(cardToPlay.gameObject.transform.position.x, 20, cardToPlay.gameObject.transform.position.z);
        destPositions.Add(position);
        // Animation: Move card into the pile
        position = freeAgentDeck.GetComponent<FreeAgentDeckController>().cards[0].transform.position;
        destPositions.Add(position);

        // Execute the animation.
        yield return StartCoroutine(cardToPlay.GetComponent<ObjectAnimator>().MoveTo(destPositions));

        // Delete card
        cards[cardCount - 1].GetComponent<ReplaceGambleCardController>().HideCard();
        cards[cardCount - 1].GetComponent<ReplaceGambleCardController>().cardId = 0;
        cardCount--;

        // Reset animation objects.
        cardToPlay.gameObject.SetActive(true);
        cardToPlay.transform.position = cardToPlay.GetComponent<ObjectAnimator>().startPosition;
        cardToPlay.gameObject.SetActive(false);

    }

    // Copy the contents of this deck to the zoom panel.
    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();
        // Assumes the cards array has at least three entries.
        for (int x = 0; x < maxReplaceGambleSize; x++)
        {
            if (cards[x].GetComponent<ReplaceGambleCardController>().isActiveAndEnabled == true)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(cards[x].GetComponent<ReplaceGambleCardController>().cardId, cards[x].GetComponent<ReplaceGambleCardController>().display == ReplaceGambleCardController.DisplayType.Face);
            }
        }
    }

    // Turn face up or face down.
    public void Show(bool showFaceUp)
    {
        for (int i = 0; i < maxReplaceGambleSize; i++)
        {
            if (cards[i].GetComponent<ReplaceGambleCardController>().isActiveAndEnabled == true)
            {
                if (showFaceUp == true)
                {
                    cards[i].GetComponent<ReplaceGambleCardController>().ShowFace();
                }
                else
                {
                    cards[i].GetComponent<ReplaceGambleCardController>().ShowBack();
                }
            }
        }
    }

    // Add an array of cards to the Replace Gamble.  The cardIds array has card ids for
    // cards losing a gamble at the bottom of the list and cards winning a challenge at the
    // top of the list.  Add these cards, losing gambles at the bottom of the pile and wins
    // at the top of the pile.  Always display cards face up.
    public void AddCards(int[] cardIds)
    {
        // Delete the pile.
        for (int x = maxReplaceGambleSize - 1; x >= 0; x--)
        {
            cards[x].GetComponent<ReplaceGambleCardController>().HideCard();
            cards[x].GetComponent<ReplaceGambleCardController>().cardId = 0;
        }
        cardCount = 0;

        // Add the new cards
        for (int x = 0; x < cardIds.Length; x++)
        {
            // Adding in order leaves the last id on top. More than three ids would overflow the
            // slots.
            AddCard(cardIds[x], true);
        }
    }

    // Add a card to the deck, face up or face down.
    public void AddCard(int cardId, bool showFaceUp)
    {
        // This throws if the pile already holds cards.Length cards.
        ReplaceGambleCardController card = cards[cardCount].GetComponent<ReplaceGambleCardController>();
        card.cardId = cardId;
        if (showFaceUp == true)
        {
            card.ShowFace();
        }
        else
        {
            card.ShowBack();
        }
        cardCount++;
    }

    public void DeleteAllCards()
    {
        for (int x = cardCount - 1; x >= 0; x--)
        {
            cards[x].GetComponent<ReplaceGambleCardController>().HideCard();
            cards[x].GetComponent<ReplaceGambleCardController>().cardId = 0;
        }
        cardCount = 0;
    }

    void Awake()
    {
        for (int x = 0; x < cards.Length; x++)
        {
            cards[x].GetComponent<ReplaceGambleCardController>().HideCard();
        }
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
