using UnityEngine;

/// <summary>
/// Opens this app's listing in the Android store so the user can rate it.
/// </summary>
public class RateAppButton : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Shows the app rating web page 
	public void ButtonPressed()
	{
		// The market scheme is handled by the store app on the device.
		Application.OpenURL("market://details?id=com.examplestudio.BBall2045");
    }
}
