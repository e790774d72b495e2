using UnityEngine;
using System.Collections;

/// <summary>
/// Moves and zooms the main camera between the two boards, the free agents and the settings.
/// </summary>
public class CameraController : MonoBehaviour {

	public enum Display { Field, FreeAgent, Settings, Id, Tutorial }

	public Display displayShown;
	public GameControlScript.Players playerShown;
	public GameObject mainCamera;
	public float normalCameraSize, targetCameraSize;

	public IEnumerator AnimateToPlayer(GameControlScript.Players player, System.Action doAfterMove = null) { yield break; }
	public IEnumerator Zoom(Vector3 target) { yield break; }
	public IEnumerator Unzoom() { yield break; }
	public IEnumerator WipeToPlayer(GameControlScript.Players player) { yield break; }
	public IEnumerator WipeToFreeAgent() { yield break; }
	public void AnimateToFreeAgent() { }
	public void AnimateToLastPlayer() { }
	public void AnimateToOtherPlayer() { }
	public void ShowPlayer(GameControlScript.Players player) { }
	public void ShowFreeAgent() { }
	public void ShowSettings() { }
	public void ReturnFromSettings() { }
	public void ShowTutorial() { }
	public void RestoreCamera() { }
	public bool isShowingActiveTeam() { return false; }
}
