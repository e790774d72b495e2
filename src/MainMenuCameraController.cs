/*
 * Pans the orthographic menu camera among three anchor objects: the main menu, the setup screen
 * and the settings screen. The Animate methods set a target and start a coroutine that moves the
 * camera each frame, then run a callback once it arrives. The Move methods jump there at once.
 * Each method records which screen is shown in displayShown, and Start scales the orthographic
 * size to the window's aspect ratio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BballGlobalsAndUtils;

public class MainMenuCameraController : MonoBehaviour {

	public Vector3 targetPosition;
	public float positionSpeed = 1f;
	public float targetAspect;
	public GameObject mainMenu;
	public GameObject config;
	public GameObject settings;
	public enum Display {MainMenu, Config, Settings};
	public Display displayShown;

	public void AnimateToMainMenu(System.Action doAfterMove) {
		displayShown = Display.MainMenu;
		// Depth is kept at a fixed z; only x and y follow the anchor.
		targetPosition = new Vector3(mainMenu.transform.position.x, mainMenu.transform.position.y, -939.7f);
		StartCoroutine(MoveCamera(doAfterMove));

	}

	public void MoveToMainMenu() {
		displayShown = Display.MainMenu;
		gameObject.transform.position = new Vector3(mainMenu.transform.position.x, mainMenu.transform.position.y, -939.7f);
	}

	public void AnimateToConfigMenu(System.Action doAfterMove) {
		displayShown = Display.Config;
		targetPosition = new Vector3(config.transform.position.x, config.transform.position.y, -939.7f);
		StartCoroutine(MoveCamera(doAfterMove));
	}

	public void AnimateToSettings(System.Action doAfterMove) {
		displayShown = Display.Settings;
		// The settings target sits one unit below and to the left of its anchor. MoveToSettings
		// uses the same offset, so animated and instant moves end at the same spot.
		targetPosition = new Vector3(settings.transform.position.x - 1f, settings.transform.position.y - 1f, -939.7f);
		StartCoroutine(MoveCamera(doAfterMove));
	}

	public void MoveToSettings() {
		displayShown = Display.Settings;
		gameObject.transform.position = new Vector3(settings.transform.position.x - 1f, settings.transform.position.y - 1f, -939.7f);
	}

	/// <summary>
	/// MoveTowards never overshoots and returns the target exactly once within one step, so the
	/// loop ends. For example, at speed 100 and 60 fps, each frame moves about 1.67 units.
	/// </summary>
	IEnumerator MoveCamera(System.Action doAfterMove) {
		while (targetPosition != gameObject.transform.position) {
			float step = positionSpeed * Time.deltaTime;
			Vector3 newPosition = Vector3.MoveTowards (gameObject.transform.position, targetPosition, step);
			gameObject.transform.position = newPosition;
			yield return null;
		}
		if (doAfterMove != null) {
			doAfterMove ();
		}
	}



	// Use this for initialization
	void Start () {
		displayShown = Display.MainMenu;
		// Starting with target equal to position leaves the camera still until an Animate method
		// sets a new target.
		targetPosition = gameObject.transform.position;
		float windowAspect = (float)Screen.width / Screen.height;
		// The view is scaled by how wide the window is compared with targetAspect. For example, a
		// target of 1.5 and a 16:9 window (about 1.78) give an adjustment of about 1.19, which
		// shrinks the orthographic size by that factor.
		float adjustment = windowAspect / targetAspect;
		Camera mainCameraRef = GetComponent<Camera> ();
		mainCameraRef.orthographicSize = mainCameraRef.orthographicSize / adjustment;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
