using UnityEngine;

public class VisitBoardgameButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonPressed()
    {
        // Opens the board game's page in the device's default browser.
        Application.OpenURL("http://www.boardgame-publisher.example/games/highlights/");
    }
}
