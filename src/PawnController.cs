/*
 * Shows or hides a single pawn marker, coloring it by the runner's speed and storing that speed
 * and hit type for later reads. Awake starts it hidden; Show activates it and picks white for
 * Slow, blue for Average and red for Fast.
 */
using UnityEngine;

public class PawnController : MonoBehaviour
{
    /// <summary>
    /// Stored by Show. It is read both through GetHitType and directly by PawnAnimationManager when
    /// it passes a runner on to a base pawn.
    /// </summary>
    public CardController.HitTypes hitType;
    public CardController.Speed playerSpeed = CardController.Speed.Average;
    Color32 white = new Color32(255, 255, 255, 255);
    Color32 red = new Color32(255, 0, 26, 255);
    Color32 blue = new Color32(15, 131, 154, 255);

    void ShowWhite()
    {
        print("Entering ShowWhite():" + Time.time);

        // Each Show method sets the material color first and then turns on both the object and the
        // renderer, since Hide turns both off.
        GetComponent<Renderer>().material.color = white;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    void ShowRed()
    {
        print("Entering ShowRed():" + Time.time);

        GetComponent<Renderer>().material.color = red;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    void ShowBlue()
    {
        print("Entering ShowBlue():" + Time.time);

        GetComponent<Renderer>().material.color = blue;
        gameObject.SetActive(true);
        GetComponent<Renderer>().enabled = true;
    }

    public void Show(CardController.Speed playerSpeed, CardController.HitTypes hitType)
    {
        this.playerSpeed = playerSpeed;
        this.hitType = hitType;

        gameObject.SetActive(true);

        // A speed outside these three cases leaves the object active, with its color and renderer
        // as they were.
        switch (playerSpeed)
        {
            case CardController.Speed.Slow:
                {
                    ShowWhite();
                    break;
                }
            case CardController.Speed.Average:
                {
                    ShowBlue();
                    break;
                }
            case CardController.Speed.Fast:
                {
                    ShowRed();
                    break;
                }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        GetComponent<Renderer>().enabled = false;
    }

    void OnMouseUp()
    {
        print("PawnController OnMouseUp()");
    }

    public CardController.HitTypes GetHitType()
    {
        return hitType;
    }

    public CardController.Speed GetPlayerSpeed()
    {
        return playerSpeed;
    }

    void Awake()
    {
        Hide();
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
