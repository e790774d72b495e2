/*
 * Builds the add-ons scene without GameBoard: its own camera, card dictionary, event system and
 * canvas. One panel carries the store and both expansion scripts, and the scene also has a toolbar
 * and a hidden card viewer. The Buy and View cards buttons call methods on their expansion panel's
 * script. Both panels share the one card viewer and the toolbar's main-menu button. Restore
 * purchases is linked both ways: its button's script holds the add-ons panel, and the dialog holds
 * the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The add-ons: the two expansions with their prices, buy and preview buttons, the store, a card
/// viewer for the previews, and a toolbar with restore purchases and the way back.
/// </summary>
public static class AddOnsScene
{
	public static void Build()
	{
		// The card viewer's cards are world objects under this camera.
		GameObject mainCamera = SceneKit.Make("Main Camera", null, new Vector3(0, 20, 0));
		Camera camera = mainCamera.AddComponent<Camera>();
		camera.orthographic = true;
		// An orthographic size is half the view's height, so 6 shows 12 units top to bottom. That
		// is room for the viewer's three card rows at z 3.2, 0 and -3.2.
		camera.orthographicSize = 6;

		GameObject cardDictionary = SceneKit.Make("CardDictionary", null);
		// This scene makes its own card dictionary object, and the zoom panel below is given that
		// GameObject, not the component.
		cardDictionary.AddComponent<CardDictionaryController>();

		SceneKit.Make("EventSystem", null).AddComponent<EventSystem>();

		GameObject canvas = SceneKit.Panel("Canvas", null, 2048, 1536);
		canvas.AddComponent<Canvas>();

		// One object holds the store and both panels' scripts: they find each other with GetComponent.
		GameObject addOnsPanel = SceneKit.Panel("AddOnsPanel", canvas, 1800, 1200);
		Purchaser purchaser = addOnsPanel.AddComponent<Purchaser>();
		AddOnDialog addOnDialog = addOnsPanel.AddComponent<AddOnDialog>();
		Expansion1Panel expansion1 = addOnsPanel.AddComponent<Expansion1Panel>();
		Expansion2Panel expansion2 = addOnsPanel.AddComponent<Expansion2Panel>();
		// The purchaser's addOnDialog field takes the panel object that carries AddOnDialog, not
		// the AddOnDialog component itself.
		purchaser.addOnDialog = addOnsPanel;

		GameObject toolbar = SceneKit.Panel("AddOnsToolbar", canvas, 2048, 100);
		toolbar.AddComponent<HorizontalLayoutGroup>();
		// The main-menu button is built with no callback. Its ExitButton script is added and
		// listened to by hand, and the same button's gameObject is later given to both expansion
		// panels as returnToMainButton.
		Button mainMenuButton = SceneKit.Button("MainMenuButton", toolbar, "Main menu", null);
		ExitButton exit = mainMenuButton.gameObject.AddComponent<ExitButton>();
		mainMenuButton.onClick.AddListener(exit.ButtonPressed);
		Button restoreButton = SceneKit.Button("RestorePurchasesButton", toolbar, "Restore purchases", null);
		RestorePurchasesButton restore = restoreButton.gameObject.AddComponent<RestorePurchasesButton>();
		restoreButton.onClick.AddListener(restore.ButtonPressed);
		restore.addOnsPanel = addOnsPanel;
		// Restore purchases is known from both sides: restore.addOnsPanel points at the panel, and
		// the panel's AddOnDialog points back at this button.
		addOnDialog.restorePurchasesButton = restoreButton.gameObject;

		// The card viewer: one slot per card of the larger expansion, closed until a preview.
		GameObject cardViewer = SceneKit.Make("CardViewer", null);
		ZoomPanel zoomPanel = cardViewer.AddComponent<ZoomPanel>();
		zoomPanel.cardDictionary = cardDictionary;
		zoomPanel.cards = new GameObject[30];
		// Slots fill ten columns 2 apart and three rows 3.2 apart, using integer division for the
		// row. For example, i = 23 gives x = -9 + 3 * 2 = -3 and z = 3.2 - 2 * 3.2 = -3.2. Each
		// slot starts hidden.
		for (int i = 0; i < 30; i++) {
			zoomPanel.cards[i] = SceneKit.Card("Card" + i, cardViewer, new Vector3(-9f + (i % 10) * 2f, 1, 3.2f - (i / 10) * 3.2f));
			zoomPanel.cards[i].SetActive(false);
		}
		// The close button is a child of the viewer, so it is hidden and shown together with the
		// cards when the viewer is switched off or on.
		SceneKit.Button("CloseButton", cardViewer, "Close", zoomPanel.Close);
		cardViewer.SetActive(false);

		// Expansion 1
		GameObject expansion1Area = SceneKit.Panel("Expansion1", addOnsPanel, 880, 1100);
		SceneKit.Label("Header", expansion1Area, "Expansion 1");
		expansion1.returnToMainButton = mainMenuButton.gameObject;
		expansion1.samplePhotoPanel = SceneKit.Panel("SamplePhotoPanel", expansion1Area, 600, 400);
		expansion1.samplePhotoPanel.AddComponent<Image>();
		expansion1.oneLineDescPanel = SceneKit.Panel("OneLineDescPanel", expansion1Area, 800, 60);
		SceneKit.Label("Text", expansion1.oneLineDescPanel, "30 new free agents");
		expansion1.mainDescPanel = SceneKit.Panel("MainDescPanel", expansion1Area, 800, 300);
		SceneKit.Label("Text", expansion1.mainDescPanel, "Thirty more free agents to buy between games. A free-agent hand holds ten cards while an expansion is on.");
		// Price and purchased labels start with empty text, and nothing in this scene fills them.
		expansion1.expansionPriceText = SceneKit.Label("PriceText", expansion1Area, "").gameObject;
		expansion1.expansionPurchasedText = SceneKit.Label("PurchasedText", expansion1Area, "").gameObject;
		// Unlike the toolbar buttons, Buy and View cards get no component of their own; the panel
		// script's methods are passed straight to SceneKit.Button as their callbacks.
		Button buy1 = SceneKit.Button("BuyButton", expansion1Area, "Buy", expansion1.OnPurchaseClicked);
		expansion1.expansionBuyButton = buy1.gameObject;
		Button preview1 = SceneKit.Button("PreviewCardsButton", expansion1Area, "View cards", expansion1.AddOnViewCardsClicked);
		expansion1.previewCardsButton = preview1.gameObject;
		expansion1.cardViewer = cardViewer;

		// Expansion 2
		GameObject expansion2Area = SceneKit.Panel("Expansion2", addOnsPanel, 880, 1100);
		SceneKit.Label("Header", expansion2Area, "Expansion 2");
		expansion2.returnToMainButton = mainMenuButton.gameObject;
		expansion2.samplePhotoPanel = SceneKit.Panel("SamplePhotoPanel", expansion2Area, 600, 400);
		expansion2.samplePhotoPanel.AddComponent<Image>();
		expansion2.oneLineDescPanel = SceneKit.Panel("OneLineDescPanel", expansion2Area, 800, 60);
		SceneKit.Label("Text", expansion2.oneLineDescPanel, "15 new free agents");
		expansion2.mainDescPanel = SceneKit.Panel("MainDescPanel", expansion2Area, 800, 300);
		SceneKit.Label("Text", expansion2.mainDescPanel, "Fifteen more free agents to buy between games. A free-agent hand holds ten cards while an expansion is on.");
		expansion2.expansionPriceText = SceneKit.Label("PriceText", expansion2Area, "").gameObject;
		expansion2.expansionPurchasedText = SceneKit.Label("PurchasedText", expansion2Area, "").gameObject;
		Button buy2 = SceneKit.Button("BuyButton", expansion2Area, "Buy", expansion2.OnPurchaseClicked);
		expansion2.expansionBuyButton = buy2.gameObject;
		Button preview2 = SceneKit.Button("PreviewCardsButton", expansion2Area, "View cards", expansion2.AddOnViewCardsClicked);
		expansion2.previewCardsButton = preview2.gameObject;
		expansion2.cardViewer = cardViewer;
	}
}
