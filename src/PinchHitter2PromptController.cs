/*
 * Shows a second pinch-hitter prompt while the camera is on the active team during
 * SelectPinchHitter, and hides it otherwise. GameControlScript is looked up on this same object,
 * so this script must sit alongside it. While the prompt is up and the active team's deck is
 * empty, the dugout returns all its cards to that deck.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinchHitter2PromptController : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject pinchHitter2Prompt;
    public GameObject player1Deck, player2Deck;
    public GameObject player1Dugout, player2Dugout;

    void Awake()
    {
        pinchHitter2Prompt.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        if (!MainMenu.isTablet())
        {
            // On non-tablet devices the prompt grows to 1.5 times its width and 1.6 times its
            // height (for example, 200 by 100 becomes 300 by 160). It then shifts 100 left and 38
            // down in local units, and its text uses best fit.
            pinchHitter2Prompt.GetComponent<RectTransform>().sizeDelta = new Vector2(pinchHitter2Prompt.GetComponent<RectTransform>().rect.width * 1.5f, pinchHitter2Prompt.GetComponent<RectTransform>().rect.height * 1.6f);
            Vector3 secondPinchHitterPosition = new Vector3(pinchHitter2Prompt.transform.localPosition.x - 100, pinchHitter2Prompt.transform.localPosition.y - 38f, pinchHitter2Prompt.transform.localPosition.z);
            pinchHitter2Prompt.transform.localPosition = secondPinchHitterPosition;
            pinchHitter2Prompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam() && GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.SelectPinchHitter)
        {
            pinchHitter2Prompt.gameObject.SetActive(true);

            DugoutController dugoutController = null;
            DeckController deckController = null;

            if (GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player1)
            {
                dugoutController = player1Dugout.GetComponent<DugoutController>();
                deckController = player1Deck.GetComponent<DeckController>();
            }
            else
            {
                dugoutController = player2Dugout.GetComponent<DugoutController>();
                deckController = player2Deck.GetComponent<DeckController>();
            }

            // if deck is empty, let them know we will reshuffle and offer opportunity to do another pinch hitter
            if (deckController.cardCount == 0)
            {
                // This runs every frame while the prompt is up, so the deck is refilled as soon as
                // it is found empty.
                dugoutController.ReturnAllCardsToDeck();
            }
        }
        else
        {
            pinchHitter2Prompt.gameObject.SetActive(false);
        }
    }
}
