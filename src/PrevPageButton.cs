using UnityEngine;
using UnityEngine.UI;

public class PrevPageButton : MonoBehaviour
{
    public GameObject userManual;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Re-enabled every frame so leaving page 0 restores the button without extra calls.
        GetComponent<Button>().interactable = true;
        if(userManual.GetComponent<UserManualControllerScript>().currentPageIdx == 0)
        {
            GetComponent<Button>().interactable = false;
        }
    }
}
