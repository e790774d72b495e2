/*
 * Plays base-running movements for one team's pawns and then leaves markers showing at the bases
 * the runners reached. RunAnimations copies that team's bases and scoreboard into private fields,
 * pans the camera to the team, and starts one Animate coroutine per animation. It then polls each
 * pawn's ObjectAnimator.moving flag until all have stopped. Animate uses the shared fields to
 * build a path of base positions and adds a run for each movement ending at home. Afterward the
 * moving pawns are hidden and reset, and the base pawn at each destination is shown with the
 * runner's speed and hit type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PawnAnimationManager : MonoBehaviour
{
    public GameObject player1HomePlate;
    public GameObject player1FirstBase;
    public GameObject player1SecondBase;
    public GameObject player1ThirdBase;
    public GameObject player1Scoreboard;
    public GameObject player2HomePlate;
    public GameObject player2FirstBase;
    public GameObject player2SecondBase;
    public GameObject player2ThirdBase;
    public GameObject player2Scoreboard;
    public GameObject mainCamera;

    /// <summary>
    /// Set by RunAnimations for the chosen team and read by every Animate coroutine it starts, so
    /// these always hold the team from the most recent call.
    /// </summary>
    private GameObject firstBase, secondBase, thirdBase, scoreboard;
    private Vector3 homePlatePos, firstBasePos, secondBasePos, thirdBasePos;
    public GameObject audioSource;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Stops at the first pawn that is still moving. An empty list returns false.
    /// </summary>
    public bool PawnsMoving(List<PawnAnimation> animations)
    {
        bool moving = false;

        for (int i = 0; i < animations.Count && !moving; i++)
        {
            PawnAnimation animation = animations[i];

            if (animation.pawn.GetComponent<ObjectAnimator>().moving)
            {
                moving = true;
            }
        }

        return moving;
    }

    public IEnumerator RunAnimations(List<PawnAnimation> animations, GameControlScript.Players team)
    {
        // Player1 uses the player1 bases and scoreboard; any other team value uses the player2
        // set.
        if (team == GameControlScript.Players.Player1)
        {
            firstBase = player1FirstBase;
            secondBase = player1SecondBase;
            thirdBase = player1ThirdBase;
            scoreboard = player1Scoreboard;
            homePlatePos = player1HomePlate.transform.position;
            firstBasePos = player1FirstBase.transform.position;
            secondBasePos = player1SecondBase.transform.position;
            thirdBasePos = player1ThirdBase.transform.position;
        }
        else
        {
            firstBase = player2FirstBase;
            secondBase = player2SecondBase;
            thirdBase = player2ThirdBase;
            scoreboard = player2Scoreboard;
            homePlatePos = player2HomePlate.transform.position;
            firstBasePos = player2FirstBase.transform.position;
            secondBasePos = player2SecondBase.transform.position;
            thirdBasePos = player2ThirdBase.transform.position;
        }

        // The camera pans only when there is something to animate, and the coroutine waits for the
        // pan to finish before any pawn moves.
        if (animations.Count > 0)
        {
            yield return StartCoroutine(mainCamera.GetComponent<CameraController>().AnimateToPlayer(team, null));
        }

        for (int i = 0; i < animations.Count; i++)
        {
            PawnAnimation animation = animations[i];
            // Marking the pawn as moving before its coroutine starts keeps the wait loop below
            // from ending before the first frame of movement. A CancelHit pawn does not move.
            animation.pawn.GetComponent<ObjectAnimator>().moving = animation.animationType != PawnAnimation.AnimationType.CancelHit;
            // The Animate coroutines are started without waiting on them, so all pawns run at the
            // same time.
            StartCoroutine(Animate(animation));
        }

        while (PawnsMoving(animations))
        {
            // Polls every 0.2 seconds, so cleanup can begin up to that long after the last pawn
            // stops.
            yield return new WaitForSeconds(.2f);
        }

        // Turn them all off
        for (int i = 0; i < animations.Count; i++)
        {
            // Each animated pawn is hidden, returned to its animator's start position and
            // deactivated.
            animations[i].pawn.GetComponent<Renderer>().enabled = false;
            animations[i].pawn.transform.position = animations[i].pawn.GetComponent<ObjectAnimator>().startPosition;

            animations[i].pawn.SetActive(false);
        }

        // turn them on at the right base as designated by the animation type
        // do it in a separate loop after everything has been turned off to avoid timing issues with
        // runs being scored
        for (int i = 0; i < animations.Count; i++)
        {
            PawnAnimation animation = animations[i];
            GameObject baseToEnable = null;

            // CancelHit and the home cases leave baseToEnable null, so no base pawn is shown for
            // them. Example: a Double shows the second-base pawn, and FirstToThird shows the
            // third-base pawn.
            switch (animation.animationType)
            {
                case PawnAnimation.AnimationType.Walk:
                case PawnAnimation.AnimationType.Single:
                    {
                        baseToEnable = firstBase;
                        break;
                    }
                case PawnAnimation.AnimationType.Double:
                case PawnAnimation.AnimationType.FirstToSecond:
                    {
                        baseToEnable = secondBase;
                        break;
                    }
                case PawnAnimation.AnimationType.Triple:
                case PawnAnimation.AnimationType.FirstToThird:
                case PawnAnimation.AnimationType.SecondToThird:
                    {
                        baseToEnable = thirdBase;
                        break;
                    }
                case PawnAnimation.AnimationType.HomeRun:
                case PawnAnimation.AnimationType.FirstToHome:
                case PawnAnimation.AnimationType.SecondToHome:
                case PawnAnimation.AnimationType.ThirdToHome:
                    {
                        // players are at home, no need to do anything
                        break;
                    }
            }

            if (baseToEnable != null)
            {
                // The base pawn takes on the runner's speed and hit type, and PawnController.Show
                // picks its color from that speed.
                baseToEnable.GetComponent<PawnController>().Show(animation.pawn.GetComponent<PawnController>().playerSpeed, animation.pawn.GetComponent<PawnController>().hitType);
            }
        }
    }

    private IEnumerator Animate(PawnAnimation animation)
    {
        // Read before any movement. Because every Animate coroutine starts in the same pass, all
        // runners heading home compare against the same starting score.
        int origScore = scoreboard.GetComponent<ScoreIndicatorController>().score;

        List<Vector3> destination = new List<Vector3>();

        switch (animation.animationType)
        {
            case PawnAnimation.AnimationType.Walk:
            case PawnAnimation.AnimationType.Single:
                {
                    destination.Add(firstBasePos);
                    // MoveTo visits the positions in list order. Walk and Single end at first
                    // base.
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null)); break;
                }
            case PawnAnimation.AnimationType.Double:
                {
                    destination.Add(firstBasePos);
                    destination.Add(secondBasePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null)); break;
                }
            case PawnAnimation.AnimationType.Triple:
                {
                    destination.Add(firstBasePos);
                    destination.Add(secondBasePos);
                    destination.Add(thirdBasePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null)); break;
                }
            case PawnAnimation.AnimationType.HomeRun:
                {
                    destination.Add(firstBasePos);
                    destination.Add(secondBasePos);
                    destination.Add(thirdBasePos);
                    destination.Add(homePlatePos);
                    // A home run adds one run after reaching home plate, without checking
                    // origScore and without playing RunScore here.
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));
                    scoreboard.GetComponent<ScoreIndicatorController>().AddRuns(1);
                    break;
                }
            case PawnAnimation.AnimationType.FirstToSecond:
                {
                    destination.Add(secondBasePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null)); break;
                }
            case PawnAnimation.AnimationType.FirstToThird:
                {
                    destination.Add(secondBasePos);
                    destination.Add(thirdBasePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null)); break;
                }
            case PawnAnimation.AnimationType.FirstToHome:
                {
                    destination.Add(secondBasePos);
                    destination.Add(thirdBasePos);
                    destination.Add(homePlatePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));

                    // RunScore plays only if no run has been added since this coroutine started.
                    // Example: runners on second and third both score; whichever reaches home
                    // first plays the sound and adds a run, so the other sees a changed score and
                    // stays silent.
                    if (scoreboard.GetComponent<ScoreIndicatorController>().score == origScore)
                    {
                        audioSource.GetComponent<Audio>().Play(Audio.Sounds.RunScore);
                    }

                    scoreboard.GetComponent<ScoreIndicatorController>().AddRuns(1);
                    break;
                }
            case PawnAnimation.AnimationType.SecondToThird:
                {
                    destination.Add(thirdBasePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null)); break;
                }
            case PawnAnimation.AnimationType.SecondToHome:
                {
                    destination.Add(thirdBasePos);
                    destination.Add(homePlatePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));

                    if (scoreboard.GetComponent<ScoreIndicatorController>().score == origScore)
                    {
                        audioSource.GetComponent<Audio>().Play(Audio.Sounds.RunScore);
                    }

                    scoreboard.GetComponent<ScoreIndicatorController>().AddRuns(1);
                    break;
                }
            case PawnAnimation.AnimationType.ThirdToHome:
                {
                    destination.Add(homePlatePos);
                    yield return StartCoroutine(animation.pawn.GetComponent<ObjectAnimator>().MoveTo(destination, null));

                    if (scoreboard.GetComponent<ScoreIndicatorController>().score == origScore)
                    {
                        audioSource.GetComponent<Audio>().Play(Audio.Sounds.RunScore);
                    }

                    scoreboard.GetComponent<ScoreIndicatorController>().AddRuns(1);
                    break;
                }
        }

        // CancelHit matches no case and reaches this line without moving the pawn.
        yield return null;
    }
}
