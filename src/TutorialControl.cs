/*
 * Runs a scripted tutorial made of step methods. Each step rewrites the panel message and moves
 * the panel to a screen anchor. It also toggles highlighter objects and sets up the boards with
 * fixed card ids in decks, hands, discards and pawns. Coroutine steps animate the camera, card
 * moves, threatened-hit placement and hit resolution, and they lock the Next button until the
 * animation finishes. Steps rely on state that earlier steps leave behind: card 96 enters player
 * 2's hand in DoBasics5_2, leaves it in DoBasics8 and lands in player 2's discards in DoBasics9.
 * DoOpening clears hands, discards and pawns so that later steps start from empty boards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public partial class TutorialControl : MonoBehaviour {

  /// <summary>
  /// Every step writes its message into the first Text component found under this object.
  /// </summary>
  public GameObject    tutorialText;
  /// <summary>
  /// No method shown here reads this dialog reference.
  /// </summary>
  public GameObject    tutorialDialog;
  public GameObject    gameControl;
  /// <summary>
  /// Holds the CameraController used for the board-to-board animations, for zooming, and for
  /// reading and resetting the camera size.
  /// </summary>
  public GameObject    cameraController;
	/// <summary>
	/// Its Button.interactable is cleared while an animated step runs and set again when the step
	/// finishes, so the tutorial cannot advance in the middle of an animation.
	/// </summary>
	public GameObject    nextButton;
  public TutorialSteps   currentStep;
  /// <summary>
  /// Highlighter objects like this one are shown with SetActive(true) and, in some steps, also
  /// started with HighlightStart. The step that follows stops and hides them again.
  /// </summary>
  public GameObject    deckHighlighter;
  public GameObject    inPlayHighlighter;
  public GameObject    player1Deck;
  public GameObject    dugoutHighlighter;
  public GameObject    ondeckHighlighter;
  public GameObject    freeAgentDeck;
  public GameObject    player1Discards;
  public GameObject    card1ImmediateActionHighlighter;
  public GameObject    card2ImmediateActionHighlighter;
  public GameObject    player2Discards;
  public GameObject    player2HomePlatePawnsHighlighter;
  public GameObject    player2ThreatenedHitsHighlighter;
  public GameObject    player1ThreatenedHitsHighlighter;
  public GameObject    player2Deck;
  public GameObject    player2FirstBasePawn;
  public GameObject    player2SecondBasePawn;
  public GameObject    player2ThirdBasePawn;
  public GameObject    player1FirstBasePawn;
  public GameObject    player1HomePlatePawns;
  public GameObject    player2HomePlatePawns;
  public GameObject    player1SecondBasePawn;
  public GameObject    player1ThirdBasePawn;
  public GameObject    player1BatterThreatenedHitsHighlighter;
  public GameObject    player1BatterPlayerSpeedHighlighter;
  public GameObject    player1Dugout;
  public GameObject    player1Scoreboard;
  public GameObject    player2Scoreboard;
  public GameObject    player1OnDeck;
  public GameObject    player1GamesWonIndicator;
  public GameObject    player2GamesWonIndicator;
  /// <summary>
  /// RectTransform of this panel is anchored and offset by SetTutorialPanelPosition, and several
  /// steps also reposition it directly.
  /// </summary>
  public GameObject    tutorialPanel;
  public GameObject    freeAgentRightArrowHighlighter;
  public GameObject    freeAgentLeftArrowHighlighter;
  public GameObject    freeAgentBuyDeck;
  public GameObject    buyFreeAgentSlotHighlighter;
  public GameObject    minorLeauesSlotHighlighter;
  public GameObject    visitorSaveNoThanksBtn;
  public GameObject    player2Dugout;
  public GameObject    player2OnDeck;
  public GameObject    player1Hud;
  public GameObject    player2Hud;
  public GameObject    player1HudHighlighter;
  public GameObject    tutorialSelectionButtons;
  public GameObject    course1Reward;
  public GameObject    course2Reward;
  public GameObject    course3Reward;
  public GameObject    course4Reward;
  public GameObject    course5Reward;
  public GameObject    course6Reward;
  public GameObject    course7Reward;
  public GameObject    course8Reward;
  public GameObject    toolbarPanel;
  public GameObject    zoomPanel;

  /// <summary>
  /// Anchors the panel to a single screen point by setting anchorMin and anchorMax to the same
  /// value. It then offsets anchoredPosition by half the panel size plus 5 units toward the screen
  /// interior. For example, with a centred pivot and a 400x200 panel, TopRight gives (-205, -105),
  /// which puts the panel's corner 5 units inside the screen's top-right corner. Enum values
  /// without a case leave the panel where it is.
  /// </summary>
  void SetTutorialPanelPosition(TutorialPanelPosition position) {
    switch(position) {
      case TutorialPanelPosition.TopRight: {
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 1f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 1f);
        // Negative x and y values push the panel left and down from a top-right anchor, because
        // the offset is measured from the anchor point.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width/2f)-5.0f, -(tutorialPanel.GetComponent<RectTransform>().rect.height/2f)-5.0f);
      } break;
      case TutorialPanelPosition.CenterRight: {
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 0.5f);
        // On a mid-height anchor the y offset is zero, so only the horizontal gap is applied.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width/2f)-5.0f, 0f);
      } break;
      case TutorialPanelPosition.CenterLeft: {
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width/2f + 5.0f, 0f);
      } break;
      case TutorialPanelPosition.Center: {
        // Center is the only case that sets the position before the anchors, and it uses a fixed
        // upward offset of 45 rather than a size-based one.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 45f);
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
      } break;
      case TutorialPanelPosition.BottomLeft: {
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0f);
        // Positive offsets from the bottom-left anchor move the panel right and up by half its
        // size plus the 5-unit gap.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width/2f + 5.0f, tutorialPanel.GetComponent<RectTransform>().rect.height/2f + 5.0f);
      } break;
      case TutorialPanelPosition.BottomRight: {
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 0f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 0f);
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width/2f)-5.0f, tutorialPanel.GetComponent<RectTransform>().rect.height/2f + 5.0f);
      } break;
      case TutorialPanelPosition.BottomCenter: {
        tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0f);
        tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0f);
        // Centred horizontally, so only the vertical half-height offset is applied.
        tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, tutorialPanel.GetComponent<RectTransform>().rect.height/2f + 5.0f);
      } break;
    }
  }

  /// <summary>
  /// Blocks taps on every card slot in both players' hand, discards, on-deck and dugout areas. The
  /// loops walk each area's fixed capacity constant, not only its occupied slots, so each cards
  /// array must be at least that long.
  /// </summary>
  void DisableAllCardTaps() {
    // Hands come from the LayoutManager on this object, while the other areas come from the
    // inspector fields.
    HandController player1Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
    for (int i = 0; i < HandController.maxHandSize; i++) {
      // Hand slots are checked for a CardTap before use. The discard, on-deck and dugout loops
      // below dereference CardTap directly, so every slot in those areas must carry one or the
      // loop throws.
      if (player1Hand.cards[i].GetComponent<CardTap>() != null) {
        player1Hand.cards[i].GetComponent<CardTap>().enabled = false;
      }
    }
    HandController player2Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
    for (int i = 0; i < HandController.maxHandSize; i++) {
      if (player2Hand.cards[i].GetComponent<CardTap>() != null) {
        player2Hand.cards[i].GetComponent<CardTap>().enabled = false;
      }
    }
    DiscardsController player1Discards = this.player1Discards.GetComponent<DiscardsController>();
    for (int i = 0; i < DiscardsController.maxDiscardsSize; i++) {
      player1Discards.cards[i].GetComponent<CardTap>().enabled = false;
    }
    DiscardsController player2Discards = this.player2Discards.GetComponent<DiscardsController>();
    for (int i = 0; i < DiscardsController.maxDiscardsSize; i++) {
      player2Discards.cards[i].GetComponent<CardTap>().enabled = false;
    }
    OnDeckController player1OnDeck = this.player1OnDeck.GetComponent<OnDeckController>();
    for (int i = 0; i < OnDeckController.maxOnDeckSize; i++) {
      player1OnDeck.cards[i].GetComponent<CardTap>().enabled = false;
    }
    OnDeckController player2OnDeck = this.player2OnDeck.GetComponent<OnDeckController>();
    for (int i = 0; i < OnDeckController.maxOnDeckSize; i++) {
      player2OnDeck.cards[i].GetComponent<CardTap>().enabled = false;
    }
    DugoutController player1Dugout = this.player1Dugout.GetComponent<DugoutController>();
    for (int i = 0; i < DugoutController.maxDugoutSize; i++) {
      player1Dugout.cards[i].GetComponent<CardTap>().enabled = false;
    }
    DugoutController player2Dugout = this.player2Dugout.GetComponent<DugoutController>();
    for (int i = 0; i < DugoutController.maxDugoutSize; i++) {
      player2Dugout.cards[i].GetComponent<CardTap>().enabled = false;
    }
  }

  /// <summary>
  /// Exact mirror of DisableAllCardTaps that sets enabled back to true on the same slots, with the
  /// same per-area preconditions.
  /// </summary>
  void EnableAllCardTaps() {
    HandController player1Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
    for (int i = 0; i < HandController.maxHandSize; i++) {
      // Only hand slots are null-checked; the other areas assume a CardTap is present.
      if (player1Hand.cards[i].GetComponent<CardTap>() != null) {
        player1Hand.cards[i].GetComponent<CardTap>().enabled = true;
      }
    }
    HandController player2Hand = GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>();
    for (int i = 0; i < HandController.maxHandSize; i++) {
      if (player2Hand.cards[i].GetComponent<CardTap>() != null) {
        player2Hand.cards[i].GetComponent<CardTap>().enabled = true;
      }
    }
    DiscardsController player1Discards = this.player1Discards.GetComponent<DiscardsController>();
    for (int i = 0; i < DiscardsController.maxDiscardsSize; i++) {
      player1Discards.cards[i].GetComponent<CardTap>().enabled = true;
    }
    DiscardsController player2Discards = this.player2Discards.GetComponent<DiscardsController>();
    for (int i = 0; i < DiscardsController.maxDiscardsSize; i++) {
      player2Discards.cards[i].GetComponent<CardTap>().enabled = true;
    }
    OnDeckController player1OnDeck = this.player1OnDeck.GetComponent<OnDeckController>();
    for (int i = 0; i < OnDeckController.maxOnDeckSize; i++) {
      player1OnDeck.cards[i].GetComponent<CardTap>().enabled = true;
    }
    OnDeckController player2OnDeck = this.player2OnDeck.GetComponent<OnDeckController>();
    for (int i = 0; i < OnDeckController.maxOnDeckSize; i++) {
      player2OnDeck.cards[i].GetComponent<CardTap>().enabled = true;
    }
    DugoutController player1Dugout = this.player1Dugout.GetComponent<DugoutController>();
    for (int i = 0; i < DugoutController.maxDugoutSize; i++) {
      player1Dugout.cards[i].GetComponent<CardTap>().enabled = true;
    }
    DugoutController player2Dugout = this.player2Dugout.GetComponent<DugoutController>();
    for (int i = 0; i < DugoutController.maxDugoutSize; i++) {
      player2Dugout.cards[i].GetComponent<CardTap>().enabled = true;
    }
  }

  /// <summary>
  /// Entry step. It centres the panel and shows the welcome text, then empties the areas that later
  /// steps fill: both hands, both discards, both home-plate pawn groups and all six base pawns.
  /// Decks, on-deck and dugout are left untouched.
  /// </summary>
  public void DoOpening() {
    // Centres the panel at offset (0, 0), unlike the Center case of SetTutorialPanelPosition,
    // which lifts it by 45.
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
    tutorialText.GetComponentInChildren<Text>().text = "Welcome to the tutorial for Baseball Highlights 2045! Tap the Next button below to continue." + 
      " You may tap Exit to end the tutorial at any time.";
    LayoutManager layoutManager = GetComponent<LayoutManager>();
    layoutManager.GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().DeleteAllCards();
    layoutManager.GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().DeleteAllCards();
    player2Discards.GetComponent<DiscardsController>().DeleteAllCards();
    player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
    player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
    player1FirstBasePawn.GetComponent<PawnController>().Hide();
    player1SecondBasePawn.GetComponent<PawnController>().Hide();
    player1ThirdBasePawn.GetComponent<PawnController>().Hide();
    player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
    player2FirstBasePawn.GetComponent<PawnController>().Hide();
    player2SecondBasePawn.GetComponent<PawnController>().Hide();
    player2ThirdBasePawn.GetComponent<PawnController>().Hide();
    // Lets the opponent HUD diamond refresh after the boards have been emptied.
    player1Hud.GetComponent<HUDOpponentBoard>().Adjust();
  }

  void DoBasics1() {
    tutorialText.GetComponentInChildren<Text>().text = "Baseball Highlights 2045 is a strategy card game depicting futuristic baseball.";
  }

  /// <summary>
  /// Shuffles player 1's line-up and starts the deck highlighter. DoBasics3 stops and hides the
  /// highlighter in reverse order.
  /// </summary>
  void DoBasics2() {
    tutorialText.GetComponentInChildren<Text>().text = "At the beginning of a game, all of your cards are shuffled and placed facedown in your line-up. A team's full deck is always 15 cards.";
    player1Deck.GetComponent<DeckController>().Shuffle();
    // The highlighter object is activated before HighlightStart is called on it.
    deckHighlighter.gameObject.SetActive(true);
    deckHighlighter.GetComponent<Highlighter>().HighlightStart();
  }

  /// <summary>
  /// Rebuilds player 1's deck as the Los Angeles team and deals 6 cards to the hand as a coroutine.
  /// Next stays disabled until the deal invokes its callback.
  /// </summary>
  void DoBasics3() {
    deckHighlighter.GetComponent<Highlighter>().HighlightStop();
    deckHighlighter.gameObject.SetActive(false);
    // Disabled here and re-enabled only by the callback below, so the user cannot skip ahead while
    // cards are still being dealt.
    nextButton.GetComponent<Button>().interactable = false;
    player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
    player1Deck.GetComponent<DeckController>().BuildDeck();
    tutorialText.GetComponentInChildren<Text>().text = "When a game starts, the top 6 cards of your line-up will be dealt to your hand.";
    System.Action callback = () => {
      nextButton.GetComponent<Button>().interactable = true;
    };
    // The method returns right after starting the coroutine, so the dealing continues over the
    // following frames.
    StartCoroutine(player1Deck.GetComponent<DeckController>().DealToHand(6, true, true, callback));
  }

  void DoBasics4() {
    tutorialText.GetComponentInChildren<Text>().text = "In the year 2045, baseball games are 6 innings long and you will play one card each inning.";
  }

  /// <summary>
  /// Highlights the In Play space and moves the panel to the centre-left. Setting anchoredPosition
  /// before the anchors keeps the current y. For example, a 400-wide panel gets x = 205, which
  /// leaves its left edge 5 units from the screen edge.
  /// </summary>
  void DoBasics5() {
    tutorialText.GetComponentInChildren<Text>().text = "When a card is played, it is placed in the In Play space between home plate and second base.";
    inPlayHighlighter.gameObject.SetActive(true);
    inPlayHighlighter.GetComponent<Highlighter>().HighlightStart();
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width/2f + 5.0f, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
  }

  /// <summary>
  /// Stops and hides the In Play highlighter started in DoBasics5 before changing the text.
  /// </summary>
  void DoBasics5_1() {
    inPlayHighlighter.GetComponent<Highlighter>().HighlightStop();
    inPlayHighlighter.gameObject.SetActive(false);
    tutorialText.GetComponentInChildren<Text>().text = "Both teams have their own boards and they are both in constant flux throughout the game." +
      "When you play a card, you may cause effects on both your board and your opponent's board.";
  }

  /// <summary>
  /// Builds the Boston deck for player 2 and fills its hand with six fixed card ids, then pans the
  /// camera to player 2. Card 96 from this hand is removed in DoBasics8 and discarded in DoBasics9.
  /// </summary>
  IEnumerator DoBasics5_2() {
    player2Deck.GetComponent<DeckController>().team = CardController.Teams.Boston;
    player2Deck.GetComponent<DeckController>().BuildDeck();
    LayoutManager layoutManager = GetComponent<LayoutManager>();
    layoutManager.GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] { 33, 34, 37, 38, 39, 96 });
    layoutManager.GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().ShowHand(true);
    tutorialText.GetComponentInChildren<Text>().text = "We are now viewing the board for the Home team.";
    // Yields until the camera pan finishes, so a caller that waits on this coroutine resumes only
    // after the animation.
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
  }

  /// <summary>
  /// Pans back to player 1. Only the message and camera change here.
  /// </summary>
  IEnumerator DoBasics5_3() {
    tutorialText.GetComponentInChildren<Text>().text = "Now we have returned to the Visiting team.";
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
  }

  /// <summary>
  /// Highlights the player 1 HUD and moves the panel to the centre-right, keeping its current y.
  /// This mirrors the manual centre-left move in DoBasics5.
  /// </summary>
  void DoBasics5_4() {
    tutorialText.GetComponentInChildren<Text>().text = "The game will automate the motion between boards when cards are being played. A small diamond allows you to see the important " +
      "characteristics of your opponent's board when it is your turn.";
    player1HudHighlighter.gameObject.SetActive(true);
    player1HudHighlighter.GetComponent<Highlighter>().HighlightStart();
    // Negative x from a right-edge anchor, for example -205 for a 400-wide panel with a centred
    // pivot.
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width/2f)-5.0f, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 0.5f);
  }

  /// <summary>
  /// Stages a card play for player 1. It rebuilds the deck, gives the hand six fixed ids and
  /// animates the first hand card onto the discard pile. The card is recorded in the discards and
  /// the camera zooms in on it. Next is locked from the start until the zoom ends.
  /// </summary>
  public IEnumerator DoBasics6() {
    player1HudHighlighter.GetComponent<Highlighter>().HighlightStop();
    player1HudHighlighter.gameObject.SetActive(false);
    player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
    player1Deck.GetComponent<DeckController>().BuildDeck();
    LayoutManager layoutManager = GetComponent<LayoutManager>();
    // Hand order matters: cards[0] below is the card that gets played, so it is the first id in
    // this array if AddCards fills slots in order.
    layoutManager.GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] { 17, 18, 16, 19, 20, 21 });
    layoutManager.GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().ShowHand(true);
    nextButton.GetComponent<Button>().interactable = false;
    // Makes sure the camera is on player 1 before the card animation starts.
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
    tutorialText.GetComponentInChildren<Text>().text = "When you play a card from your hand,  3 things will happen. Firstly, your player's Immediate Action will occur. The Immediate Action is in the box below the player's portrait. Some players don't have an Immediate Action.";
    HandController player1HandController = layoutManager.GetHand(GameControlScript.Players.Player1).GetComponent<HandController>();
    GameObject player1Card1 = player1HandController.cards[0];
    HandCardController player1Card1Controller = player1Card1.GetComponent<HandCardController>();
    // The card flies to the x/z of discard slot 14 at a fixed height of 20.
    Vector3 destPosition = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, 20.0f, player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
    yield return StartCoroutine(player1Card1Controller.MoveTo(destPosition));
    DiscardsController discardsController = player1Discards.GetComponent<DiscardsController>();
    // The moved hand card is only a visual; the discard entry is created separately from its
    // cardId.
    discardsController.AddCard(player1Card1Controller.cardId, true);
    player1Card1Controller.HideCard();
    // The hand card object is briefly activated, snapped back to its animator start position and
    // deactivated again, so the hand slot returns to its rest place and stays hidden.
    player1Card1.SetActive(true);
    player1Card1.transform.position = player1Card1.GetComponent<ObjectAnimator>().startPosition;
    player1Card1.SetActive(false);
    card1ImmediateActionHighlighter.gameObject.SetActive(true);
    // The zoom target takes x/z from discard slot 14 but keeps the camera's current height.
    Vector3 zoomTarget = new Vector3(player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y, 
                                     player1Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
    // Next is re-enabled only after the zoom coroutine completes.
    nextButton.GetComponent<Button>().interactable = true;
  }

  void DoBasics7() {
    tutorialText.GetComponentInChildren<Text>().text = "An Immediate Action can be either Offensive or Defensive. Look at the right side of the orange box and check if there is a red letter D or a green letter O.";
  }

  /// <summary>
  /// Removing card 96 from player 2's hand here prepares DoBasics9, which shows that card as the
  /// opponent's previous play by putting it in player 2's discards.
  /// </summary>
  void DoBasics8() {
    tutorialText.GetComponentInChildren<Text>().text = "A defensive Immediate Action may have an effect on the opponent's board. An offensive Immediate Action may have an effect on your own board.";
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().RemoveCard(96);
  }

  /// <summary>
  /// Undoes the zoom and pans to player 2. It then discards card 96 for player 2, places its
  /// threatened hits and resolves them against player 1 after a one-second pause. Next stays locked
  /// until hit resolution finishes.
  /// </summary>
  IEnumerator DoBasics9() {
    nextButton.GetComponent<Button>().interactable = false;
    // Resetting the target size before re-animating to the player already shown brings the camera
    // back out of the DoBasics6 zoom without changing boards.
    cameraController.GetComponent<CameraController>().targetCameraSize = cameraController.GetComponent<CameraController>().normalCameraSize;
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(cameraController.GetComponent<CameraController>().playerShown, null));
    // The Immediate Action highlighter is hidden only after the camera has returned to normal
    // size.
    card1ImmediateActionHighlighter.gameObject.SetActive(false);
    tutorialText.GetComponentInChildren<Text>().text = "After the Immediate Action is resolved, play then shifts to your opponent's board and any batters at home plate resolve their hits. These batters were placed when "
      + "your opponent played his previous card.";
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width/2f + 5.0f, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
    DiscardsController player2DiscardController = player2Discards.GetComponent<DiscardsController>();
    player2DiscardController.AddCard(96, true);
    GameControlScript gameControlScript = gameObject.GetComponent<GameControlScript>();
    // activeTeam is switched to player 2 before its threatened hits are placed and resolved.
    // DoBasics11 switches it back to player 1.
    gameControlScript.activeTeam = GameControlScript.Players.Player2;
    yield return StartCoroutine(gameControlScript.PlaceThreatenedHits(96, GameControlScript.Players.Player2, false));
    player2HomePlatePawnsHighlighter.gameObject.SetActive(true);
    // The one-second wait gives the user time to see the highlighted home-plate pawns before they
    // resolve.
    yield return new WaitForSeconds(1.0f);
    // Hits are resolved with Player1 as the argument even though the batters belong to player 2.
    yield return StartCoroutine(gameControlScript.ResolveHits(GameControlScript.Players.Player1, null));
    nextButton.GetComponent<Button>().interactable = true;
  }

  /// <summary>
  /// Zooms in on player 2's discard slot 14 to show the threatened hits, and moves the panel to the
  /// centre-right. This step does not lock Next while the zoom runs.
  /// </summary>
  IEnumerator DoBasics10() {
    player2HomePlatePawnsHighlighter.gameObject.SetActive(false);
    tutorialText.GetComponentInChildren<Text>().text = "A player can have between 0 and 3 threatened hits.";
    player2ThreatenedHitsHighlighter.gameObject.SetActive(true);
    // Same camera-height-preserving zoom target as DoBasics6, this time on player 2's discard
    // pile.
    Vector3 zoomTarget = new Vector3(player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.x, cameraController.GetComponent<CameraController>().mainCamera.transform.position.y,
                                     player2Discards.GetComponent<DiscardsController>().cards[14].transform.position.z);
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().Zoom(zoomTarget));
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(tutorialPanel.GetComponent<RectTransform>().rect.width/2f)-5.0f, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(1f, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(1f, 0.5f);
  }

  /// <summary>
  /// Undoes the zoom, pans to player 1 and places threatened hits for the card player 1 discarded.
  /// It then highlights them and moves the panel to the centre-left.
  /// </summary>
  IEnumerator DoBasics11() {
    nextButton.GetComponent<Button>().interactable = false;
    cameraController.GetComponent<CameraController>().targetCameraSize = cameraController.GetComponent<CameraController>().normalCameraSize;
    // Same unzoom pattern as DoBasics9: set the normal size target, then re-animate to the board
    // already shown.
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(cameraController.GetComponent<CameraController>().playerShown, null));
    player2ThreatenedHitsHighlighter.gameObject.SetActive(false);
    tutorialText.GetComponentInChildren<Text>().text = "Lastly, play returns to your own board, and threatened hits are placed at home plate for the card which you played. As seen before, a player's threatened hits appear below the Immediate Action box.";
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player1, null));
    GameControlScript gameControlScript = gameObject.GetComponent<GameControlScript>();
    gameControlScript.activeTeam = GameControlScript.Players.Player1;
    // Reads the card in player 1's discard slot 0. DoOpening emptied those discards, so this is
    // the card added by DoBasics6, provided AddCard fills from the front.
    GameObject player1PlayedCard = player1Discards.GetComponent<DiscardsController>().cards[0];
    yield return StartCoroutine(gameControlScript.PlaceThreatenedHits(player1PlayedCard.GetComponent<DiscardsCardController>().cardId, GameControlScript.Players.Player1, true));
    player1ThreatenedHitsHighlighter.gameObject.SetActive(true);
    // Next is re-enabled before the panel move, which happens instantly in this frame.
    nextButton.GetComponent<Button>().interactable = true;
    tutorialPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(tutorialPanel.GetComponent<RectTransform>().rect.width/2f + 5.0f, tutorialPanel.GetComponent<RectTransform>().anchoredPosition.y);
    tutorialPanel.GetComponent<RectTransform>().anchorMax = new Vector2(0f, 0.5f);
    tutorialPanel.GetComponent<RectTransform>().anchorMin = new Vector2(0f, 0.5f);
  }

  void DoBasics11_1() {
    tutorialText.GetComponentInChildren<Text>().text = "This player has an Immediate Action but no threatened hits.";
  }

  /// <summary>
  /// Resets the boards for a second example and stages a new position. Player 2's base pawns are
  /// hidden with their hit types cleared, both home plates are emptied and player 1's discards are
  /// deleted. Both decks are then rebuilt, and cards are split between deck, hand and discards by
  /// fixed ids. Finally, player 2's threatened hits are placed for card 9 and the camera pans to
  /// player 2.
  /// </summary>
  IEnumerator DoBasics12() {
    nextButton.GetComponent<Button>().interactable = false;
    player1ThreatenedHitsHighlighter.gameObject.SetActive(false);
    player2FirstBasePawn.GetComponent<PawnController>().Hide();
    // Each pawn's hitType is set to None as well as being hidden, so hit data from the previous
    // example is not carried over.
    player2FirstBasePawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
    player2SecondBasePawn.GetComponent<PawnController>().Hide();
    player2SecondBasePawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
    player2ThirdBasePawn.GetComponent<PawnController>().Hide();
    player2ThirdBasePawn.GetComponent<PawnController>().hitType = CardController.HitTypes.None;
    player1HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
    player2HomePlatePawns.GetComponent<HomePlatePawnController>().ClearAllPawns();
    // Only player 1's discards are cleared. Player 2's discards still contain card 96 from
    // DoBasics9 when card 9 is added below.
    player1Discards.GetComponent<DiscardsController>().DeleteAllCards();
    tutorialText.GetComponentInChildren<Text>().text = "Let's start a new example. Your opponent has just played a Rookie Robot for his first card and is threatening two singles.";
    player1Deck.GetComponent<DeckController>().team = CardController.Teams.LosAngeles;
    player1Deck.GetComponent<DeckController>().BuildDeck();
    player1Deck.GetComponent<DeckController>().RemoveCards(new int[] {18, 20, 21, 26, 27, 30});
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player1).GetComponent<HandController>().AddCards(new int[] {18, 21, 27, 30, 76});
    player1Discards.GetComponent<DiscardsController>().AddCard(26, true);
    // Puts a visible runner on player 1's first base with Average speed and a Single hit type.
    player1FirstBasePawn.GetComponent<PawnController>().Show(CardController.Speed.Average, CardController.HitTypes.Single);
    player2Deck.GetComponent<DeckController>().team = CardController.Teams.SanFrancisco;
    player2Deck.GetComponent<DeckController>().BuildDeck();
    // For player 2, the six removed ids are exactly the five hand cards plus the discarded card 9,
    // so none of them also remains in the deck.
    player2Deck.GetComponent<DeckController>().RemoveCards(new int[] {1, 2, 3, 8, 9, 14});
    GetComponent<LayoutManager>().GetHand(GameControlScript.Players.Player2).GetComponent<HandController>().AddCards(new int[] {1, 2, 3, 8, 14});
    player2Discards.GetComponent<DiscardsController>().AddCard(9, true);
    GameControlScript gameControlScript = gameObject.GetComponent<GameControlScript>();
    // activeTeam is not changed here, so it still holds the Player1 value set in DoBasics11.
    yield return StartCoroutine(gameControlScript.PlaceThreatenedHits(9, GameControlScript.Players.Player2, false));
    yield return StartCoroutine(cameraController.GetComponent<CameraController>().AnimateToPlayer(GameControlScript.Players.Player2, null));
    player2HomePlatePawnsHighlighter.gameObject.SetActive(false);
    // Next is re-enabled only after both the threatened-hit placement and the camera pan have
    // finished.
    nextButton.GetComponent<Button>().interactable = true;
  }
 
}
