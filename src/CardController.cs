using UnityEngine;
using System.Collections;

/// <summary>
/// One card of the card dictionary: its id, whether it appeared in the current game, the
/// card's attributes (filled by CardDictionaryController from the card data), and the enums
/// that describe every card.
/// </summary>
public class CardController : MonoBehaviour {

	// Hit types rise with the strength of the hit; None is the lowest.
	public enum HitTypes { None, Walk, Single, Double, Triple, HomeRun }
	public enum Speed { Slow, Average, Fast }
	// None is only the answer for ids that are not cards; no card has it.
	public enum PlayerTypes { Natural, Cyborg, Robot, None }
	public enum Teams { SanFrancisco, LosAngeles, Boston, NewYork, FreeAgents }
	public enum ImmediateActionType { None, Offensive, Defensive, Optional }
	public enum OffensiveImmediateActionType { None, Leadoff, StolenBase, Clutch, QuickEye, Cloning, Gambler,
		Replace, TeamworkForEach, TeamworkThreshold, TeamworkNext, Rally, RallyNext, RallyAllNext }
	public enum DefensiveImmediateActionType { None, CancelHits, HitsMinusBase, HitsToWalks, Pickoff,
		DoublePlay, Slider, Hold, Closer }

	public int cardId;
	public bool appearedInGame;

	public string playerName = "";
	public Teams team = Teams.FreeAgents;
	public PlayerTypes playerType;
	public Speed speed;
	// Left to right as printed on the card, 0 to 3 entries.
	public HitTypes[] threats = new HitTypes[0];
	public bool isPinchHitter;
	public int value;
	public int cost;
	public Texture face;

	public ImmediateActionType immediateActionType;
	public OffensiveImmediateActionType offensiveImmediateActionType;
	public DefensiveImmediateActionType defensiveImmediateActionType;

	// Cancel hits: 99 = all hits (Spitball/Curveball/Fastball, one player type), else a Glove.
	public int numHitsToCancel;
	public PlayerTypes[] cancelHitsVersusTypes = new PlayerTypes[0];
	// Pickoff and DoublePlay: 99 = all runners.
	public int numRunnersToPickoff;
	public Speed[] pickOffRunnerSpeeds = new Speed[0];
	public Speed[] stolenBaseRunnerSpeeds = new Speed[0];
	public HitTypes leadOffHitType;
	public PlayerTypes[] quickEyeHitAgainst = new PlayerTypes[0];
	public HitTypes quickEyeHitType;
	public HitTypes clutchHitType;
	public HitTypes teamworkHitType;
	// Least number of Naturals in the team's discards for TeamworkThreshold.
	public int teamworkThreshold;
	public HitTypes[] rallyHits = new HitTypes[0];

	/// <summary>
	/// The name of a team as it is shown on screen.
	/// </summary>
	public static string GetTeamDescription(Teams team) {
		switch (team) {
			case Teams.SanFrancisco:
				return "San Francisco";
			case Teams.LosAngeles:
				return "Los Angeles";
			case Teams.NewYork:
				return "New York";
			case Teams.FreeAgents:
				return "Free Agents";
			default:
				return team.ToString();
		}
	}
}
