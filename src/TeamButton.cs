/*
 * Lets the player cycle one team selector through Boston, LosAngeles, NewYork and SanFrancisco in
 * a ring, forward with increment and backward with decrement. It is paired with a partner button
 * through otherTeamButton. In two-player mode, a step that would land on the partner's team moves
 * one further, so the two selections never match. Every assignment to team goes through the
 * property setter, which refreshes the button's label.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeamButton : MonoBehaviour
{

    public GameObject otherTeamButton;      // This allows me to see what the other button's team is set to
    public GameObject numPlayersButton;     // This allows me to see how many players
    CardController.Teams m_team;          // This is the hidden backing value
    /// <summary>
    /// Must carry an Audio component; both step handlers play ButtonPress through it.
    /// </summary>
    public GameObject audioSource;

    public CardController.Teams team
    {
        get
        {
            return m_team;
        }
        // Runs on every assignment, including the first step of a skip, so the label may be
        // written twice in one press; the last write is what shows. Requires a Text component on
        // this object or a child.
        set
        {
            m_team = value;

            // Display the value of m_team onscreen
            this.GetComponentInChildren<Text>().text = CardController.GetTeamDescription(team);
        }
    }


    /// <summary>
    /// One extra step is always enough, because the partner holds only one of the four teams.
    /// Example in two-player mode: this button is on Boston and the partner is on LosAngeles, so a
    /// press lands on LosAngeles, matches the partner, and moves on to NewYork. With one player the
    /// partner is ignored and any team can be chosen.
    /// </summary>
    public void IncrementButtonPressed()
    {
        bool twoPlayers = (numPlayersButton.GetComponent<NumPlayersButton>().numPlayers == 2);
        CardController.Teams otherTeam = otherTeamButton.GetComponent<TeamButton>().team;

        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        switch (team)
        {
            case CardController.Teams.Boston:
                team = CardController.Teams.LosAngeles;
                if ((twoPlayers) && (otherTeam == CardController.Teams.LosAngeles))
                {
                    team = CardController.Teams.NewYork;
                }
                break;
            case CardController.Teams.LosAngeles:
                team = CardController.Teams.NewYork;
                if ((twoPlayers) && (otherTeam == CardController.Teams.NewYork))
                {
                    team = CardController.Teams.SanFrancisco;
                }
                break;
            case CardController.Teams.NewYork:
                team = CardController.Teams.SanFrancisco;
                if ((twoPlayers) && (otherTeam == CardController.Teams.SanFrancisco))
                {
                    team = CardController.Teams.Boston;
                }
                break;
            case CardController.Teams.SanFrancisco:
                team = CardController.Teams.Boston;
                if ((twoPlayers) && (otherTeam == CardController.Teams.Boston))
                {
                    team = CardController.Teams.LosAngeles;
                }
                break;
            // A team outside the four-team ring, such as FreeAgents, is left unchanged and the
            // label is not rewritten.
            default:
                break;
        }
    }

    /// <summary>
    /// The mirror of IncrementButtonPressed walking the ring backwards. A team outside the ring
    /// matches no case here either, so it also stays unchanged.
    /// </summary>
    public void DecrementButtonPressed()
    {
        audioSource.GetComponent<Audio>().Play(Audio.Sounds.ButtonPress);
        bool twoPlayers = (numPlayersButton.GetComponent<NumPlayersButton>().numPlayers == 2);
        CardController.Teams otherTeam = otherTeamButton.GetComponent<TeamButton>().team;

        switch (team)
        {
            case CardController.Teams.Boston:
                team = CardController.Teams.SanFrancisco;
                if ((twoPlayers) && (otherTeam == CardController.Teams.SanFrancisco))
                {
                    team = CardController.Teams.NewYork;
                }
                break;
            case CardController.Teams.LosAngeles:
                team = CardController.Teams.Boston;
                if ((twoPlayers) && (otherTeam == CardController.Teams.Boston))
                {
                    team = CardController.Teams.SanFrancisco;
                }
                break;
            case CardController.Teams.NewYork:
                team = CardController.Teams.LosAngeles;
                if ((twoPlayers) && (otherTeam == CardController.Teams.LosAngeles))
                {
                    team = CardController.Teams.Boston;
                }
                break;
            case CardController.Teams.SanFrancisco:
                team = CardController.Teams.NewYork;
                if ((twoPlayers) && (otherTeam == CardController.Teams.NewYork))
                {
                    team = CardController.Teams.LosAngeles;
                }
                break;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Default Boston
        team = CardController.Teams.Boston;

        // This check ignores the number of players, so the button moves to LosAngeles whenever the
        // partner already reads Boston at this point, even in one-player mode.
        if (otherTeamButton.GetComponent<TeamButton>().team == CardController.Teams.Boston)
        {
            team = CardController.Teams.LosAngeles;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
