/*
 * Tracks which view is on screen in displayShown and playerShown, and puts the main camera over
 * the matching view object. It does this either at once through RestoreCamera or by moving at
 * positionSpeed units a second. Only x and z follow the view; the camera keeps its own height.
 * Zoom sets targetCameraSize on arrival, while AnimateToPlayer, Unzoom and RestoreCamera put back
 * normalCameraSize. The IEnumerator methods are coroutines to be run with StartCoroutine, and
 * every move shares targetPosition.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Moves and zooms the main camera between the two boards, the free agents and the settings.
/// </summary>
public class CameraController : MonoBehaviour {

	public enum Display { Field, FreeAgent, Settings, Tutorial }

	public Display displayShown;
	public GameControlScript.Players playerShown;
	public GameObject mainCamera;
	public GameObject gameController;
	public GameObject player1View;
	public GameObject player2View;
	public GameObject freeAgentView;
	public GameObject settingsView;
	public GameObject tutorialView;
	public float positionSpeed;
	public float normalCameraSize, targetCameraSize;

	private Vector3 targetPosition;
	/// <summary>
	/// Where ReturnFromSettings goes back to.
	/// </summary>
	private Display displayBeforeSettings;

	public IEnumerator AnimateToPlayer(GameControlScript.Players player, System.Action doAfterMove = null) {
		displayShown = Display.Field;
		playerShown = player;
		// The size is reset before the move, so the camera travels unzoomed.
		mainCamera.GetComponent<Camera>().orthographicSize = normalCameraSize;
		yield return StartCoroutine(MoveCamera(ViewPosition(GetPlayerView(player))));
		if (doAfterMove != null) {
			doAfterMove();
		}
	}

	public IEnumerator Zoom(Vector3 target) {
		yield return StartCoroutine(MoveCamera(target));
		// Zooms in only once the camera has arrived.
		mainCamera.GetComponent<Camera>().orthographicSize = targetCameraSize;
	}

	public IEnumerator Unzoom() {
		mainCamera.GetComponent<Camera>().orthographicSize = normalCameraSize;
		// Other displays only get their size back; the camera stays put.
		if (displayShown == Display.Field) {
			yield return StartCoroutine(MoveCamera(ViewPosition(GetPlayerView(playerShown))));
		}
	}

	// A wipe cuts straight to the view.
	public IEnumerator WipeToPlayer(GameControlScript.Players player) {
		ShowPlayer(player);
		// Yields one frame, so a caller awaiting the wipe resumes after the jump.
		yield return null;
	}

	public IEnumerator WipeToFreeAgent() {
		ShowFreeAgent();
		yield return null;
	}

	public void AnimateToFreeAgent() {
		displayShown = Display.FreeAgent;
		// Starts the move and returns without waiting for it.
		StartCoroutine(MoveCamera(ViewPosition(freeAgentView)));
	}

	public void AnimateToLastPlayer() {
		StartCoroutine(AnimateToPlayer(playerShown));
	}

	public void AnimateToOtherPlayer() {
		StartCoroutine(AnimateToPlayer(gameController.GetComponent<GameControlScript>().FlipTeam(playerShown)));
	}

	public void ShowPlayer(GameControlScript.Players player) {
		displayShown = Display.Field;
		playerShown = player;
		RestoreCamera();
	}

	public void ShowFreeAgent() {
		displayShown = Display.FreeAgent;
		RestoreCamera();
	}

	public void ShowSettings() {
		// Settings can be opened again from the manual, so only a game view is remembered.
		if (displayShown != Display.Settings) {
			displayBeforeSettings = displayShown;
		}
		displayShown = Display.Settings;
		RestoreCamera();
	}

	public void ReturnFromSettings() {
		displayShown = displayBeforeSettings;
		RestoreCamera();
	}

	public void ShowTutorial() {
		displayShown = Display.Tutorial;
		RestoreCamera();
	}

	/// <summary>
	/// Puts the camera straight on the view that displayShown and playerShown name.
	/// </summary>
	public void RestoreCamera() {
		GameObject view = GetPlayerView(playerShown);
		if (displayShown == Display.FreeAgent) {
			view = freeAgentView;
		} else if (displayShown == Display.Settings) {
			view = settingsView;
		} else if (displayShown == Display.Tutorial) {
			view = tutorialView;
		}
		targetPosition = ViewPosition(view);
		// Setting targetPosition along with the position makes any running MoveCamera see it has
		// arrived and stop on its next frame.
		mainCamera.transform.position = targetPosition;
		mainCamera.GetComponent<Camera>().orthographicSize = normalCameraSize;
	}

	public bool isShowingActiveTeam() {
		// True only when the field of GameControlScript's activeTeam is shown.
		return displayShown == Display.Field && playerShown == gameController.GetComponent<GameControlScript>().activeTeam;
	}

	GameObject GetPlayerView(GameControlScript.Players player) {
		if (player == GameControlScript.Players.Player1) {
			return player1View;
		} else {
			return player2View;
		}
	}

	Vector3 ViewPosition(GameObject view) {
		return new Vector3(view.transform.position.x, mainCamera.transform.position.y, view.transform.position.z);
	}

	// A later move takes over the target of one still running, and both end together.
	IEnumerator MoveCamera(Vector3 position) {
		targetPosition = position;
		while (targetPosition != mainCamera.transform.position) {
			// MoveTowards never passes the target, so the loop ends exactly on it; at
			// positionSpeed 30 and 60 frames a second each step is half a unit.
			float step = positionSpeed * Time.deltaTime;
			mainCamera.transform.position = Vector3.MoveTowards(mainCamera.transform.position, targetPosition, step);
			yield return null;
		}
	}
}
