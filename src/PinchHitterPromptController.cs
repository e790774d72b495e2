/*
 * Decides when the first pinch-hitter prompt is visible and what happens when the player declines
 * it. Update shows the prompt only when the camera is on the active team, that team is in its own
 * on-deck state (HomeOnDeck or VisitorOnDeck), and its on-deck area is empty. Player2's turn in a
 * SoloAI game never shows it. RefusePinchHitterPlacement moves the game on to either the home
 * team's placement or the start of play.
 */
using UnityEngine;
using UnityEngine.UI;

public class PinchHitterPromptController : MonoBehaviour
{
    public GameObject mainCamera;
    public GameObject pinchHitterPrompt;
    public GameObject player1OnDeck, player2OnDeck;
    public GameObject gameController;

    /// <summary>
    /// Runs when the player refuses a pinch hitter. A SoloAI game counts as two players, so only a
    /// one-player SoloStandard game goes straight to the start of play.
    /// </summary>
    public void RefusePinchHitterPlacement()
    {
        int numPlayers = gameController.GetComponent<GameControlScript>().numPlayers;

        if (gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI)
        {
            numPlayers = 2;
        }

        if (numPlayers == 1 && gameController.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloStandard)
        {
            StartCoroutine(gameController.GetComponent<GameControlScript>().SetupForStartOfPlay());
        }
        else
        {
            OnDeckController visitorOnDeckController;
        
            if (gameController.GetComponent<GameControlScript>().visitingTeam == GameControlScript.Players.Player1)
            {
                visitorOnDeckController = player1OnDeck.GetComponent<OnDeckController>();
            }
            else
            {
                visitorOnDeckController = player2OnDeck.GetComponent<OnDeckController>();
            }

            // If the camera is on the visiting team and its on-deck area is still empty, the home
            // team gets its own placement turn next; otherwise play starts.
            if (mainCamera.GetComponent<CameraController>().playerShown == gameController.GetComponent<GameControlScript>().visitingTeam && visitorOnDeckController.cardCount == 0)
            {
                StartCoroutine(gameController.GetComponent<GameControlScript>().SetupForHomePinchHitterPlacement());
            }
            else
            {
                StartCoroutine(gameController.GetComponent<GameControlScript>().SetupForStartOfPlay());
            }
        }
    }



    void Awake()
    {
        pinchHitterPrompt.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        if (!MainMenu.isTablet())
        {
            // On non-tablet screens the prompt becomes 1.5 times wider and 1.4 times taller, with
            // best-fit text on both its label and its button's label.
            pinchHitterPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(pinchHitterPrompt.GetComponent<RectTransform>().rect.width * 1.5f, pinchHitterPrompt.GetComponent<RectTransform>().rect.height * 1.4f);

            pinchHitterPrompt.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            pinchHitterPrompt.GetComponentInChildren<Button>().GetComponentInChildren<Text>().resizeTextForBestFit = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        OnDeckController visitorOnDeckController, homeOnDeckController;
    
        // Update reads GameControlScript from this object, whereas RefusePinchHitterPlacement uses
        // the gameController field, so this script must share an object with GameControlScript.
        if (gameObject.GetComponent<GameControlScript>().homeTeam == GameControlScript.Players.Player1)
        {
            homeOnDeckController = player1OnDeck.GetComponent<OnDeckController>();
            visitorOnDeckController = player2OnDeck.GetComponent<OnDeckController>();
        }
        else
        {
            homeOnDeckController = player2OnDeck.GetComponent<OnDeckController>();
            visitorOnDeckController = player1OnDeck.GetComponent<OnDeckController>();
        }

        if (mainCamera.GetComponent<CameraController>().isShowingActiveTeam())
        {
            // The computer, Player2, never sees this prompt in a game against it.
            if (gameObject.GetComponent<GameControlScript>().gameType == GameTypeButton.GameTypes.SoloAI && gameObject.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player2)
            {
                pinchHitterPrompt.gameObject.SetActive(false);
            }
            else
            {
                if ((gameObject.GetComponent<GameControlScript>().activeTeam == gameObject.GetComponent<GameControlScript>().homeTeam &&
                    gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.HomeOnDeck &&
                    homeOnDeckController.cardCount == 0) ||
                    (gameObject.GetComponent<GameControlScript>().activeTeam == gameObject.GetComponent<GameControlScript>().visitingTeam &&
                    gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.VisitorOnDeck &&
                    visitorOnDeckController.cardCount == 0))
                {
                    pinchHitterPrompt.gameObject.SetActive(true);
                }
                else
                {
                    pinchHitterPrompt.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            pinchHitterPrompt.gameObject.SetActive(false);
        }
    }
}
