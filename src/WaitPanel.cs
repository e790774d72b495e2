using UnityEngine;
using UnityEngine.UI;

public class WaitPanel : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        // On non-tablet screens the panel is made 2.43 times taller, for example 200 to 486 units.
        // Its text then best-fits the larger box.
        if (! MainMenu.isTablet())
        {
            // If you change the size of the text box, the text will automatically resize itself
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().rect.width, GetComponent<RectTransform>().rect.height * 2.43f);
            GetComponentInChildren<Text>().resizeTextForBestFit = true; 
        }
    }

    // Update is called once per frame
    void Update () {
	
	}
}
