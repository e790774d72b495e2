/*
 * Builds the game's card catalogue once, in Awake, from a comma-separated file beside the
 * application, then answers per-card questions by id. BuildDictionary reads rows through LoadRows
 * and fills each new CardController through ReadCard, ReadInt, ReadEnum and ReadList. It also
 * keeps two maps in step: dict holds transforms under the id as a string, and cards holds
 * controllers under the int id. Every lookup goes through GetCard, so an unknown id gets its
 * fallback in one place. The appeared-in-game flag is the only card state changed after loading.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Every card of the game, read from Resources/CardData.csv: one child object per card, named
/// after the card and carrying a CardController with its attributes, in dict under the card id.
/// The lookups answer from those CardControllers. Ids that are not cards (0, -1 or unknown) get
/// neutral answers: None types, empty lists, 0, false, "" and the outline texture for the face.
/// List lookups return a new ArrayList on each call, holding boxed values of the enum type.
/// The AI valuation members are in CardDictionaryController.AI.cs.
/// </summary>
public partial class CardDictionaryController : MonoBehaviour, CardDictionaryControllerIFace {

	public Texture back;
	public Texture outline;
	public Dictionary<string, Transform> dict;

	private Dictionary<int, CardController> cards;

	/// <summary>
	/// Awake runs before any Start, so other components can query cards from their own Start.
	/// </summary>
	void Awake () {
		// Blank stand-ins when the scene sets no art.
		if (back == null) {
			back = new Texture2D ("CardBack");
		}
		if (outline == null) {
			outline = new Texture2D ("CardOutline");
		}
		BuildDictionary ();
	}

	/// <summary>
	/// Builds the card objects.
	/// </summary>
	private void BuildDictionary () {
		dict = new Dictionary<string, Transform> ();
		cards = new Dictionary<int, CardController> ();

		// File.ReadAllLines throws if the file is missing, and Awake then ends without any cards.
		List<CardRow> rows = LoadRows (Path.Combine (AppContext.BaseDirectory, "Resources", "CardData.csv"));
		for (int i = 0; i < rows.Count; i++) {
			// An empty id cell reads as 0 through ReadInt. A repeated id makes dict.Add throw
			// after its object is already made and parented, so the remaining rows are never
			// loaded.
			int cardId = ReadInt (rows[i].Get ("id"));
			GameObject cardObject = new GameObject (rows[i].Get ("name"));
			cardObject.transform.parent = transform;
			CardController card = cardObject.AddComponent<CardController> ();
			card.cardId = cardId;
			ReadCard (rows[i], card);
			// ReadCard must run first, because the face texture is named from playerName.
			card.face = new Texture2D (card.playerName);
			// Both maps get the same card under the same id, so GetCard and dict agree on which
			// ids exist.
			dict.Add (cardId.ToString (), cardObject.transform);
			cards.Add (cardId, card);
		}
	}

	private CardController GetCard (int cardId) {
		CardController card;
		// On a miss TryGetValue leaves card as null, and each getter turns that null into its
		// fallback.
		cards.TryGetValue (cardId, out card);
		return card;
	}

	/// <summary>
	/// A null array yields an empty list. Otherwise each enum element is boxed into a new
	/// ArrayList, so callers cannot change the card's own array.
	/// </summary>
	private static ArrayList ToList (Array values) {
		ArrayList list = new ArrayList ();
		if (values != null) {
			list.AddRange (values);
		}
		return list;
	}

	public Texture GetFace (int cardId) {
		CardController card = GetCard (cardId);
		if (card == null) {
			return outline;
		}
		return card.face;
	}

	public ArrayList GetThreats (int cardId) {
		CardController card = GetCard (cardId);
		return ToList (card != null ? card.threats : null);
	}

	public CardController.Speed GetSpeed (int cardId) {
		CardController card = GetCard (cardId);
		// Speed falls back to Slow rather than None, which is the same value ReadCard gives an
		// empty speed cell.
		return card != null ? card.speed : CardController.Speed.Slow;
	}

	public CardController.ImmediateActionType GetImmediateActionType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.immediateActionType : CardController.ImmediateActionType.None;
	}

	public CardController.OffensiveImmediateActionType GetOffensiveImmediateActionType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.offensiveImmediateActionType : CardController.OffensiveImmediateActionType.None;
	}

	public CardController.DefensiveImmediateActionType GetDefensiveImmediateActionType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.defensiveImmediateActionType : CardController.DefensiveImmediateActionType.None;
	}

	public ArrayList GetStolenBaseRunnerSpeeds (int cardId) {
		CardController card = GetCard (cardId);
		return ToList (card != null ? card.stolenBaseRunnerSpeeds : null);
	}

	public int GetNumHitsToCancel (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.numHitsToCancel : 0;
	}

	public ArrayList GetCancelHitsVersusTypes (int cardId) {
		CardController card = GetCard (cardId);
		return ToList (card != null ? card.cancelHitsVersusTypes : null);
	}

	public CardController.PlayerTypes GetPlayerType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.playerType : CardController.PlayerTypes.None;
	}

	public int GetNumRunnersToPickoff (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.numRunnersToPickoff : 0;
	}

	public ArrayList GetPickOffRunnerSpeeds (int cardId) {
		CardController card = GetCard (cardId);
		return ToList (card != null ? card.pickOffRunnerSpeeds : null);
	}

	public bool IsPinchHitter (int cardId) {
		CardController card = GetCard (cardId);
		// The && short-circuits, so an unknown id is never dereferenced and reads as false.
		return card != null && card.isPinchHitter;
	}

	public CardController.HitTypes GetLeadOffHitType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.leadOffHitType : CardController.HitTypes.None;
	}

	public ArrayList GetQuickEyeHitAgainst (int cardId) {
		CardController card = GetCard (cardId);
		return ToList (card != null ? card.quickEyeHitAgainst : null);
	}

	public CardController.HitTypes GetQuickEyeHitType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.quickEyeHitType : CardController.HitTypes.None;
	}

	public CardController.HitTypes GetTeamworkHitType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.teamworkHitType : CardController.HitTypes.None;
	}

	public int GetTeamworkThreshold (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.teamworkThreshold : 0;
	}

	public CardController.HitTypes GetClutchHitType (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.clutchHitType : CardController.HitTypes.None;
	}

	public ArrayList GetRallyHits (int cardId) {
		CardController card = GetCard (cardId);
		return ToList (card != null ? card.rallyHits : null);
	}

	public int GetValue (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.value : 0;
	}

	public int GetCost (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.cost : 0;
	}

	/// <summary>
	/// Ids that are not cards count as free agents, like every id outside 1-60.
	/// </summary>
	public CardController.Teams GetTeamId (int cardId) {
		CardController card = GetCard (cardId);
		// FreeAgents is also what ReadCard stores for an empty team cell, so the two cases look
		// the same.
		return card != null ? card.team : CardController.Teams.FreeAgents;
	}

	public string GetPlayerName (int cardId) {
		CardController card = GetCard (cardId);
		return card != null ? card.playerName : "";
	}

	/// <summary>
	/// Whether the card was played in the current game (reset when a new game starts, saved with
	/// the game).
	/// </summary>
	public bool GetAppearedInGame (int cardId) {
		CardController card = GetCard (cardId);
		return card != null && card.appearedInGame;
	}

	/// <summary>
	/// Unknown ids are ignored silently, with no error and no new entry.
	/// </summary>
	public void SetAppearedInGame (int cardId, bool appearedInGame) {
		CardController card = GetCard (cardId);
		if (card != null) {
			card.appearedInGame = appearedInGame;
		}
	}

	/// <summary>
	/// This clears the flag on every loaded card, so it suits the start of a new game.
	/// </summary>
	public void ResetAppearedInGame () {
		foreach (CardController card in cards.Values) {
			card.appearedInGame = false;
		}
	}

	public int GetCardCount () {
		return cards.Count;
	}

	// --- Card data file ---------------------------------------------------------------------
	// One row per card after a header row; columns are found by their header name. Lists are
	// separated by ';' and enums are written by member name. Empty detail cells mean None, 0 or
	// an empty list.

	private class CardRow {
		/// <summary>
		/// All rows share one header map, built from the first line.
		/// </summary>
		public Dictionary<string, int> columns;
		public string[] cells;

		/// <summary>
		/// An unknown column name throws KeyNotFoundException. A row with fewer cells than the
		/// column's position throws IndexOutOfRangeException.
		/// </summary>
		public string Get (string column) {
			return cells[columns[column]];
		}
	}

	private static List<CardRow> LoadRows (string path) {
		List<CardRow> rows = new List<CardRow> ();
		string[] lines = File.ReadAllLines (path);
		Dictionary<string, int> columns = null;
		for (int lineIdx = 0; lineIdx < lines.Length; lineIdx++) {
			// The split is a plain one on commas with no quoting, so no cell can contain a comma.
			string[] cells = lines[lineIdx].Split (',');
			// The first line is always taken as the header, whatever it holds. Every later line
			// becomes a row.
			if (columns == null) {
				columns = new Dictionary<string, int> ();
				for (int i = 0; i < cells.Length; i++) {
					// If a header name repeats, the later position wins. For example, "id,name,id"
					// maps id to column 2.
					columns[cells[i]] = i;
				}
				continue;
			}
			CardRow row = new CardRow ();
			row.columns = columns;
			row.cells = cells;
			rows.Add (row);
		}
		return rows;
	}

	/// <summary>
	/// Empty cells here get defaults that differ from the getters' fallbacks for unknown ids. For
	/// example, playerType is Natural for an empty cell but None for an unknown id.
	/// </summary>
	private static void ReadCard (CardRow row, CardController card) {
		card.playerName = row.Get ("name");
		card.team = ReadEnum<CardController.Teams> (row.Get ("team"), CardController.Teams.FreeAgents);
		card.playerType = ReadEnum<CardController.PlayerTypes> (row.Get ("playerType"), CardController.PlayerTypes.Natural);
		card.speed = ReadEnum<CardController.Speed> (row.Get ("speed"), CardController.Speed.Slow);
		card.threats = ReadList<CardController.HitTypes> (row.Get ("threats"));
		card.immediateActionType = ReadEnum<CardController.ImmediateActionType> (row.Get ("immediateAction"), CardController.ImmediateActionType.None);
		card.offensiveImmediateActionType = ReadEnum<CardController.OffensiveImmediateActionType> (row.Get ("offensiveAction"), CardController.OffensiveImmediateActionType.None);
		card.defensiveImmediateActionType = ReadEnum<CardController.DefensiveImmediateActionType> (row.Get ("defensiveAction"), CardController.DefensiveImmediateActionType.None);
		card.numHitsToCancel = ReadInt (row.Get ("numHitsToCancel"));
		card.cancelHitsVersusTypes = ReadList<CardController.PlayerTypes> (row.Get ("cancelHitsVersus"));
		card.numRunnersToPickoff = ReadInt (row.Get ("numRunnersToPickoff"));
		card.pickOffRunnerSpeeds = ReadList<CardController.Speed> (row.Get ("pickOffSpeeds"));
		card.stolenBaseRunnerSpeeds = ReadList<CardController.Speed> (row.Get ("stolenBaseSpeeds"));
		card.leadOffHitType = ReadEnum<CardController.HitTypes> (row.Get ("leadOffHit"), CardController.HitTypes.None);
		card.quickEyeHitAgainst = ReadList<CardController.PlayerTypes> (row.Get ("quickEyeAgainst"));
		card.quickEyeHitType = ReadEnum<CardController.HitTypes> (row.Get ("quickEyeHit"), CardController.HitTypes.None);
		card.clutchHitType = ReadEnum<CardController.HitTypes> (row.Get ("clutchHit"), CardController.HitTypes.None);
		card.teamworkHitType = ReadEnum<CardController.HitTypes> (row.Get ("teamworkHit"), CardController.HitTypes.None);
		card.teamworkThreshold = ReadInt (row.Get ("teamworkThreshold"));
		card.rallyHits = ReadList<CardController.HitTypes> (row.Get ("rallyHits"));
		// Only the exact text "1" means true, so "true", "yes" or "01" all read as false.
		card.isPinchHitter = row.Get ("pinchHitter") == "1";
		card.value = ReadInt (row.Get ("value"));
		card.cost = ReadInt (row.Get ("cost"));
	}

	private static int ReadInt (string cell) {
		if (cell.Length == 0) {
			return 0;
		}
		// The invariant culture makes parsing the same on every machine. int.Parse still accepts a
		// sign and surrounding spaces, and throws FormatException on anything else.
		return int.Parse (cell, System.Globalization.CultureInfo.InvariantCulture);
	}

	private static T ReadEnum<T> (string cell, T empty) where T : struct {
		if (cell.Length == 0) {
			return empty;
		}
		// Enum.Parse is case-sensitive. A numeric cell such as "2" is also accepted and becomes
		// the member with that underlying value, and an unknown name throws ArgumentException.
		return (T)Enum.Parse (typeof(T), cell);
	}

	private static T[] ReadList<T> (string cell) where T : struct {
		if (cell.Length == 0) {
			return new T[0];
		}
		// Each part goes through ReadEnum with default(T), so an empty part becomes the enum's
		// zero value. For example, "A;" gives two entries, the second being default(T).
		string[] parts = cell.Split (';');
		T[] values = new T[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			values[i] = ReadEnum<T> (parts[i], default(T));
		}
		return values;
	}
}
