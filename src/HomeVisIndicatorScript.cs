/*
 * Every frame, sets this object's texture from the team of the chosen player's deck. The texture
 * depends on whether that player is currently the home team or the visitor.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeVisIndicatorScript : MonoBehaviour {
    public GameControlScript.Players player;
    public GameObject gameController;
    public Texture[] textures;

    public GameObject player1Deck;
    public GameObject player2Deck;

    private void Start() {

    }

    /// <summary>
    /// This is recomputed every frame, so the texture follows changes to the home team or the
    /// deck's team without any event.
    /// </summary>
    private void Update() {
        DeckController deckContr;

        if (player == GameControlScript.Players.Player1) {
            deckContr = player1Deck.GetComponent<DeckController>();
        } else {
            deckContr = player2Deck.GetComponent<DeckController>();
        }

        // textures holds a home and visitor pair for each team at indices 0/1, 2/3, 4/5 and 6/7:
        // the even index is used when this player is home and the odd one when visiting. Teams
        // outside the four listed cases fall back to the first pair.
        if (player == gameController.GetComponent<GameControlScript>().homeTeam) {
            switch (deckContr.team) {
                case CardController.Teams.Boston:
                    GetComponent<Renderer>().material.mainTexture = textures[0];
                    break;
                case CardController.Teams.LosAngeles:
                    GetComponent<Renderer>().material.mainTexture = textures[2];
                    break;
                case CardController.Teams.NewYork:
                    GetComponent<Renderer>().material.mainTexture = textures[4];
                    break;
                case CardController.Teams.SanFrancisco:
                    GetComponent<Renderer>().material.mainTexture = textures[6];
                    break;
                default:
                    GetComponent<Renderer>().material.mainTexture = textures[0];
                    break;
            }

        } else {
            switch (deckContr.team) {
                case CardController.Teams.Boston:
                    GetComponent<Renderer>().material.mainTexture = textures[1];
                    break;
                case CardController.Teams.LosAngeles:
                    GetComponent<Renderer>().material.mainTexture = textures[3];
                    break;
                case CardController.Teams.NewYork:
                    GetComponent<Renderer>().material.mainTexture = textures[5];
                    break;
                case CardController.Teams.SanFrancisco:
                    GetComponent<Renderer>().material.mainTexture = textures[7];
                    break;
                default:
                    GetComponent<Renderer>().material.mainTexture = textures[1];
                    break;
            }
        }
    }
}
