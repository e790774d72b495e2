using UnityEngine;

/// <summary>
/// Moves the tutorial on by one step.
/// </summary>
public class NextButton : MonoBehaviour
{

	public GameObject gameControl;

	public void ButtonPressed()
	{
		// Each press starts a new Advance coroutine, so rapid presses can overlap.
		StartCoroutine(gameControl.GetComponent<TutorialControl>().Advance());
	}

	// Use this for initialization
	void Start()
	{
		
	}
		
	// Update is called once per frame
	void Update()
	{

	}
}
