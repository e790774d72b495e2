/*
 * Builds a list of buttons, one for each discarded card whose immediate action is not None and is
 * judged useful by GameControlScript, so the player can pick one. Each button shows the card's
 * player name and its action text. Initialize must run before the list is shown: it clears the
 * fixed set of buttons, fills them from the front and sizes both panels. A button press writes its
 * cardId into selectedCardId, which stays -1 until a choice is made. Start widens and shifts the
 * layout on non-tablet screens.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloneSelector : MonoBehaviour
{

    /// <summary>
    /// Static because the buttons field initializer can only read static members; Initialize
    /// touches every index below this count, so the array must hold that many buttons.
    /// </summary>
    public static int maxButtons = 15;
    public GameObject[] buttons = new GameObject[maxButtons];
    public int activeButtonCnt;
    public GameObject cardDictionary;
    public GameObject buttonPanel;
    /// <summary>
    /// -1 means nothing is chosen yet; CloneSelectorButton.ButtonPressed overwrites it with the
    /// pressed button's cardId.
    /// </summary>
    public int selectedCardId;
    public GameObject gameController;
    public GameObject player1Hud;
    public GameObject player2Hud;

    public void Initialize(DiscardsController discards)
    {
        // Reset first so a choice from an earlier opening is not read as a new one.
        selectedCardId = -1;
        activeButtonCnt = 0;
        CardDictionaryController cardDict = cardDictionary.GetComponent<CardDictionaryController>();
        // Hide and clear every button, so buttons left from a longer earlier list do not stay
        // visible.
        for (int i = 0; i < maxButtons; i++)
        {
            buttons[i].GetComponent<CloneSelectorButton>().cardId = -1;
            buttons[i].SetActive(false);
        }
        // Scans discard indices 0 through cardCount-2, so the card at cardCount-1 is never
        // offered; matching cards fill buttons in discard order, packed from index 0.
        for (int i = 0; i < discards.cardCount - 1; i++)
        {
            if (cardDict.GetImmediateActionType(discards.cards[i].GetComponent<DiscardsCardController>().cardId) != CardController.ImmediateActionType.None
                && gameController.GetComponent<GameControlScript>().IsImmediateActionUseful(discards.cards[i].GetComponent<DiscardsCardController>().cardId, false, true))
            {
                buttons[activeButtonCnt].SetActive(true);
                buttons[activeButtonCnt].GetComponent<CloneSelectorButton>().cardId = discards.cards[i].GetComponent<DiscardsCardController>().cardId;
                buttons[activeButtonCnt].GetComponentInChildren<Text>().text = cardDict.GetPlayerName(discards.cards[i].GetComponent<DiscardsCardController>().cardId) + "\n" + gameController.GetComponent<GameControlScript>().ImmediateActionToString(discards.cards[i].GetComponent<DiscardsCardController>().cardId);
                activeButtonCnt++;
            }
        }
        // Each button takes 60 units of height: 3 matches give a 180-unit panel and selector,
        // while 8 give a 480-unit panel inside a selector capped at 300, the height of five
        // buttons.
        buttonPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonPanel.GetComponent<RectTransform>().rect.width, activeButtonCnt * 60);
        if (activeButtonCnt <= 5)
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, activeButtonCnt * 60);
        }
        else
        {
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, 300);
        }
    }

    // Use this for initialization
    void Start()
    {
        // On non-tablet screens all text is set to best fit, the selector and its panel are
        // widened by a quarter, and the selector moves 58 units left while the panel moves 36
        // units right in local space.
        if (!MainMenu.isTablet())
        {

            Text[] texts = gameObject.GetComponentsInChildren<Text>();
            foreach (Text text in texts)
            {
                text.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            }

            gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(gameObject.GetComponent<RectTransform>().rect.width * 1.25f, gameObject.GetComponent<RectTransform>().rect.height);
            buttonPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(buttonPanel.GetComponent<RectTransform>().rect.width * 1.25f, buttonPanel.GetComponent<RectTransform>().rect.height);

            Vector3 tmp = new Vector3(gameObject.transform.localPosition.x - 58f, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
            gameObject.transform.localPosition = tmp;
            tmp = new Vector3(buttonPanel.transform.localPosition.x + 36f, buttonPanel.transform.localPosition.y, buttonPanel.transform.localPosition.z);
            buttonPanel.transform.localPosition = tmp;

        }
    }
}
