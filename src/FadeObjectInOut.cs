using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades a panel in and out.
/// </summary>
public class FadeObjectInOut : MonoBehaviour {

	private float alpha = 1f;

	/// <summary>
	/// speed is the time in seconds of a whole fade. The first step is taken at once, so a very
	/// small value hides or shows the panel in the same frame.
	/// </summary>
	public void FadeIn(float speed) {
		StopAllCoroutines ();
		StartCoroutine (Fade (1f, speed));
	}

	/// <summary>
	/// Once faded out the panel is deactivated.
	/// </summary>
	public void FadeOut(float speed) {
		StopAllCoroutines ();
		StartCoroutine (Fade (0f, speed));
	}

	IEnumerator Fade(float targetAlpha, float speed) {
		while (alpha != targetAlpha) {
			if (targetAlpha > alpha) {
				alpha = Mathf.Min (alpha + Time.deltaTime / speed, targetAlpha);
			} else {
				alpha = Mathf.Max (alpha - Time.deltaTime / speed, targetAlpha);
			}
			SetAlpha (alpha);
			yield return null;
		}
		if (alpha == 0f) {
			gameObject.SetActive (false);
		}
	}

	void SetAlpha(float a) {
		foreach (Graphic graphic in GetComponentsInChildren<Graphic> ()) {
			Color color = graphic.color;
			color.a = a;
			graphic.color = color;
		}
	}
}
