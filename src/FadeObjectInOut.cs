using UnityEngine;

/// <summary>
/// Fades a panel in and out.
/// </summary>
public class FadeObjectInOut : MonoBehaviour {
	public void FadeIn(float speed) { }
	public void FadeOut(float speed) { }
}
