using UnityEngine;

// For debugging and testing, this MonoBehavior is attached
// to Hand cards and allows the user to stop the script and 
// manually cycle through the different display types and verify
// that all cards look correct in-game

public class DebugCardBehavior : MonoBehaviour
{
    HandCardController handCardController;
    int state = 0;

    // Use this for initialization
    void Start()
    {
        handCardController = GetComponent<HandCardController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each click advances one step: back, face, hidden, outline, then the cycle starts again.
    /// </summary>
    void OnMouseUp()
    {
        state++;
        switch (state)
        {
            case 1:
                handCardController.ShowBack();
                break;
            case 2:
                handCardController.ShowFace();
                break;
            case 3:
                handCardController.HideCard();
                break;
            case 4:
                // Reset here so the next click lands on case 1 again.
                state = 0;
                handCardController.ShowOutline();
                break;
        }
    }
}
