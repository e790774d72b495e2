using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsMainMenuButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ButtonPressed()
    {
        // Returns to the SplashIntro scene, which must be included in the build.
        SceneManager.LoadScene("SplashIntro");
    }
}
