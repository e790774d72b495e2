/*
 * Shows a card's player type by swapping the texture on an indicator renderer, and on non-tablet
 * devices widens the indicator once at start.
 */
using UnityEngine;

public class HUDPlayerType : MonoBehaviour {
	public Texture naturalTexture;
	public Texture cyborgTexture;
	public Texture robotTexture;
	public GameObject playerTypeIndicator;
	public CardController.PlayerTypes playerType;

	public void SetPlayerType (CardController.PlayerTypes playerType)
	{
		this.playerType = playerType;

		// Stays null for any player type other than the three handled, which clears the
		// indicator's texture.
		Texture texture = null;
		switch (playerType) {
		case CardController.PlayerTypes.Cyborg:
			texture = cyborgTexture;
			break;
			
		case CardController.PlayerTypes.Natural:
			texture = naturalTexture;
			break;
			
		case CardController.PlayerTypes.Robot:
			texture = robotTexture;
			break;
		}

		playerTypeIndicator.GetComponent<Renderer>().material.mainTexture = texture;
	}

	// Use this for initialization
	void Start () {
		if (!MainMenu.isTablet ()) {
			// Scales x by 1.65 and z by 1.35 and leaves y unchanged.
			Vector3 localScale = new Vector3 (playerTypeIndicator.transform.localScale.x * 1.65f, playerTypeIndicator.transform.localScale.y, playerTypeIndicator.transform.localScale.z * 1.35f);
			playerTypeIndicator.transform.localScale = localScale;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
