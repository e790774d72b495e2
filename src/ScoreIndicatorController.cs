/*
 * Moves a marker along a ten-slot track by the score modulo 10, and shows a separate plus-ten
 * object once the score reaches 10.
 */
using UnityEngine;

public class ScoreIndicatorController : MonoBehaviour {
	public int score;
	public GameObject plus10Scores;

	public void SetScore(int score) {
		this.score = score;
		// Example: score 13 gives x = -12.2 + 3.62 * 3 = -1.34, so scores 3 and 13 share a slot
		// and only the plus-ten object tells them apart.
		gameObject.transform.localPosition = new Vector3 (-12.2f + 3.62f*(this.score%10), gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
		if (score < 10) {
			plus10Scores.GetComponent<Plus10ScoresController>().Hide ();
		} else {
			plus10Scores.GetComponent<Plus10ScoresController>().Show ();
		}
	}

	public void AddRuns (int numRuns) {
		// The plus-ten object is shown only when the score crosses from below 10; this method
		// never hides it.
		if (score < 10 && score + numRuns >= 10) {
			plus10Scores.GetComponent<Plus10ScoresController>().Show ();
		}

		score += numRuns;
		gameObject.transform.localPosition = new Vector3 (-12.2f + 3.62f*(score%10), gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
	}

	// Use this for initialization
	void Awake () {
		score = 0;
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}
}
