using UnityEngine;

/// <summary>
/// Opens and closes the dialog describing the physical board game.
/// </summary>
public class BoardgameInfoButton : MonoBehaviour {

	public GameObject boardGameInfoDialog;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Shows the board game info dialog
	public void ButtonPressed()
	{
		boardGameInfoDialog.SetActive(true);
	}
	
	/// <summary>
	/// Only hides the dialog, so its content stays as it was for the next open.
	/// </summary>
	public void CloseBoardgameInfoButtonPressed()
	{
		boardGameInfoDialog.SetActive(false);
	}
}
