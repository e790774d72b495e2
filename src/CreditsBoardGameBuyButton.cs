using UnityEngine;

public class CreditsBoardGameBuyButton : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonPressed()
    {
        // Opens a shop search listing for the board game in the browser.
        Application.OpenURL("http://www.game-shop.example/SearchResults.asp?searching=Y&sort=2&search=baseball+highlights&show=60&page=1");
    }
}
