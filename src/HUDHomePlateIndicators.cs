/*
 * Mirrors the opponent's home plate pawns onto HUD indicators. Each active pawn at index i lights
 * indicator i in the pawn's color, with a letter for its hit type, and each inactive pawn hides
 * its indicator. The two arrays are paired by index, so indicators needs at least as many entries
 * as opponentHomePlatePawns. On non-tablet devices Start enlarges every indicator and spreads the
 * first five apart.
 */
using UnityEngine;

public class HUDHomePlateIndicators : MonoBehaviour {
	public GameObject[] indicators;
	public GameObject[] opponentHomePlatePawns;

	public void Adjust ()
	{
		// Loops over the pawns, not the indicators, so any indicators beyond the pawn count keep
		// their current state.
		for (int i = 0; i < opponentHomePlatePawns.Length; i++) {
			if (opponentHomePlatePawns [i].activeInHierarchy) {
				indicators [i].gameObject.SetActive (true);
				// Copies the pawn's material color so the indicator matches the pawn it stands
				// for.
				indicators [i].GetComponent<Renderer> ().material.color = opponentHomePlatePawns [i].GetComponent<Renderer> ().material.color;
				switch (opponentHomePlatePawns [i].GetComponent<PawnController> ().GetHitType ()) {
				case CardController.HitTypes.Single:
					indicators [i].GetComponentInChildren<TextMesh> ().text = "S";
					break;
				case CardController.HitTypes.Double:
					indicators [i].GetComponentInChildren<TextMesh> ().text = "D";
					break;
				case CardController.HitTypes.Triple:
					indicators [i].GetComponentInChildren<TextMesh> ().text = "T";
					break;
				case CardController.HitTypes.HomeRun:
					indicators [i].GetComponentInChildren<TextMesh> ().text = "HR";
					break;
				case CardController.HitTypes.Walk:
					indicators [i].GetComponentInChildren<TextMesh> ().text = "W";
					break;
				// With no hit type the label is cleared, leaving only the colored marker.
				case CardController.HitTypes.None:
					indicators [i].GetComponentInChildren<TextMesh> ().text = string.Empty;
					break;
				}
			} else {
				indicators [i].gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Hides every indicator regardless of pawn state; HUDOpponentBoard calls this from its Awake.
	/// </summary>
	public void Disable ()
	{
		for (int i = 0; i < indicators.Length; i++) {
			indicators[i].gameObject.SetActive(false);
		}
	}

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet ()) {
			// individual indicators
			for (int i = 0; i < indicators.Length; i++) {
				// Widens x by 1.7 and z by 2.14 and moves each indicator 0.5 back in local z, so a
				// 1 by 1 footprint becomes 1.7 by 2.14.
				Vector3 localScale = new Vector3 (indicators [i].transform.localScale.x * 1.7f, indicators [i].transform.localScale.y, indicators [i].transform.localScale.z * 2.14f);
				indicators [i].transform.localScale = localScale;
				Vector3 pos = new Vector3 (indicators [i].transform.localPosition.x, indicators [i].transform.localPosition.y, indicators [i].transform.localPosition.z - .5f);
				indicators [i].transform.localPosition = pos;
			}
			
			// Fixed x offsets for each index spread the indicators, pushing the first two right
			// and the later ones left; these lines index up to 4, so at least five indicators are
			// required.
			Vector3 position = new Vector3 (indicators [0].transform.localPosition.x + 1.58f, indicators [0].transform.localPosition.y, indicators [0].transform.localPosition.z);
			indicators [0].transform.localPosition = position;
			
			position = new Vector3 (indicators [1].transform.localPosition.x + .91f, indicators [1].transform.localPosition.y, indicators [1].transform.localPosition.z);
			indicators [1].transform.localPosition = position;
			
			position = new Vector3 (indicators [2].transform.localPosition.x - .95f, indicators [2].transform.localPosition.y, indicators [2].transform.localPosition.z);
			indicators [2].transform.localPosition = position;
			
			position = new Vector3 (indicators [3].transform.localPosition.x - 1.66f, indicators [3].transform.localPosition.y, indicators [3].transform.localPosition.z);
			indicators [3].transform.localPosition = position;
			
			position = new Vector3 (indicators [3].transform.localPosition.x - 1.85f, indicators [3].transform.localPosition.y, indicators [3].transform.localPosition.z);
			indicators [4].transform.localPosition = position;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
