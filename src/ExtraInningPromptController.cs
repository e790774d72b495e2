/*
 * Keeps the extra inning prompt visible exactly while the game state is one of the extra inning
 * states, checking on every frame, and enlarges and moves it on non-tablet screens.
 */
using UnityEngine;

public class ExtraInningPromptController : MonoBehaviour {

	public GameObject extraInningPrompt;

	// Use this for initialization
	void Awake ()
	{
		extraInningPrompt.gameObject.SetActive(false);
	}

	void Start() {
		if(!MainMenu.isTablet()) {
			// On non-tablet screens the prompt becomes 1.26 times wider and 2.4 times taller and
			// moves 91 units right and 490 down in local space, and its text uses best-fit sizing.
			extraInningPrompt.GetComponent<RectTransform>().sizeDelta = new Vector2(extraInningPrompt.GetComponent<RectTransform>().rect.width * 1.26f,
			                                                                      extraInningPrompt.GetComponent<RectTransform>().rect.height * 2.4f);
			Vector3 newLocalPos = new Vector3(extraInningPrompt.transform.localPosition.x + 91,
			                                  extraInningPrompt.transform.localPosition.y - 490,
			                                  extraInningPrompt.transform.localPosition.z);

			extraInningPrompt.transform.localPosition = newLocalPos;

			extraInningPrompt.GetComponentInChildren<UnityEngine.UI.Text>().resizeTextForBestFit = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// GameControlScript is read from this component's own object, so both must sit on the same
		// GameObject.
		if(gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningStart
		   || gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningHome
		   || gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.ExtraInningVisitor
	   		|| gameObject.GetComponent<GameControlScript>().gameState == GameControlScript.GameStates.TutorialExtraInningStart)
		{
			extraInningPrompt.gameObject.SetActive(true);
		}
		else
		{
			extraInningPrompt.gameObject.SetActive(false);
		}
	}
}
