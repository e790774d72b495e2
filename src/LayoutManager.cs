/*
 * Chooses between full-size and small-screen versions of the hands, the free-agent deck and hand,
 * and several highlighter objects, based on MainMenu.isTablet(). Awake activates the set for the
 * current device and deactivates the other. Each getter returns the matching object, so callers
 * fetch through the getters rather than the fields.
 */
using UnityEngine;
using UnityEngine.UI;

public class LayoutManager : MonoBehaviour {

    public GameObject freeAgentBuyDeck;
    public GameObject smallScreenFreeAgentBuyDeck;

    public GameObject freeAgentHand;
    public GameObject smallScreenFreeAgentHand;

    public GameObject player1Hand;
    public GameObject player1SmallScreenHand;

    public GameObject player2Hand;
    public GameObject player2SmallScreenHand;

    /// <summary>
    /// Full-size highlighters; the small fields below are their small-screen counterparts, and the
    /// Get...Highlighter methods choose between them.
    /// </summary>
    public GameObject handCard3ImmediateActionHighlighter;
    public GameObject handCard3PlayerTypeHighlighter;
    public GameObject player1Card1PinchHitterHighlighter;
    public GameObject revenueHighlighter;
    public GameObject costHighlighter;

    public GameObject smallHandCard3ImmediateActionHighlighter;
    public GameObject smallHandCard3PlayerTypeHighlighter;
    public GameObject smallHandPlayer1Card1PinchHitterHighlighter;
    public GameObject smallRevenueHighlighter;
    public GameObject smallCostHighlighter;

    /// <summary>
    /// Each getter asks isTablet on every call instead of caching the answer, so it matches the
    /// objects Awake activated only while isTablet keeps returning the same result.
    /// </summary>
    public GameObject GetCostHighlighter () {
        if (MainMenu.isTablet()) {
            return costHighlighter;
        } else {
            return smallCostHighlighter;
        }
    }

    public GameObject GetRevenueHighlighter () {
        if (MainMenu.isTablet()) {
            return revenueHighlighter;
        } else {
            return smallRevenueHighlighter;
        }
    }

    public GameObject GetPlayer1Card1PinchHitterHighlighter () {
        if (MainMenu.isTablet()) {
            return player1Card1PinchHitterHighlighter;
        } else {
            return smallHandPlayer1Card1PinchHitterHighlighter;
        }
    }

    public GameObject GetHandCard3ImmediateActionHighlighter () {
        if (MainMenu.isTablet()) {
            return handCard3ImmediateActionHighlighter;
        } else {
            return smallHandCard3ImmediateActionHighlighter;
        }
    }

    public GameObject GetHandCard3PlayerTypeHighlighter () {
        if (MainMenu.isTablet()) {
            return handCard3PlayerTypeHighlighter;
        } else {
            return smallHandCard3PlayerTypeHighlighter;
        }
    }

    public GameObject GetFreeAgentBuyDeck () {
        if (MainMenu.isTablet()) {
            return freeAgentBuyDeck;
        } else {
            return smallScreenFreeAgentBuyDeck;
        }
    }

    public GameObject GetFreeAgentHand () {
        if (MainMenu.isTablet()) {
            return freeAgentHand;
        } else {
            return smallScreenFreeAgentHand;
        }
    }

    /// <summary>
    /// Player1 maps to a player1 field and any other value maps to a player2 field, in the set
    /// chosen for the device.
    /// </summary>
    public GameObject GetHand (GameControlScript.Players player) {
        if (MainMenu.isTablet()) {
            if (player == GameControlScript.Players.Player1) {
                return player1Hand;
            } else {
                return player2Hand;
            }
        } else {
            if (player == GameControlScript.Players.Player1) {
                return player1SmallScreenHand;
            } else {
                return player2SmallScreenHand;
            }
        }
    }

    /// <summary>
    /// Exactly one of each full-size and small-screen pair is left active, so only the objects for
    /// the current device take part in play.
    /// </summary>
    private void Awake () {
        if (MainMenu.isTablet()) {
            freeAgentBuyDeck.SetActive(true);
            freeAgentHand.SetActive(true);

            player1Hand.SetActive(true);
            player2Hand.SetActive(true);

            smallScreenFreeAgentBuyDeck.SetActive(false);
            smallScreenFreeAgentHand.SetActive(false);

            player1SmallScreenHand.SetActive(false);
            player2SmallScreenHand.SetActive(false);
        } else {
            freeAgentBuyDeck.SetActive(false);
            freeAgentHand.SetActive(false);

            player1Hand.SetActive(false);
            player2Hand.SetActive(false);

            smallScreenFreeAgentBuyDeck.SetActive(true);
            smallScreenFreeAgentHand.SetActive(true);

            player1SmallScreenHand.SetActive(true);

            // On small screens both large hands stay off; only the small ones take part in play.
            player2Hand.SetActive(false);
            player2SmallScreenHand.SetActive(true);
        }
    }

    private void Start () {

    }

    private void Update () {

    }
}
