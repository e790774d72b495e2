/*
 * Draws a deck card as face, back or outline, or hides it, by swapping the renderer's texture for
 * one from the card dictionary, and records the current look in display and isFaceUp. MoveTo
 * animates the card to a target through a raised waypoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeckCardController : MonoBehaviour
{

    public enum DisplayType { Back, Face, Outline }

    public int cardId;
    public GameObject deck;
    public GameObject cardDictionary;
    /// <summary>
    /// True only after ShowFace; every other display method clears it.
    /// </summary>
    public bool isFaceUp;
    public DisplayType display;
    public bool playedDuringTutorial;
    public GameObject audioSource;

    public void ShowFace()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.CardFlip);
        isFaceUp = true;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        // Only ShowFace plays a sound, and its texture depends on cardId, so cardId must be set
        // before this call.
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        display = DisplayType.Face;
    }

    public void ShowBack()
    {
        isFaceUp = false;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;
    }

    public void ShowOutline()
    {
        isFaceUp = false;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
        display = DisplayType.Outline;
    }

    public void HideCard()
    {
        isFaceUp = false;
        // Unlike the Show methods, this leaves display at its last value.
        GetComponent<Renderer>().enabled = false;
        gameObject.SetActive(false);
    }

    public IEnumerator MoveTo(Vector3 destPosition)
    {
        List<Vector3> destPositions = new List<Vector3>();
        // The first waypoint lifts the card to y=20 above its current spot before it moves to the
        // destination; the coroutine ends when the ObjectAnimator move ends.
        Vector3 position = new Vector3(gameObject.transform.position.x, 20f, gameObject.transform.position.z);
        destPositions.Add(position);
        destPositions.Add(destPosition);
        yield return StartCoroutine(GetComponent<ObjectAnimator>().MoveTo(destPositions));
    }

    // Use this for initialization
    void Start()
    {
        playedDuringTutorial = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
