/*
 * Moves its GameObject through a list of points at positionSpeed units per second, one leg per
 * point, each run as a nested coroutine. MoveTo records the starting position in startPosition and
 * keeps moving true until the last leg ends. The optional callback runs only after the final leg.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;

public class ObjectAnimator : MonoBehaviour {
    public Vector3 startPosition;
    public Vector3 targetPosition;
    public float positionSpeed;
    public bool moving;

    public IEnumerator MoveTo(Vector3 destPosition, Action doAfter) {
        List<Vector3> destList = new List<Vector3>();
        destList.Add(destPosition);
        moving = true;
        yield return StartCoroutine(MoveTo(destList, doAfter));
    }

    public IEnumerator MoveTo(List<Vector3> destPosition, Action doAfter = null) {
        // An empty list skips the move and leaves startPosition and moving unchanged.
        if (destPosition.Count > 0) {
            startPosition = gameObject.transform.position;
            moving = true;

            for (int ctr = 0; ctr < destPosition.Count; ctr++) {
                targetPosition = destPosition[ctr];

                //Here is a coroutine
                yield return StartCoroutine(MoveObject(ctr == destPosition.Count - 1 ? doAfter : null));
            }

            moving = false;
        }

        yield return null;
    }

	private IEnumerator MoveObject(Action doAfter) {
		// Steps toward the target each frame. MoveTowards never overshoots, so the last step lands
		// on the target and ends the loop. For example, speed 10 with 0.1-second frames covers 1
		// unit per frame.
		while (targetPosition != gameObject.transform.position) {
            float step = positionSpeed * Time.deltaTime;
            Vector3 newPosition = Vector3.MoveTowards(gameObject.transform.position, targetPosition, step);
            gameObject.transform.position = newPosition;

			//Wait till the next frame
			yield return null;
		}

        if (doAfter != null) {
            doAfter();
        }
	}

    private void Start () {

	}

    private void Update () {

	}
}
