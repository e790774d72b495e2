using UnityEngine;

/// <summary>
/// Opens a search results page for the physical game in the external browser.
/// </summary>
public class BuyBoardgameButton : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Opens the web page where the board game can be bought
	public void ButtonPressed()
	{
		// The URL is fixed; the search terms and paging are built into the query string.
		Application.OpenURL("http://www.gamepublisher.example/SearchResults.asp?searching=Y&sort=2&search=baseball+highlights&show=60&page=1");
    }
}
