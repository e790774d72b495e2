/*
 * Runs the credits screen as one coroutine started from Start. It starts the credits music, then
 * steps through the panels in creditPanels: it activates each one, calls a short FadeOut followed
 * by FadeIn on it, waits displayTime, then starts fading it out as the next panel fades in. Panels
 * 4 and 5 appear together. The external-link buttons become interactable only while their panel is
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CreditsPanelController : MonoBehaviour {

	/// <summary>
	/// Seconds each stage stays up. There are five waits before the final screen, so with
	/// displayTime 4 the last panel appears 20 seconds after the sequence starts.
	/// </summary>
	public float displayTime;
	public float fadeSpeed;
	public GameObject audioSource;
	public GameObject buyGameButton;
	public GameObject visitGameButton;
	/// <summary>
	/// Made interactable only while panel 3 is on screen, and disabled again before that panel
	/// fades out.
	/// </summary>
	public GameObject soundclickVisitButton;
	public GameObject creditsToolbarUI;
	/// <summary>
	/// Indices 0 through 6 are used directly, so the array needs at least seven entries, each
	/// carrying a FadeObjectInOut component. A shorter array throws when the coroutine reaches the
	/// missing index.
	/// </summary>
	public GameObject[] creditPanels;


    IEnumerator StartDisplaySequence()
	{
        // Fade in the view
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.CreditsMusic);
        creditPanels[0].gameObject.SetActive(true);
        creditPanels[0].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[0].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
		yield return new WaitForSeconds(displayTime);

		// Panel 1 (You Have Won the Gameaaaaaa... All-Star Game!) is now visible.  Fade it out here.
        creditPanels[0].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

        // No wait separates the previous panel's fade-out from this panel's fade-in, so the two
        // transitions overlap.
        creditPanels[1].gameObject.SetActive(true);
        creditPanels[1].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[1].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
        yield return new WaitForSeconds(displayTime);

        // Panel 2 is now visible.  Fade it out here.
        creditPanels[1].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

        creditPanels[2].gameObject.SetActive(true);
        creditPanels[2].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[2].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
        yield return new WaitForSeconds(displayTime);

        // Panel 3 is now visible.  Fade it out here.
        creditPanels[2].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

        creditPanels[3].gameObject.SetActive(true);
        creditPanels[3].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[3].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
        // Enabled just before this panel's wait and disabled right after it, so clicks count only
        // during panel 3's display window.
        soundclickVisitButton.GetComponent<Button>().interactable = true;
        yield return new WaitForSeconds(displayTime);

        // Panel 3 (Sound Effects by SoundClick.com) is now visible.  Fade it out here.
        soundclickVisitButton.GetComponent<Button>().interactable = false;
        creditPanels[3].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

        creditPanels[4].gameObject.SetActive(true);
        creditPanels[4].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[4].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);

        // Activated immediately after panel 4, with no wait in between, so both fade in together
        // and share one displayTime.
        creditPanels[5].gameObject.SetActive(true);
        creditPanels[5].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[5].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
        yield return new WaitForSeconds(displayTime);

        // Panels 4 and 5 are now visible.  Fade them out here.
        creditPanels[4].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);
        creditPanels[5].gameObject.GetComponent<FadeObjectInOut>().FadeOut(fadeSpeed);

        // Final screen
        creditPanels[6].gameObject.SetActive(true);
        creditPanels[6].gameObject.GetComponent<FadeObjectInOut>().FadeOut(0.01f);
        creditPanels[6].gameObject.GetComponent<FadeObjectInOut>().FadeIn(fadeSpeed);
        // The coroutine ends here. The final panel is never faded out, so these two buttons stay
        // usable until the scene changes.
        buyGameButton.GetComponent<Button>().interactable = true;
        visitGameButton.GetComponent<Button>().interactable = true;
    }

    // Use this for initialization
    void Start()
    {
        // On non-tablet screens, every Text under the toolbar switches to best-fit sizing before
        // the sequence starts.
        if (! MainMenu.isTablet())
        {
            Text[] toolbarTexts = creditsToolbarUI.GetComponentsInChildren<Text>();
            foreach (Text textElement in toolbarTexts)
            {
                textElement.resizeTextForBestFit = true;
            }
        }

        StartCoroutine(StartDisplaySequence());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
