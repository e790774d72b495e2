/*
 * Opens the Credits, AddOns and UserManual scenes directly and checks them. For the credits it
 * checks panel timing and fades over simulated time and the OpenURL lines that link buttons log.
 * For add-ons it checks purchase outcomes through the status text, the PlayerPrefs flags, and
 * which expansion panels the match setup then offers. For the rulebook it checks paging, camera
 * positions and pan and pinch limits. Most tests end at the main menu through
 * AssertBackToMainMenu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The scenes the main menu opens besides the game: credits, add-ons and the rulebook.
/// </summary>
public class CreditsAddOnsManualTests : GameTest
{
	/// <summary>
	/// Append a panel index: Credits + "3" is "Canvas/CreditsPanel/CreditPanel3".
	/// </summary>
	const string Credits = "Canvas/CreditsPanel/CreditPanel";
	const string AddOns = "Canvas/AddOnsPanel/";
	const string Toolbar = "Canvas/UserManualToolbar/";

	bool Interactable(string path)
	{
		return h.Find(path).GetComponent<Button>().interactable;
	}

	/// <summary>
	/// Clicks a main-menu button, then checks that the SplashIntro scene is loaded with its start
	/// button shown and that no errors were logged.
	/// </summary>
	void AssertBackToMainMenu(string button)
	{
		Click(button);
		// A scene load requested during a frame happens only at that frame's end, so a short wait
		// is needed before reading the scene name.
		h.Wait(0.1f);
		Assert.Equal("SplashIntro", h.Run("scene"));
		Assert.True(Shown("Canvas/MainMenuUI/StartButton"));
		AssertNoErrors();
	}

	/// <summary>
	/// Read on every use rather than stored, because loading a scene replaces the objects it built.
	/// </summary>
	static Camera Cam { get { return Camera.main; } }

	[Fact]
	public void CreditsPlayThroughTheirPanelsThenLinksOpenAndMainMenuReturns()
	{
		h = Start("Credits");
		Assert.Contains("[audio] creditsMusic", log);
		Assert.True(Shown(Credits + "0"));
		Assert.False(Shown(Credits + "1"));

		// Panel 3, with the sound artist's link, is on screen from 15 s to 20 s.
		h.Wait(17);
		// At 17 s panel 3's window is open and its neighbours are off.
		Assert.False(Shown(Credits + "0") || Shown(Credits + "2"));
		Click(Credits + "3/SoundClickVisitButton");
		Assert.Contains("OpenURL: http://www.soundclick.com/sound-artist", log);

		// At 27 s panels 0 to 5 are all gone and only panel 6, with its two links, remains.
		h.Wait(10);
		for (int i = 0; i < 6; i++)
			Assert.False(Shown(Credits + i), "panel " + i);
		Click(Credits + "6/BuyGameButton", Credits + "6/VisitGameButton");
		// Three links in all: the sound artist's and panel 6's two.
		Assert.Equal(3, log.FindAll(l => l.StartsWith("OpenURL: http://")).Count);
		AssertBackToMainMenu("Canvas/CreditsToolbar/MainMenuButton");
	}

	[Fact]
	public void CreditPanelsFadeOverFadeSpeedAndLinksWorkOnlyWithTheirPanel()
	{
		h = Start("Credits");
		Text text = h.Find(Credits + "0/Text").GetComponent<Text>();
		// The first panel starts nearly transparent, is about half faded in at 0.65 s and fully
		// opaque at 1.65 s.
		Assert.InRange(text.color.a, 0.01f, 0.2f);
		h.Wait(0.65f);
		Assert.InRange(text.color.a, 0.4f, 0.6f);
		h.Wait(1);
		Assert.Equal(1f, text.color.a);
		// Link buttons stay off while their panels are not up.
		Assert.False(Interactable(Credits + "3/SoundClickVisitButton") || Interactable(Credits + "6/BuyGameButton"));

		// Panel 0 fades out from 5 s to 6.5 s, while panel 1 fades in.
		h.Wait(4);
		// At 5.65 s panel 0 fading out and panel 1 fading in are both about half visible.
		Assert.InRange(text.color.a, 0.4f, 0.6f);
		Assert.InRange(h.Find(Credits + "1/Text").GetComponent<Text>().color.a, 0.4f, 0.6f);
		h.Wait(1);
		Assert.False(Shown(Credits + "0"));
		h.Wait(14);
		// At 20.65 s panel 3 is past its window, so its button refuses the click.
		Assert.Equal("not interactable: " + Credits + "3/SoundClickVisitButton", h.Run("click " + Credits + "3/SoundClickVisitButton"));
	}

	[Fact]
	public void ARefusedPurchaseSaysItFailedAndUnlocksNothing()
	{
		h = Start("AddOns");
		Assert.True(Interactable(AddOns + "Expansion1/BuyButton"));
		// With no approval armed, the purchase is declined.
		Click(AddOns + "Expansion1/BuyButton");
		Assert.Equal("Purchase attempt has failed. Err: PaymentDeclined", TextOf(AddOns + "Expansion1/PurchasedText"));
		Assert.Equal(0, PlayerPrefs.GetInt(Purchaser.expansion1));
		// A failed purchase turns the buttons back on so the player can retry or leave.
		Assert.True(Interactable(AddOns + "Expansion1/BuyButton") && Interactable("Canvas/AddOnsToolbar/MainMenuButton"));

		Click("Canvas/AddOnsToolbar/RestorePurchasesButton");
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", log);
		Assert.Equal(0, PlayerPrefs.GetInt(Purchaser.expansion1) + PlayerPrefs.GetInt(Purchaser.expansion2));
		AssertBackToMainMenu("Canvas/AddOnsToolbar/MainMenuButton");
		// With nothing owned, the match setup shows neither expansion panel.
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Click("Canvas/ConfigureToolbar/StartButton");
		Assert.False(Shown("Canvas/SelectExpansionsDialog/Expansion1Panel") || Shown("Canvas/SelectExpansionsDialog/Expansion2Panel"));
	}

	[Fact]
	public void AnApprovedPurchaseIsOwnedAndOfferedInTheMatchSetup()
	{
		h = Start("AddOns");
		// Arming approval before the click makes this purchase of Expansion2 succeed.
		StoreTestHooks.ApproveNextPurchase();
		Click(AddOns + "Expansion2/BuyButton");
		Assert.Equal("You have purchased this add-on.", TextOf(AddOns + "Expansion2/PurchasedText"));
		// Only the bought expansion's button goes off, and only its flag is set.
		Assert.False(Interactable(AddOns + "Expansion2/BuyButton"));
		Assert.True(Interactable(AddOns + "Expansion1/BuyButton"));
		Assert.Equal(1, PlayerPrefs.GetInt(Purchaser.expansion2));
		Assert.Equal(0, PlayerPrefs.GetInt(Purchaser.expansion1));

		// After the scene reloads, the owned expansion's Buy button is hidden, not just disabled,
		// and the status text stays.
		SceneManager.LoadScene("AddOns");
		h.Wait(0.1f);
		Assert.False(Shown(AddOns + "Expansion2/BuyButton"));
		Assert.Equal("You have purchased this add-on.", TextOf(AddOns + "Expansion2/PurchasedText"));

		AssertBackToMainMenu("Canvas/AddOnsToolbar/MainMenuButton");
		Click("Canvas/MainMenuUI/StartButton");
		h.Wait(1);
		Click("Canvas/ConfigureToolbar/StartButton");
		// The match setup now offers Expansion2 and still not Expansion1.
		Assert.True(Shown("Canvas/SelectExpansionsDialog/Expansion2Panel"));
		Assert.False(Shown("Canvas/SelectExpansionsDialog/Expansion1Panel"));
	}

	[Fact]
	public void WhileAPurchaseIsPendingNothingElseCanStart()
	{
		h = Start("AddOns");
		// Calling onClick directly, with no wait, leaves the purchase pending while the buttons
		// are checked.
		h.Find(AddOns + "Expansion1/BuyButton").GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Please wait...", TextOf(AddOns + "Expansion1/PurchasedText"));
		// While the purchase is pending, every buy, preview, main-menu and restore button is off,
		// so nothing else can start.
		foreach (string b in new[] { "Expansion1/BuyButton", "Expansion2/BuyButton", "Expansion1/PreviewCardsButton", "Expansion2/PreviewCardsButton" })
			Assert.False(Interactable(AddOns + b), b);
		Assert.False(Interactable("Canvas/AddOnsToolbar/MainMenuButton") || Interactable("Canvas/AddOnsToolbar/RestorePurchasesButton"));
		// Once the purchase resolves, the buttons come back.
		h.Wait(0.1f);
		Assert.True(Interactable(AddOns + "Expansion2/PreviewCardsButton") && Interactable("Canvas/AddOnsToolbar/RestorePurchasesButton"));
	}

	[Fact]
	public void ViewCardsShowsTheExpansionsCards()
	{
		h = Start("AddOns");
		Assert.False(Shown("CardViewer"));
		CardDictionaryController dictionary = h.Find("CardDictionary").GetComponent<CardDictionaryController>();

		Click(AddOns + "Expansion1/PreviewCardsButton");
		// Expansion1 previews thirty cards, faces 151 to 180 in viewer slots 0 to 29; Assert.Same
		// requires the dictionary's own texture object.
		for (int i = 0; i < 30; i++)
			Assert.Same(dictionary.GetFace(151 + i), h.Find("CardViewer/Card" + i).GetComponent<Renderer>().material.mainTexture);
		Click("CardViewer/CloseButton");
		Assert.False(Shown("CardViewer"));

		Click(AddOns + "Expansion2/PreviewCardsButton");
		// Expansion2 previews fifteen cards, faces 136 to 150.
		for (int i = 0; i < 15; i++)
			Assert.Same(dictionary.GetFace(136 + i), h.Find("CardViewer/Card" + i).GetComponent<Renderer>().material.mainTexture);
		// Slot 15 of the earlier thirty-card preview must not stay visible.
		Assert.False(Shown("CardViewer/Card15"));
	}

	[Fact]
	public void RulebookPagesForwardAndBackPansZoomsAndLeaves()
	{
		h = Start("UserManual");
		UserManualControllerScript manual = h.Find("UserManual").GetComponent<UserManualControllerScript>();
		// On the first page, Previous is disabled.
		Assert.Equal("not interactable: " + Toolbar + "PrevPageButton", h.Run("click " + Toolbar + "PrevPageButton"));
		Click(Toolbar + "NextPageButton");
		h.Wait(1);
		Assert.Equal(1, manual.currentPageIdx);
		Assert.True(Shown("ManualPages/Page2"));
		Assert.False(Shown("ManualPages/Page1"));
		// Pages are 80 apart along x: page index 0 puts the camera at x = -1, and index 1 at x =
		// 79.
		Assert.Equal(new Vector3(79, 200, -1), Cam.transform.position);
		Click(Toolbar + "PrevPageButton");
		h.Wait(1);
		Assert.Equal(0, manual.currentPageIdx);
		Assert.Equal(new Vector3(-1, 200, -1), Cam.transform.position);

		// On a 4:3 tablet the view is 20 high: the page (78 high) leaves 19 above the centre.
		h.Run("pan ManualPages/Page1 0 -100");
		// Panning down stops at z = 9: 9 plus the half-height of 10 meets the page edge 19 above
		// the centre.
		Assert.Equal(9f, Cam.transform.position.z, 3);
		float size = Cam.orthographicSize;
		h.Run("pinch 2");
		// A pinch factor above 1 zooms in, so the orthographic size shrinks.
		Assert.True(Cam.orthographicSize < size);
		AssertBackToMainMenu(Toolbar + "MainMenuButton");
	}

	[Fact]
	public void PanAndZoomStayWithinThePageAndPagingStopsAtTheLast()
	{
		h = Start("UserManual");
		h.Run("pan ManualPages/Page1 -3000 -3000");
		// On a 4:3 screen with size 10, halfWidth is 13.33, so the camera's x clamps to 30 − 13.33
		// = 16.67 and its z to 39 − 10 = 29.
		float halfWidth = Cam.orthographicSize * Screen.width / Screen.height;
		Assert.Equal(30 - halfWidth, Cam.transform.position.x, 3);
		Assert.Equal(39 - Cam.orthographicSize, Cam.transform.position.z, 3);
		for (int i = 0; i < 5; i++)
			h.Run("pinch 4");
		// Zoom is held between orthographic sizes 10 and 24 however far it is pinched.
		Assert.Equal(10f, Cam.orthographicSize);
		for (int i = 0; i < 5; i++)
			h.Run("pinch 0.1");
		Assert.Equal(24f, Cam.orthographicSize);

		for (int i = 0; i < 9; i++)
			Click(Toolbar + "NextPageButton");
		h.Wait(5);
		// Nine Next clicks stop at index 7, the last page; the camera sits at −1 + 7 × 80 = 559.
		Assert.Equal(7, h.Find("UserManual").GetComponent<UserManualControllerScript>().currentPageIdx);
		Assert.Equal(new Vector3(559, 200, -1), Cam.transform.position);
		Assert.True(Shown("ManualPages/Page8"));
		// Only the page on show has an active PinchZoom, so pan and pinch act on one page.
		Assert.Single(Array.FindAll(h.Find("ManualPages").GetComponentsInChildren<PinchZoom>(), p => p.isActiveAndEnabled));
	}
}
