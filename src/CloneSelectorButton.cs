using UnityEngine;

/// <summary>
/// One option in the clone selector; holds the card it stands for.
/// </summary>
public class CloneSelectorButton : MonoBehaviour
{

    public GameObject cloneSelector;
    public int cardId;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only records the choice; the selector's owner must poll selectedCardId.
    /// </summary>
    public void ButtonPressed()
    {
        cloneSelector.GetComponent<CloneSelector>().selectedCardId = cardId;
    }

}
