/*
 * Drives one card in the free agent buy display. The Show methods activate it, set its texture to
 * the card's face, the shared back or the outline, and record which is showing. HideCard turns it
 * off and can reset its id to 0, while MoveTo animates it along a two-point path through
 * ObjectAnimator.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FreeAgentBuyDeckCardController : MonoBehaviour
{
	public int cardId;
	public enum DisplayType { Back, Face, Outline };
	public GameObject cardDictionary;
	public DisplayType display;
	public GameObject buyDeck;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void ShowFace()
	{
		gameObject.SetActive(true);
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().GetFace(cardId);	
		
		display = DisplayType.Face;
	}

	public void ShowBack()
	{
		gameObject.SetActive(true);
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().back;
		
		display = DisplayType.Back;
	}

	public void ShowOutline()
	{
		gameObject.SetActive(true);
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Renderer>().material.mainTexture = cardDictionary.GetComponent<CardDictionaryController>().outline;
		
		display = DisplayType.Outline;
	}

	public void HideCard(bool eraseId)
	{
		gameObject.GetComponent<Renderer>().enabled = false;
		gameObject.SetActive(false);

		if(eraseId)
		{
            // With eraseId set, the slot keeps no card id; display is left as it was.
            cardId = 0;
		}
	}

	public IEnumerator MoveTo(Vector3 destPosition)
	{
		List<Vector3> destPositions = new List<Vector3>();
		// The path first goes to y 20 at the card's current x and z, then to the target.
		Vector3 position = new Vector3(gameObject.transform.position.x, 20, gameObject.transform.position.z);
		destPositions.Add(position);
		destPositions.Add(destPosition);
		
		// Yielding on the nested coroutine makes any caller that yields on MoveTo wait until the
		// whole path is finished.
		yield return StartCoroutine(gameObject.GetComponent<ObjectAnimator>().MoveTo(destPositions,null));
	}
}
