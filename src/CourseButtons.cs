using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts the tutorial lessons. Each lesson sets the game state, camera and tutorial step, then
/// calls that step's routine.
/// </summary>
public class CourseButtons : MonoBehaviour {
	public GameObject gameControl; //Game Control GameObject
	public GameObject mainCamera; //Main Camera GameObject
	public GameObject courseButtons; //Lesson Buttons Panel GameObject
	public GameObject tutorialPanel; //Tutorial Control Panel GameObject
	public GameObject toolbarPanel; //Tutorial UI Toolbar GameObject
    /// <summary>
    /// Each panel must carry a LayoutElement, because Start sets minHeight on every one of them
    /// without a null check.
    /// </summary>
    public GameObject[] panels;
    public GameObject headerDrillLabel;
    public GameObject tutorialBackground;
    public GameObject mainMenuButton;

    /// <summary>
    /// Lesson one button selected
    /// </summary>
    public void StartCourse1()
    {
        courseButtons.gameObject.SetActive(false);
        toolbarPanel.gameObject.SetActive(false);

        // The game state is switched to Tutorial before the lesson routine runs, so that the
        // routine sees tutorial mode.
        gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
        //Shows player 1 view
        mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);

		// The current step is set before its routine is started, so the step and the routine stay
		// consistent.
		gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.Opening;
		tutorialPanel.gameObject.SetActive(true);
		//Starts tutorial
        gameControl.GetComponent<TutorialControl>().DoOpening();

    }
		
    /// <summary>
    /// Lesson two button selected
    /// </summary>
    public void StartCourse2()
    {
		courseButtons.gameObject.SetActive(false);
		toolbarPanel.gameObject.SetActive(false);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		//Shows player 1 view
		mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);

		gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.ImmAction1;
		tutorialPanel.gameObject.SetActive(true);
		//Starts tutorial
		gameControl.GetComponent<TutorialControl>().DoImmAction1();
	}

    /// <summary>
    /// Lesson three button selected
    /// </summary>
    public void StartCourse3()
    {
		courseButtons.gameObject.SetActive(false);
		toolbarPanel.gameObject.SetActive(false);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		//Shows player 1 view
		mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);

		// Lessons 3 to 5 run their step routines as coroutines, while lessons 1, 2 and 6 call
		// theirs directly.
		gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.PinchHit1;
		tutorialPanel.gameObject.SetActive(true);
		//Starts tutorial
		StartCoroutine(gameControl.GetComponent<TutorialControl>().DoPinchHit1());
	}

    /// <summary>
    /// Lesson four button selected
    /// </summary>
    public void StartCourse4()
    {
		courseButtons.gameObject.SetActive(false);
		toolbarPanel.gameObject.SetActive(false);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		//Shows player 1 view
		mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);

		gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.VisitorSave1;
		tutorialPanel.gameObject.SetActive(true);
		//Starts tutorial
		StartCoroutine(gameControl.GetComponent<TutorialControl>().DoVisitorSave1());
	}

    /// <summary>
    /// Lesson five button selected
    /// </summary>
    public void StartCourse5()
    {
		courseButtons.gameObject.SetActive(false);
		toolbarPanel.gameObject.SetActive(false);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		//Shows player 1 view
		mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);

		gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.ExtraInning1;
		tutorialPanel.gameObject.SetActive(true);
		//Starts tutorial
		StartCoroutine(gameControl.GetComponent<TutorialControl>().DoExtraInning1());
	}

    /// <summary>
    /// Lesson six button selected
    /// </summary>
    public void StartCourse6()
    {
		courseButtons.gameObject.SetActive(false);
		toolbarPanel.gameObject.SetActive(false);

		gameControl.GetComponent<GameControlScript>().gameState = GameControlScript.GameStates.Tutorial;
		//Shows player 1 view
		mainCamera.GetComponent<CameraController>().ShowPlayer(GameControlScript.Players.Player1);

		gameControl.GetComponent<TutorialControl>().currentStep = TutorialControl.TutorialSteps.FreeAgent1;
		tutorialPanel.gameObject.SetActive(true);
		//Starts tutorial
		gameControl.GetComponent<TutorialControl>().DoFreeAgent1();
	}

	// Use this for initialization
	void Start () {

		//IPAD
		if (!MainMenu.isTablet()){
                //Enable autoresizing on all text in the settings button panel
                Text[] texts = courseButtons.GetComponentsInChildren<Text>();
                // The non-tablet sizes below are fixed layout values: button minWidth 400, panel
                // minHeight 55, spacing 14 and background x-scale 7.4.
                foreach (Text text in texts){
                    text.resizeTextForBestFit = true;
                }
                //New Minimum Sizing
                Button[] buttons = courseButtons.GetComponentsInChildren<Button>();
                foreach (Button b in buttons){
                    b.GetComponentInChildren<LayoutElement>().minWidth = 400.0f;
                }
                for (int i = 0; i < panels.Length; i++){
                    panels[i].GetComponent<LayoutElement>().minHeight = 55;
                }
                courseButtons.GetComponent<VerticalLayoutGroup>().spacing = 14.0f;
                headerDrillLabel.GetComponent<LayoutElement>().minWidth = 354.26f;
                tutorialBackground.transform.localScale = new Vector3(7.4f, tutorialBackground.transform.localScale.y, tutorialBackground.transform.localScale.z);
                mainMenuButton.GetComponentInChildren<Text>().resizeTextForBestFit = true;
            }

	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
