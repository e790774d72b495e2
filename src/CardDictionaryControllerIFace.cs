using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// This is \the main controller for the cards.  It contains all of the relevant card attributes for each card.
/// </summary>
public interface CardDictionaryControllerIFace {

	//Images for the card front
	Texture GetFace(int cardId);

	//List of threats will describe what can happen and how hard it is to avoid along with other details
	ArrayList GetThreats(int cardId);

	/// <summary>
	/// Get the single CardController.Speed value of a card. The steal and pickoff speed lookups
	/// below instead return ArrayLists, whose element type this interface does not fix, so callers
	/// must cast those items themselves.
	/// </summary>
	CardController.Speed GetSpeed(int cardId);

	//Get the immediate Action type needed
	CardController.ImmediateActionType GetImmediateActionType(int cardId);

	//If the action is an offense action, get the offensive action type
	CardController.OffensiveImmediateActionType GetOffensiveImmediateActionType(int cardId);

	//if the action is a defensive action, than get the defensive action type
	CardController.DefensiveImmediateActionType GetDefensiveImmediateActionType(int cardId);

	//Get the list of runner speeds to Steal
	ArrayList GetStolenBaseRunnerSpeeds(int cardId);

	//Get the number of Hits To Cancel
	int GetNumHitsToCancel(int cardId);

	//Get the opposing hit types that this batter can cancel
	ArrayList GetCancelHitsVersusTypes(int cardId);

	//Get the type of player this is.  This could be a batter or a pitcher
	CardController.PlayerTypes GetPlayerType(int cardId);

	//Get the number of runners to pickoff
	int GetNumRunnersToPickoff(int cardId);

	//Get a list of the speeds to pickoff
	ArrayList GetPickOffRunnerSpeeds(int cardId);

	//Determine if this is a pinch hitter. If a card is a pinchHitter it inmates the fact that the Pinch Hitter Rule only applies to this player
	bool IsPinchHitter(int cardId);

	//Determine the hit type of lead off batters
	CardController.HitTypes GetLeadOffHitType(int cardId);

	//Determine the hit types of Quick Eye miss
	ArrayList GetQuickEyeHitAgainst(int cardId);

	//Determine the type of hit Quick Eye should turn
	CardController.HitTypes GetQuickEyeHitType(int cardId);

	//Determine the type of hit Teamwork should turn
	CardController.HitTypes GetTeamworkHitType(int cardId);

	//Determine the number of power cards needs to turn into Power Hits.
	int GetTeamworkThreshold(int cardId);

	//Determine the hit type Clutch Power should be turned into.
	CardController.HitTypes GetClutchHitType(int cardId);

	//Determine how many hits this batter gives on a Hit to Complete a rally
	ArrayList GetRallyHits(int cardId);

	//Determine the base value of a card (card value)
	int GetValue(int cardId);

	//Determine the actual gold cost of a card
	int GetCost(int cardId);
	
	//Determine the Team this player plays for
	CardController.Teams GetTeamId(int cardId);

	//Determine the Name of the player on the card.
	string GetPlayerName(int cardId);


	//Did a player appear in a tournament game (used for showing collection progress)
	bool GetAppearedInGame(int cardId);

	//Mark a card as appeared in a tournament game (used for showing collection progress)
	void SetAppearedInGame(int cardId, bool appearedInGame);

	//Reset the appeared in tournament game marks of the cards
	void ResetAppearedInGame();
	//Default way to get the number of cards.
	int GetCardCount();

}
