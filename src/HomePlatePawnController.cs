/*
 * Keeps a stack of pawns at home plate. The first pawnCount entries of pawns are the ones shown:
 * AddPawn shows the next entry, RemovePawn hides the last one, and GetThreats and SetSpeed read
 * only the first pawnCount entries.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HomePlatePawnController : MonoBehaviour {
    public GameObject[] pawns;

    public static int maxPawnCount = 5;

    public int pawnCount;

    /// <summary>
    /// Shows each current pawn again with the new speed while keeping its own hit type.
    /// </summary>
    public void SetSpeed (CardController.Speed speed) {
        for (int i = 0; i < pawnCount; i++) {
            pawns[i].GetComponent<PawnController>().Show(speed, pawns[i].GetComponent<PawnController>().hitType);
        }
    }

    public CardController.HitTypes[] GetThreats () {
        ArrayList retVal = new ArrayList();

        for (int i = 0; i < pawnCount; i++) {
            retVal.Add(pawns[i].GetComponent<PawnController>().GetHitType());
        }

        return (CardController.HitTypes[])retVal.ToArray(typeof(CardController.HitTypes));
    }

    public void ClearAllPawns () {
        // The count is copied first because each RemovePawn call lowers pawnCount while the loop
        // runs.
        int numPawns = pawnCount;

        for (int i = 0; i < numPawns; i++) {
            RemovePawn();
        }
    }

    /// <summary>
    /// Callers must keep pawnCount below pawns.Length, since the next entry is indexed directly.
    /// </summary>
    public void AddPawn (CardController.Speed playerSpeed, CardController.HitTypes hitType) {
        print ("Adding Pawn");
        pawns[pawnCount].GetComponent<PawnController>().Show(playerSpeed, hitType);
        pawnCount++;
        print ("Pawn Added");
    }

    /// <summary>
    /// Removes from the top of the stack, so the most recently added pawn is hidden first.
    /// </summary>
    public void RemovePawn () {
        pawnCount--;
        pawns[pawnCount].GetComponent<PawnController>().Hide();
    }

    public void Debug () {
        print("Pawn count = " + pawnCount);

        for (int i = 0; i < 4; i++) {
            print("Pawn " + i + " " + pawns[i].GetComponent<PawnController>().hitType);
        }                         
    }

    private void Awake () {
        pawnCount = 0;
    }

    private void Start () {
    }

    private void Update () {
    }
}
