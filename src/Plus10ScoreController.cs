using UnityEngine;

/// <summary>
/// Shows or hides a single +10 score marker by toggling both the object and its renderer.
/// </summary>
public class Plus10ScoreController : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    public void Hide()
    {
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
