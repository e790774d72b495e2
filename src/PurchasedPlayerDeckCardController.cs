/*
 * Drives one card slot in the purchased-card row. Each Show method activates the object, enables
 * its renderer, swaps the material texture for the face, back or outline image from the card
 * dictionary, and records that view in display. HideCard turns the renderer off and deactivates
 * the object.
 */
using UnityEngine;

public class PurchasedPlayerDeckCardController : MonoBehaviour
{
    /// <summary>
    /// Must be set before ShowFace, which fetches the face texture by this id.
    /// </summary>
    public int cardId;
    public GameObject deck;
    public GameObject cardDictionary;
    public enum DisplayType
    {
        Back,
        Face,
        Outline
    }
    /// <summary>
    /// PurchasedPlayersDeckController reads this when copying to the zoom panel, and only Face
    /// counts as face up there.
    /// </summary>
    public DisplayType display;                   // Showing face,  back, outline

    public void ShowFace()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        // Renderer.material gives this renderer its own material instance, so the texture swap
        // affects only this card.
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        display = DisplayType.Face;
    }

    public void ShowBack()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;
    }

    public void ShowOutline()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
        display = DisplayType.Outline;
    }
    
    /// <summary>
    /// cardId and display are left as they were; the owning deck tracks which slots are in use.
    /// </summary>
    public void HideCard()
    {
        GetComponent<Renderer>().enabled = false;
        gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
