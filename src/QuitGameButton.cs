using UnityEngine;

/// <summary>
/// Only opens the quit confirmation dialog.
/// </summary>
public class QuitGameButton : MonoBehaviour
{
    public GameObject quitGameDialog;

    public void ButtonPressed()
    {
        quitGameDialog.SetActive(true);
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
