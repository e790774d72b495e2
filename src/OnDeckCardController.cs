/*
 * Displays one on-deck card as its face, its back or an outline texture from the card dictionary,
 * and records which one in display. It also shows or hides the card's immediate-action indicator.
 * MoveTo first lifts the card to height 20 above its current spot and then moves it to the
 * destination through ObjectAnimator.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class OnDeckCardController : MonoBehaviour {
    public enum DisplayType {Back, Face, Outline};

    public int cardId;
    public GameObject cardDictionary;
    public bool playedDuringTutorial;
    public GameObject onDeckDeck;
    public DisplayType display;
    public GameObject immActionIndicator;
    public GameObject gameController;

    /// <summary>
    /// The indicator is cleared first. It is turned back on only for a face-up card with an
    /// immediate action that the game controller judges useful, and during VisitorSave only
    /// Defensive actions qualify.
    /// </summary>
    public void UpdateImmActionIndicator () {
        if (immActionIndicator != null) {
            immActionIndicator.SetActive(false);
        }

        if (immActionIndicator != null && 
            display == DisplayType.Face && 
            cardDictionary.GetComponent<CardDictionaryController>().GetImmediateActionType(cardId) != CardController.ImmediateActionType.None && 
            gameController.GetComponent<GameControlScript>().IsImmediateActionUseful(cardId, true, false)) {
            if (                                    
                gameController.GetComponent<GameControlScript>().gameState != GameControlScript.GameStates.VisitorSave || 
                cardDictionary.GetComponent<CardDictionaryController>().GetImmediateActionType(cardId) == CardController.ImmediateActionType.Defensive) {
                if (immActionIndicator != null) {
                    immActionIndicator.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Activates the object as well, so this also works on a card hidden with disable set to true.
    /// </summary>
    public void ShowFace () {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        display = DisplayType.Face;
    }

    /// <summary>
    /// Showing the back also clears the indicator, since the indicator applies only to face-up
    /// cards.
    /// </summary>
    public void ShowBack () {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;

        if (immActionIndicator != null) {
            immActionIndicator.SetActive(false);
        }
    }

    public void ShowOutline () {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
        display = DisplayType.Outline;
    }

    /// <summary>
    /// The renderer is always turned off; the object is deactivated only when disable is true, and
    /// the indicator is cleared either way.
    /// </summary>
    public void HideCard (bool disable) {
        GetComponent<Renderer>().enabled = false;

        if (disable) {
            gameObject.SetActive(false);
        }

        if (immActionIndicator != null) {
            immActionIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Two legs: straight up to height 20 at the current x and z, then to destPosition.
    /// </summary>
    public IEnumerator MoveTo (Vector3 destPosition) {
        List<Vector3> destPositions = new List<Vector3>();
        Vector3 position = new Vector3(gameObject.transform.position.x, 20.0f, gameObject.transform.position.z);
        destPositions.Add(position);
        destPositions.Add(destPosition);

        yield return StartCoroutine(GetComponent<ObjectAnimator>().MoveTo(destPositions, null));
    }

    /// <summary>
    /// Resets playedDuringTutorial when the object starts.
    /// </summary>
    private void Start () {
        playedDuringTutorial = false;
    }

    private void Update () {

    }
}
