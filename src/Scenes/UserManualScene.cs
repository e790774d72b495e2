using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Lean;

/// <summary>
/// The rulebook: its pages side by side on the ManualPages layer, a camera that moves from page to
/// page, previous and next page buttons, and the way back to the main menu.
/// </summary>
public static class UserManualScene
{
	const int PageCount = 8;

	public static void Build()
	{
		GameObject mainCamera = SceneKit.Make("Main Camera", null, new Vector3(0, 200, 0));
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 15;
		UserManualCameraController cameraController = mainCamera.AddComponent<UserManualCameraController>();
		cameraController.targetAspect = 16f / 9f;
		cameraController.positionSpeed = 200;

		SceneKit.Make("LeanTouch", null).AddComponent<LeanTouch>();
		SceneKit.Make("EventSystem", null).AddComponent<EventSystem>();

		GameObject userManual = SceneKit.Make("UserManual", null);
		UserManualControllerScript controller = userManual.AddComponent<UserManualControllerScript>();
		controller.mainCamera = mainCamera;

		// Portrait pages in a row, each larger than the view so that it can be panned.
		GameObject pages = SceneKit.Make("ManualPages", null);
		controller.manualPages = new GameObject[PageCount];
		for (int i = 0; i < PageCount; i++) {
			GameObject page = SceneKit.Make("Page" + (i + 1), pages, new Vector3(i * 80, 0, 0));
			page.transform.localScale = new Vector3(60, 0.1f, 78);
			page.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D("ManualPage" + (i + 1));
			SceneKit.Collider(page, "ManualPages");
			page.AddComponent<PinchZoom>().mainCamera = mainCamera;
			controller.manualPages[i] = page;
		}

		GameObject canvas = SceneKit.Panel("Canvas", null, 2048, 1536);
		canvas.AddComponent<Canvas>();
		GameObject toolbar = SceneKit.Panel("UserManualToolbar", canvas, 2048, 100);
		toolbar.AddComponent<HorizontalLayoutGroup>();
		Button mainMenuButton = SceneKit.Button("MainMenuButton", toolbar, "Main menu", null);
		ExitButton exit = mainMenuButton.gameObject.AddComponent<ExitButton>();
		mainMenuButton.onClick.AddListener(exit.ButtonPressed);
		Button prevPageButton = SceneKit.Button("PrevPageButton", toolbar, "Previous page", controller.PrevPage);
		prevPageButton.gameObject.AddComponent<PrevPageButton>().userManual = userManual;
		SceneKit.Button("NextPageButton", toolbar, "Next page", controller.NextPage);
	}
}
