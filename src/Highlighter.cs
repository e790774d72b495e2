using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

/// <summary>
/// Pulses this object's x and z scale between maxScale and minScale; y is held at 0 throughout.
/// </summary>
public class Highlighter : MonoBehaviour {

	// last time the scale change happened
	private float lastChangeTime;
 
	// Use this for initialization
	void Start () {
		 
	}
 
 	public void HighlightStart()
	{
        // The coroutine is started by name so that HighlightStop can stop it by the same name.
        // Calling Start twice runs two loops at once.
        StartCoroutine("Highlight");
	}

	public void HighlightStop()
	{
        StopCoroutine("Highlight");
	}

	IEnumerator Highlight()
	{
		// The pulse begins at maxScale and shrinks toward minScale.
		Vector3 source = new Vector3(maxScale, 0, maxScale);
		Vector3 dest = new Vector3(minScale, 0, minScale);
		lastChangeTime = Time.time;
		while(true)
		{
			// normalized time from 0.0f to 1.0f.
			float ratio = (Time.time - lastChangeTime) / highlightDuration;
			// clamp normalized time so the value does not go below 0.0f or above 1.0f.
			ratio = Mathf.Clamp01(ratio);
            
			var newScale = Vector3.Lerp(source, dest, ratio);
			gameObject.transform.localScale = newScale;
 
			// An exact match with 1 is reliable here because Clamp01 returns exactly 1 for any
			// overshoot.
			if(ratio == 1.0f)
			{
				lastChangeTime = Time.time;
				// swap source and dest so the scale reverses on the next iteration.
				var temp = source;
				source = dest;
				dest = temp;
			}
 
			yield return null;
		}
	}

    public float maxScale = 1.0f;
    public float minScale = 0.5f;
    public float highlightDuration = 0.8f;


	// Update is called once per frame
	void Update () {

	}
}
