/*
 * Groups ten score markers so they can be shown or hidden together. Show and Hide forward the call
 * to each marker's Plus10ScoreController and record the result in a shared visible flag, which
 * IsVisible reports. Awake calls Hide, so the markers begin inactive when the object loads.
 */
using UnityEngine;

public class Plus10ScoresController : MonoBehaviour
{
    /// <summary>
    /// Each of the ten slots must hold an object carrying a Plus10ScoreController; an empty slot or
    /// a missing component makes Show or Hide throw partway, leaving earlier markers changed and
    /// later ones untouched.
    /// </summary>
    public GameObject plus10_1;
    public GameObject plus10_2;
    public GameObject plus10_3;
    public GameObject plus10_4;
    public GameObject plus10_5;
    public GameObject plus10_6;
    public GameObject plus10_7;
    public GameObject plus10_8;
    public GameObject plus10_9;
    public GameObject plus10_10;
    /// <summary>
    /// Holds the last Show or Hide request; the markers are never read back, so it can differ from
    /// their real state if they are toggled elsewhere.
    /// </summary>
    public bool visible;

    public void Show()
    {
        visible = true;
        plus10_1.GetComponent<Plus10ScoreController>().Show();
        plus10_2.GetComponent<Plus10ScoreController>().Show();
        plus10_3.GetComponent<Plus10ScoreController>().Show();
        plus10_4.GetComponent<Plus10ScoreController>().Show();
        plus10_5.GetComponent<Plus10ScoreController>().Show();
        plus10_6.GetComponent<Plus10ScoreController>().Show();
        plus10_7.GetComponent<Plus10ScoreController>().Show();
        plus10_8.GetComponent<Plus10ScoreController>().Show();
        plus10_9.GetComponent<Plus10ScoreController>().Show();
        plus10_10.GetComponent<Plus10ScoreController>().Show();
    }

    public void Hide()
    {
        visible = false;
        plus10_1.GetComponent<Plus10ScoreController>().Hide();
        plus10_2.GetComponent<Plus10ScoreController>().Hide();
        plus10_3.GetComponent<Plus10ScoreController>().Hide();
        plus10_4.GetComponent<Plus10ScoreController>().Hide();
        plus10_5.GetComponent<Plus10ScoreController>().Hide();
        plus10_6.GetComponent<Plus10ScoreController>().Hide();
        plus10_7.GetComponent<Plus10ScoreController>().Hide();
        plus10_8.GetComponent<Plus10ScoreController>().Hide();
        plus10_9.GetComponent<Plus10ScoreController>().Hide();
        plus10_10.GetComponent<Plus10ScoreController>().Hide();
    }

    /// <summary>
    /// Returns the flag only and does not inspect the ten markers.
    /// </summary>
    public bool IsVisible()
    {
        return visible;
    }

    /// <summary>
    /// Hiding here rather than in Start means the markers are already inactive, with renderers off,
    /// before any Show can be called.
    /// </summary>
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
