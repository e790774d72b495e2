/*
 * Debug helper that, on each mouse release over the pawn, steps its PawnController through three
 * speed and hit-type combinations and then hides it, and then starts over.
 */
using UnityEngine;

public class DebugPawnBehavior : MonoBehaviour
{

    PawnController pawnController;
    /// <summary>
    /// Counts clicks since the last reset; case 4 sets it back to 0, so the fifth click shows the
    /// first combination again.
    /// </summary>
    int state = 0;

    // Use this for initialization
    void Start()
    {
        pawnController = GetComponent<PawnController>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseUp()
    {
        print("DebugPawnBehavior OnMouseUp()");
        state++;
        switch (state)
        {
            case 1:
                pawnController.Show(CardController.Speed.Average, CardController.HitTypes.Single);
                break;
            case 2:
                pawnController.Show(CardController.Speed.Fast, CardController.HitTypes.Double);
                break;
            case 3:
                pawnController.Show(CardController.Speed.Slow, CardController.HitTypes.HomeRun);
                break;
            case 4:
                state = 0;
                pawnController.Hide();
                break;
        }
    }
}
