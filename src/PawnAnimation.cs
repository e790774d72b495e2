/*
 * Pairs a pawn object with the movement it should make. PawnAnimationManager reads both fields to
 * choose the pawn's path and the base where it ends up.
 */
using UnityEngine;

public class PawnAnimation
{
    public enum AnimationType
    {
        Walk,
        Single, Double, Triple,
        HomeRun, FirstToSecond, FirstToThird,
        FirstToHome, SecondToThird, SecondToHome,
        ThirdToHome,
        CancelHit
    }

    public AnimationType animationType;
    public GameObject pawn;

    public PawnAnimation(AnimationType animationType, GameObject pawn)
    {
        this.animationType = animationType;
        this.pawn = pawn;
    }
}
