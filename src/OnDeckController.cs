 /*
  * Manages one player's on-deck area: a fixed array of card slots, of which only the first
  * maxOnDeckSize are read, plus a count of cards placed. Cards enter through AddCard and leave by
  * being played (PlayCard, PlayCardAsVisitorSave), sent to the dugout or deck, or cleared. The AI
  * coroutines animate slot 0 toward a pile and then hand off to those same paths. Most loops treat
  * a slot as occupied when its OnDeckCardController is active and enabled, while AddCard and the
  * play methods rely on cardCount, so the two must stay in step. Each frame, Update works out from
  * cardCount and the game state whether the area's collider is enabled.
  */
 using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnDeckController : MonoBehaviour
{
    /// <summary>
    /// Static, so every on-deck area shares it. The slot loops read exactly this many entries, so
    /// cards must hold at least that many.
    /// </summary>
    public static int maxOnDeckSize = 1;

    public GameObject[] cards;
    /// <summary>
    /// Number of cards placed. AddCard uses it as the next free slot index; the play, send and
    /// clear methods lower it or reset it.
    /// </summary>
    public int cardCount;
    public GameObject gameController;
    public GameObject discards;
    public GameObject dugout;
    public GameObject deck;
    public GameObject zoom;
    public GameObject audioSource;

    /// <summary>
    /// Only slots whose controller is active and enabled are refreshed; hidden slots are skipped.
    /// </summary>
    public void UpdateImmActionIndicators()
    {
        for (int i = 0; i < maxOnDeckSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled)
            {
                cards[i].GetComponent<OnDeckCardController>().UpdateImmActionIndicator();
            }
        }
    }

    /// <summary>
    /// Returns -1 when no slot is occupied. If several slots are occupied, the loop keeps
    /// overwriting cardId, so the highest-indexed one wins; with maxOnDeckSize at 1, only slot 0 is
    /// read.
    /// </summary>
    public int GetCard()
    {
        int cardId = -1;

        for (int i = 0; i < maxOnDeckSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled)
            {
                cardId = cards[i].GetComponent<OnDeckCardController>().cardId;
            }
        }

        return cardId;
    }

    /// <summary>
    /// Clears the zoom panel first so that it mirrors only the currently occupied slots. Each card
    /// is passed along with whether it is showing its face.
    /// </summary>
    public void CopyToZoom()
    {
        zoom.GetComponent<ZoomPanel>().DeleteAllCards();

        for (int i = 0; i < maxOnDeckSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled)
            {
                zoom.GetComponent<ZoomPanel>().AddCard(cards[i].GetComponent<OnDeckCardController>().cardId, cards[i].GetComponent<OnDeckCardController>().display == OnDeckCardController.DisplayType.Face);
            }
        }
    }

    /// <summary>
    /// Fills slot cards[cardCount] and then advances the count, so callers must keep cardCount
    /// below cards.Length or the index throws. Example: from empty, AddCard(7, false) sets slot 0
    /// to id 7 face down, and cardCount becomes 1.
    /// </summary>
    public void AddCard(int cardId, bool showFaceUp = true)
    {
        OnDeckCardController card = cards[cardCount].GetComponent<OnDeckCardController>();

        card.cardId = cardId;
        if (showFaceUp)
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
        // Walks from the last placed slot down to slot 0, hiding each slot and setting its id to
        // 0. Slots at or beyond cardCount are not touched.
        for (int i = cardCount - 1; i >= 0; i--)
        {
            cards[i].GetComponent<OnDeckCardController>().HideCard(true);
            cards[i].GetComponent<OnDeckCardController>().cardId = 0;
        }

        this.cardCount = 0;
    }

    /// <summary>
    /// Only slot 0 is flipped, and only when it is occupied.
    /// </summary>
    public void ShowCard(bool showFaceUp)
    {
        if (cards[0].GetComponent<OnDeckCardController>().isActiveAndEnabled)
        {
            if (showFaceUp)
            {
                cards[0].GetComponent<OnDeckCardController>().ShowFace();
            }
            else
            {
                cards[0].GetComponent<OnDeckCardController>().ShowBack();
            }
        }
    }

    // we are assuming the card can be made as a saving play and will be played via PlayCardAsVisitorSave
    public IEnumerator PlayCardAsVisitorSave(int cardId)
    {
        // The search stops at the first slot whose id matches, and only that slot is hidden.
        bool found = false;
        int i = 0;

        while (i < this.cardCount && !found)
        {
            if (cards[i].GetComponent<OnDeckCardController>().cardId == cardId)
            {
                found = true;
                cards[i].GetComponent<OnDeckCardController>().HideCard(true);
            }

            i++;
        }

        cardCount--;

        // Runs the game controller's visitor-save coroutine for the active team; this coroutine
        // ends only when that one finishes.
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCardAsVisitorSave(cardId, gameController.GetComponent<GameControlScript>().activeTeam));
    }

    public IEnumerator PlayCard(int cardId)
    {
        bool found = false;
        int i = 0;

        while (i < this.cardCount && !found)
        {
            if (cards[i].GetComponent<OnDeckCardController>().cardId == cardId)
            {
                found = true;
                cards[i].GetComponent<OnDeckCardController>().HideCard(true);
            }

            i++;
        }

        cardCount--;

        // Hands the card to the game controller's PlayCard for the active team. It passes false
        // and whether that team's hand is a SmallScreenHandController, then waits for PlayCard to
        // finish.
        yield return StartCoroutine(gameController.GetComponent<GameControlScript>().PlayCard(cardId, gameController.GetComponent<GameControlScript>().activeTeam, false, ((gameController.GetComponent<LayoutManager>().GetHand(gameController.GetComponent<GameControlScript>().activeTeam).GetComponent<HandController>() is SmallScreenHandController))));
    }

    // sends on deck cards to dugout
    public void SendAllCardsToDugout(bool disable = true)
    {
        DugoutController d = dugout.GetComponent<DugoutController>();

        // Each occupied slot's id is added to the dugout before the slot is hidden. The count is
        // reset to zero afterward.
        for (int i = 0; i < maxOnDeckSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled)
            {
                d.AddCard(cards[i].GetComponent<OnDeckCardController>().cardId);
                cards[i].GetComponent<OnDeckCardController>().HideCard(disable);
            }
        }

        this.cardCount = 0;
    }

    // sends on deck cards to deck
    public void SendAllCardsToDeck(bool disable = true)
    {
        bool addToTop = true;

        // In a SoloAI game while Player1 is active, the cards go to the bottom of the deck; in
        // every other case they go on top.
        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI && gameController.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player1)
        {
            addToTop = false;
        }

        DeckController d = deck.GetComponent<DeckController>();

        for (int i = 0; i < maxOnDeckSize; i++)
        {
            if (cards[i].GetComponent<OnDeckCardController>().isActiveAndEnabled)
            {
                d.AddCard(cards[i].GetComponent<OnDeckCardController>().cardId, addToTop);
                cards[i].GetComponent<OnDeckCardController>().HideCard(disable);
            }
        }

        this.cardCount = 0;
    }

    public IEnumerator AISendToDugout()
    {
        // Does nothing when no card is placed. Only slot 0 is ever animated.
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard = cards[0].GetComponent<OnDeckCardController>();

            if (onDeckCard != null)
            {
                // The target hovers at height 20, taking its x from dugout slot 14 and its z from
                // dugout slot 0.
                Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x, 20, dugout.GetComponent<DugoutController>().cards[0].transform.position.z);

                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                // After the move and the drop sound, the card snaps back to its animator's start
                // position before DiscardPinchHitter hands it to the dugout.
                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;
                yield return onDeckCard.GetComponent<DeckCardDrag>().DiscardPinchHitter(dugout);
            }
        }
    }

    public IEnumerator AISendToDeck()
    {
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard = cards[0].GetComponent<OnDeckCardController>();

            if (onDeckCard != null)
            {
                // Here both x and z come from deck slot 14, at height 20.
                Vector3 destPosition = new Vector3(deck.GetComponent<DeckController>().cards[14].transform.position.x, 20, deck.GetComponent<DeckController>().cards[14].transform.position.z);
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;
                yield return onDeckCard.GetComponent<DeckCardDrag>().DiscardPinchHitter(deck);
            }
        }
    }

    public IEnumerator AIPlayVisitorSave()
    {
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard = cards[0].GetComponent<OnDeckCardController>();

            if (onDeckCard != null)
            {
                Vector3 destPosition = new Vector3(dugout.GetComponent<DugoutController>().cards[14].transform.position.x, 20, dugout.GetComponent<DugoutController>().cards[0].transform.position.z);
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;
                // After flying toward the dugout, the card goes through PlayCardAsVisitorSave,
                // which hides the slot and lowers the count.
                yield return StartCoroutine(PlayCardAsVisitorSave(onDeckCard.cardId));
            }
        }
    }

    public IEnumerator AIPlayCard()
    {
        if (cardCount > 0)
        {
            OnDeckCardController onDeckCard = cards[0].GetComponent<OnDeckCardController>();

            if (onDeckCard != null)
            {
                // Flies toward discard slot 14 before PlayCard hands the card to the game
                // controller.
                Vector3 destPosition = new Vector3(discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20, discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
                yield return StartCoroutine(onDeckCard.MoveTo(destPosition));
                audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardDrop);

                onDeckCard.transform.position = onDeckCard.GetComponent<ObjectAnimator>().startPosition;
                yield return StartCoroutine(PlayCard(onDeckCard.cardId));
            }
        }
    }

    void Awake()
    {
        // At startup every slot in the array is hidden, not just the first maxOnDeckSize, and the
        // collider starts disabled.
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i].GetComponent<OnDeckCardController>().HideCard(true);
        }

        gameObject.GetComponent<BoxCollider>().enabled = false;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The collider is switched off every frame and turned back on only while the area is empty
        // during VisitorOnDeck or HomeOnDeck. In any other state it ends up disabled on the next
        // frame, whatever set it earlier.
        gameObject.GetComponent<BoxCollider>().enabled = false;

        if (cardCount == 0)
        {
            if (gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorOnDeck ||
                gameController.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeOnDeck)
            {
                gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }
    }
}
