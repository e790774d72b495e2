/*
 * Displays a score as one or two digit textures, where textures[d] is the image used for digit d,
 * and hides the whole scoreboard when the score is zero.
 */
using UnityEngine;

public class HUDScoreboard : MonoBehaviour {
	public int score = 0;
	public Texture[] textures;
	public GameObject scoreTens;
	public GameObject scoreOnes;

	public void SetScore (int score)
	{
		this.score = score;

		if (score == 0) {
			gameObject.SetActive (false);
		} else {
			gameObject.SetActive (true);
			scoreOnes.SetActive (true);

			if (this.score < 10) {
				scoreTens.SetActive (false);
			} else {
				scoreTens.SetActive (true);
				// For a score of 27 this picks textures[2], and the ones digit below uses
				// textures[27 % 10], which is textures[7].
				Texture tensTexture = textures [score / 10];
				scoreTens.GetComponent<Renderer>().material.mainTexture = tensTexture;
			}
		
			Texture onesTexture = textures [score % 10];
			scoreOnes.GetComponent<Renderer> ().material.mainTexture = onesTexture;
		}
	}

	// Use this for initialization
	void Start () {
		// phone version gets a different size and relative position for the 3D model
		if (!MainMenu.isTablet ()) {
			// The phone layout moves the board 4.62 along x and 2.06 along z, scales it, and pulls
			// the tens digit 0.2 to the left.
			Vector3 pos = new Vector3(transform.localPosition.x + 4.62f, transform.localPosition.y, transform.localPosition.z + 2.06f);
			transform.localPosition = pos;
			
			Vector3 localScale = new Vector3 (transform.localScale.x * 2.1f, transform.localScale.y, transform.localScale.z * 1.55f);
			transform.localScale = localScale;

			pos = new Vector3(scoreTens.transform.localPosition.x - .2f, scoreTens.transform.localPosition.y, scoreTens.transform.localPosition.z);
			scoreTens.transform.localPosition = pos;
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
