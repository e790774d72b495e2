/*
 * Keeps the match options chosen before play in one component that lives on across scene loads,
 * reachable through the static instance, which the most recently enabled copy takes over.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSettings : MonoBehaviour {

	/*Singleton instance; play nice! */
	public static GameSettings instance = null;

	public enum LaunchTypes { StartNew, Resume };
	public LaunchTypes launchType;
	public int numPlayers;
	public CardController.Teams player1team, player2team;
	public int numBuyRounds;
	public bool skipPreseason;
	public GameControlScript.AIDifficulty aiDifficulty;
	public bool expansion1Used, expansion2Used;
	public GameTypeButton.GameTypes gameType;
	
	// Use this for initialization
	protected virtual void OnEnable()
	{
		// An older registered copy has its whole GameObject destroyed at once, so only this one
		// remains.
		if ( instance != null && instance != this ) {
			Debug.LogWarning ("Scene already contains a " + typeof(GameSettings).Name + ", destroying the old one..." );
			DestroyImmediate(instance.gameObject);
		}
		
		instance = this;
	}

	public static bool UserHasExpansions(){
		return true;
	}

	void Start(){
		// Carries these settings into later scenes.
		DontDestroyOnLoad (this);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
