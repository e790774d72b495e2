using UnityEngine;

public class CreditsSoundClickVisitButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonPressed()
    {
        // Opens the sound artist's page in the device's default browser.
        Application.OpenURL("http://www.soundclick.com/sound-artist");
    }
}
