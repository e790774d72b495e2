/*
 * Tracks a games-won count and shows it by moving this object along its local z axis; every
 * assignment to gamesWon repositions it.
 */
using UnityEngine;

public class GamesWonIndicatorScript : MonoBehaviour {
	private int m_gamesWon = 0;
		
	public int gamesWon {
		get {
			return m_gamesWon;
		}
		set {
			m_gamesWon = value;
			IndicateScore ();
		}
	}

	public void AddGames (int numGames)
	{
		gamesWon += numGames;
		IndicateScore ();
	}

	private void IndicateScore ()
	{
		// Zero games puts z at 6, and two games give 6 - 7.08 = -1.08.
		gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 6f - 3.54f * gamesWon);
	}

	void Awake ()
	{
		gamesWon = 0;
	}
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
