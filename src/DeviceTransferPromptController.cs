using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the hand-over prompt while a two-player game waits for the device to pass to the other
/// player, and lets that player go on.
/// </summary>
public class DeviceTransferPromptController : MonoBehaviour {

	public GameObject deviceTransferPrompt;

	void Awake ()
	{
		deviceTransferPrompt.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		// Reads GameControlScript from this same object, so both components must sit on the same
		// GameObject.
		if (gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TwoPlayerDeviceTransfer) {
			deviceTransferPrompt.gameObject.SetActive(true);
			if (gameObject.GetComponent<GameControlScript>().activeTeam == GameControlScript.Players.Player1) {
				deviceTransferPrompt.GetComponentInChildren<Text>().text = "Pass the device to Player 1.";
			} else {
				deviceTransferPrompt.GetComponentInChildren<Text>().text = "Pass the device to Player 2.";
			}
		} else {
			deviceTransferPrompt.gameObject.SetActive(false);
		}
	}

	public void ReadyButtonPressed ()
	{
		// DoTwoPlayerDeviceTransfer waits for the state to change back.
		gameObject.GetComponent<GameControlScript>().RevertGameState();
	}
}
