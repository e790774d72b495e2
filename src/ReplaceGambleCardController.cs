/*
 * Controls one card slot of the replace-gamble pile. ShowFace, ShowOutline and ShowBack activate
 * the object, enable its renderer, set the material texture from the card dictionary and record
 * the view in display. HideCard deactivates the object and turns its renderer off.
 */
using UnityEngine;

public class ReplaceGambleCardController : MonoBehaviour
{
    /// <summary>
    /// ShowFace looks up the face texture by this id, so set it first; the pile controller writes 0
    /// here when it clears the slot.
    /// </summary>
    public int cardId;
    public GameObject cardDictionary;
    public enum DisplayType
    {
        Back,
        Face,
        Outline
    }
    /// <summary>
    /// Only Face counts as face up when the pile is copied to the zoom panel.
    /// </summary>
    public DisplayType display;                   // Showing face,  back, outline

    public void ShowFace()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);
        display = DisplayType.Face;
    }

    public void ShowOutline()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
        display = DisplayType.Outline;
    }

    public void ShowBack()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
        GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
        display = DisplayType.Back;
    }
    
    public void HideCard()
    {
        // Deactivating before disabling the renderer still leaves the card hidden either way.
        gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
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
