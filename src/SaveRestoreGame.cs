/*
 * Saves a game in progress to PlayerPrefs and rebuilds it from there, storing one flat key per
 * value. Each card pile is written as a count plus one id per index, and each optional item is
 * written only when present. SaveGame first calls DeleteAll, which wipes every key except a few
 * settings it reads beforehand and writes back, and only then writes the game, so a key left from
 * an earlier save cannot be read back as part of this one. LoadGame reads the same keys and pushes
 * the values into the scene's controllers, finishing with calls that refresh the active team's
 * cards and both HUD boards. Key names and enum-to-int casts must stay identical on both sides for
 * a saved game to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The component holds only scene references set in the Inspector and no game state of its own, so
/// SaveGame and LoadGame read and write the live game directly through those references; each must
/// be assigned before either method runs, because every section dereferences its object without a
/// null check.
/// </summary>
public class SaveRestoreGame : MonoBehaviour
{
	/// <summary>
	/// Object carrying GameControlScript, LayoutManager and FreeAgentBuyPointPromptController; both
	/// methods reach the hands, the free agent hand and the free agent buy deck through its
	/// LayoutManager rather than through fields of their own.
	/// </summary>
	public GameObject gameController;

	/// <summary>
	/// Only its CameraController is used: SaveGame stores which display and which player it shows,
	/// and LoadGame puts them back before calling RestoreCamera.
	/// </summary>
	public GameObject mainCamera;
	/// <summary>
	/// Shared card piles outside either player's area; each is saved as a count followed by that
	/// many card ids taken from the first slots of its cards array.
	/// </summary>
	public GameObject freeAgentDeck;
	public GameObject purchasedPlayerDeck;
	public GameObject sentToMinorsDeck;

	/// <summary>
	/// Home plate pawn groups are saved as a pawn count plus a speed and a hit type per pawn, and
	/// are restored by calling Show on the first pawnCount pawns.
	/// </summary>
	public GameObject player1HomePlatePawns;
	public GameObject player2HomePlatePawns;
	/// <summary>
	/// One pawn object per base and player; whether the pawn is active in the hierarchy decides
	/// whether a speed key is written at all, which is how an empty base is recorded.
	/// </summary>
	public GameObject player1FirstBasePawn;
	public GameObject player1SecondBasePawn;
	public GameObject player1ThirdBasePawn;
	public GameObject player2FirstBasePawn;
	public GameObject player2SecondBasePawn;
	public GameObject player2ThirdBasePawn;
	/// <summary>
	/// Score indicators go through their ScoreIndicatorController and games-won indicators through
	/// GamesWonIndicatorScript; each stores a single integer per player.
	/// </summary>
	public GameObject player1ScoreIndicator;
	public GameObject player2ScoreIndicator;
	public GameObject player1GamesWonIndicator;
	public GameObject player2GamesWonIndicator;

	/// <summary>
	/// Per-player card piles; hands are not listed here because they are looked up through the
	/// LayoutManager on gameController.
	/// </summary>
	public GameObject player1Discards;
	public GameObject player2Discards;
	public GameObject player1Deck;
	public GameObject player2Deck;
	public GameObject player1OnDeck;
	public GameObject player2OnDeck;
	public GameObject player1Dugout;
	public GameObject player2Dugout;

	/// <summary>
	/// Only used at the very end of LoadGame, where each board's HUDOpponentBoard.Adjust runs after
	/// every pile and score has been restored.
	/// </summary>
	public GameObject player1Hud;
	public GameObject player2Hud;

	/// <summary>
	/// Its CardDictionaryController dictionary is scanned on save for cards marked appearedInGame,
	/// and on load those card ids are flagged again through SetAppearedInGame.
	/// </summary>
	public GameObject cardDictionary;

	/// <summary>
	/// Writes the whole game to PlayerPrefs and flushes it to disk. The loader reads by key, so the
	/// order of sections here does not matter to it, but the DeleteAll call must come before the
	/// first SetInt, since it erases everything written so far.
	/// </summary>
	public void SaveGame()
	{
		gameController.GetComponent<GameControlScript> ().SanityCheck ();
		// As at the end of GameControlScript.PlayCard, a game against the computer is not saved
		// while the computer acts, so a resume never lands in the middle of its turn. A finished
		// game (Idle) is still saved.
		GameControlScript game = gameController.GetComponent<GameControlScript> ();
		if (game.gameType == GameTypeButton.GameTypes.SoloAI && game.activeTeam == GameControlScript.Players.Player2 && game.gameState != GameControlScript.GameStates.Idle) {
			return;
		}
		print ("Saving game");
		// A call from any other scene returns without deleting or writing, so an existing save is
		// left as it was.
		if (SceneManager.GetActiveScene ().name == "GamePlay") {
			// Clearing first is what gives missing keys their meaning: the base pawn keys, the
			// hand slot keys and the numbered lists read until the first absent index all rely on
			// absent keys reading back as the default -1. Without it, a runner saved on third base
			// earlier, or a longer list from an earlier save, would come back on load.
			DeleteAll ();
		
			GameControlScript gameControlScript = gameController.GetComponent<GameControlScript> ();

			//////////////////////////////////////////////////////////////////////
			// Save game control params /////////////////////////////////////////
			PlayerPrefs.SetInt ("preGameBuyRounds", gameControlScript.preGameBuyRounds);
			// Buy round counters are stored as plain integers and restored into the same
			// GameControlScript fields.
			PlayerPrefs.SetInt ("numBuyRounds", gameControlScript.numBuyRounds);
			PlayerPrefs.SetInt ("maxBuyRounds", gameControlScript.maxBuyRounds);

			PlayerPrefs.SetInt ("numPlayers", gameControlScript.numPlayers);
			// Enums are stored as their integer values and cast back on load, so reordering or
			// inserting members of GameTypes, AIDifficulty, Players or GameStates would change
			// what an existing save means.
			PlayerPrefs.SetInt ("gameType", (int)gameControlScript.gameType);
			PlayerPrefs.SetInt ("aiDifficulty", (int)gameControlScript.aiDifficulty);
			PlayerPrefs.SetInt ("homeTeam", (int)gameControlScript.homeTeam);
			PlayerPrefs.SetInt ("visitingTeam", (int)gameControlScript.visitingTeam);
			PlayerPrefs.SetInt ("homeFieldAdvantage", (int)gameControlScript.homeFieldAdvantage);
			// Booleans are stored as 1 or 0; the loader treats any non-zero value as true.
			PlayerPrefs.SetInt ("preseason", gameControlScript.preseason ? 1 : 0);

			PlayerPrefs.SetInt ("gameState", (int)gameControlScript.gameState);
			PlayerPrefs.SetInt ("prevGameState", (int)gameControlScript.previousGameState);
			PlayerPrefs.SetInt ("activeTeam", (int)gameControlScript.activeTeam);
			
			PlayerPrefs.SetInt ("player1SuperLongExtraInnings", gameControlScript.player1SuperlongExtraInnings ? 1 : 0);
			PlayerPrefs.SetInt ("player2SuperLongExtraInnings", gameControlScript.player2SuperlongExtraInnings ? 1 : 0);
			
			PlayerPrefs.SetInt ("player1BuyPoints", gameControlScript.player1BuyPoints);
			PlayerPrefs.SetInt ("player2BuyPoints", gameControlScript.player2BuyPoints);
			
			PlayerPrefs.SetInt ("useExpansion1", gameControlScript.useExpansion1 ? 1 : 0);
			PlayerPrefs.SetInt ("useExpansion2", gameControlScript.useExpansion2 ? 1 : 0);
			
			PlayerPrefs.SetInt ("player1ImmediateActionNextCardId", gameControlScript.player1ImmediateActionNextCardId);
			PlayerPrefs.SetInt ("player2ImmediateActionNextCardId", gameControlScript.player2ImmediateActionNextCardId);

			////////////////////////////////////////////////////////////////////////////
			// Save player1ImmediateActionNextAllCardIds ///////////////////////////////
			ImmediateActionNextAllCardIds[] player1ImmediateActionNextAllCardIds = (ImmediateActionNextAllCardIds[])gameControlScript
				.player1ImmediateActionNextAllCardIds.ToArray (typeof(ImmediateActionNextAllCardIds));
			
			// No count key is written for this list. The loader walks index 0, 1, 2 and stops at
			// the first index whose played card id is missing or not positive, so a list of two
			// entries is written as keys 0 and 1 and read back until key 2 returns the default -1.
			for (int q = 0; q < player1ImmediateActionNextAllCardIds.Length; q++) {
				PlayerPrefs.SetInt ("player1ImmediateActionNextAllCardIdsPlayedCardId" + q,
				                    player1ImmediateActionNextAllCardIds [q].playedCardId);
				PlayerPrefs.SetInt ("player1ImmediateActionNextAllCardIdsImmActionCardId" + q,
				                    player1ImmediateActionNextAllCardIds [q].immActionCardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save player2ImmediateActionNextAllCardIds ///////////////////////////////
			ImmediateActionNextAllCardIds[] player2ImmediateActionNextAllCardIds = (ImmediateActionNextAllCardIds[])gameControlScript
				.player2ImmediateActionNextAllCardIds.ToArray (typeof(ImmediateActionNextAllCardIds));
			
			for (int q = 0; q < player2ImmediateActionNextAllCardIds.Length; q++) {
				PlayerPrefs.SetInt ("player2ImmediateActionNextAllCardIdsPlayedCardId" + q,
				                    player2ImmediateActionNextAllCardIds [q].playedCardId);
				PlayerPrefs.SetInt ("player2ImmediateActionNextAllCardIdsImmActionCardId" + q,
				                    player2ImmediateActionNextAllCardIds [q].immActionCardId);
			}

			PlayerPrefs.SetInt ("player1Hits", gameControlScript.player1Hits);
			PlayerPrefs.SetInt ("player2Hits", gameControlScript.player2Hits);
			
			PlayerPrefs.SetInt ("player1CancelledHits", gameControlScript.player1CancelledHits);
			PlayerPrefs.SetInt ("player2CancelledHits", gameControlScript.player2CancelledHits);
			
			PlayerPrefs.SetInt ("player1HomeRuns", gameControlScript.player1HomeRuns);
			PlayerPrefs.SetInt ("player2HomeRuns", gameControlScript.player2HomeRuns);

			PlayerPrefs.SetInt ("player1ExtraInningWins", gameControlScript.player1ExtraInningWins);
			PlayerPrefs.SetInt ("player2ExtraInningWins", gameControlScript.player2ExtraInningWins);
		
			PlayerPrefs.SetInt ("player1VisitorSaves", gameControlScript.player1VisitorSaves);
			PlayerPrefs.SetInt ("player2VisitorSaves", gameControlScript.player2VisitorSaves);

			////////////////////////////////////////////////////////////////////////////
			// Save main camera display ////////////////////////////////////////////////
			CameraController cameraController = mainCamera.GetComponent<CameraController> ();
		
			// Restored and passed to RestoreCamera on load, except that a game saved during either
			// free agent buy phase reopens on the free agent display.
			PlayerPrefs.SetInt ("cameraDisplayShown", (int)cameraController.displayShown);
			PlayerPrefs.SetInt ("cameraPlayerShown", (int)cameraController.playerShown);

			////////////////////////////////////////////////////////////////////////////
			// Save main deck cards ////////////////////////////////////////////////////
			FreeAgentDeckController freeAgentDeckController = freeAgentDeck.GetComponent<FreeAgentDeckController> ();
			// The count is written first, then ids from slot 0 up to count - 1; the loader hides
			// every card of this deck before showing the first count of them face down.
			PlayerPrefs.SetInt ("freeAgentDeckCardCount", freeAgentDeckController.cardCount);
			for (int q = 0; q < freeAgentDeckController.cardCount; q++) {
				PlayerPrefs.SetInt ("freeAgentDeckCard" + q, 
				                    freeAgentDeckController.cards [q].GetComponent<FreeAgentDeckCardController> ().cardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save free agent buy deck cards //////////////////////////////////////////
			FreeAgentBuyDeckController freeAgentBuyDeckController = gameController.
				GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ();
			// This count is written but LoadGame does not read it. Every slot is written, an empty
			// one as 0, because a card sent to the minors leaves a gap in the deck.
			PlayerPrefs.SetInt ("freeAgentBuyDeckCardCount", freeAgentBuyDeckController.cardCount);
			// Indexes cards[q] for every slot up to maxHandSize, so each slot's card object has to
			// exist even when the slot holds no card.
			for (int q = 0; q < freeAgentBuyDeckController.maxHandSize; q++) {
				PlayerPrefs.SetInt ("freeAgentBuyDeckCard" + q, 
				                    freeAgentBuyDeckController.cards [q].GetComponent<FreeAgentBuyDeckCardController> ().cardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save PurchasedPlayersDeckController /////////////////////////////////////
			PurchasedPlayersDeckController purchasedPlayersDeckController = purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController> ();
			// Purchased and sent-to-minors piles use the same count-plus-ids layout and are
			// restored face up.
			PlayerPrefs.SetInt ("freeAgentPurchasedPlayerDeckCardCount", purchasedPlayersDeckController.cardCount);
			for (int q = 0; q < purchasedPlayersDeckController.cardCount; q++) {
				PlayerPrefs.SetInt ("freeAgentPurchasedPlayerDeckCard" + q,
				                    purchasedPlayersDeckController.cards [q].GetComponent<PurchasedPlayerDeckCardController> ().cardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save SentToMinorsDeckController /////////////////////////////////////////
			SentToMinorsDeckController sentToMinorsDeckController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController> ();
			PlayerPrefs.SetInt ("freeAgentSentToMinorsDeckCardCount", sentToMinorsDeckController.cardCount);
			for (int q = 0; q < sentToMinorsDeckController.cardCount; q++) {
				PlayerPrefs.SetInt ("freeAgentSentToMinorsDeckCard" + q,
				                    sentToMinorsDeckController.cards [q].GetComponent<SentToMinorsDeckCardController> ().cardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save free agent hand cards //////////////////////////////////////////////
			FreeAgentHandController freeAgentHandController = gameController.
				GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ();
			// The free agent hand keeps its cards packed in slots 0 to cardCount - 1, which this
			// count-bounded loop assumes.
			PlayerPrefs.SetInt ("freeAgentHandCardCount", freeAgentHandController.cardCount);
			for (int q = 0; q < freeAgentHandController.cardCount; q++) {
				PlayerPrefs.SetInt ("freeAgentHandCard" + q,
				                    freeAgentHandController.cards [q].GetComponent<FreeAgentHandCardController> ().cardId);
			}

			// Points left to spend in a pending free agent purchase, kept on
			// FreeAgentBuyPointPromptController rather than on GameControlScript.
			PlayerPrefs.SetInt ("freeAgentPointsToSpend", gameController.
				GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend);

			////////////////////////////////////////////////////////////////////////////
			// Save Card Dictionary AppearedInGame /////////////////////////////////////
			CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController> ();
			// n is incremented before each write, so the keys are numbered from 1: three cards
			// that appeared give cardAppearedInGame1 to cardAppearedInGame3, and the loader, which
			// starts at 1, stops when cardAppearedInGame4 comes back as -1.
			int n = 0;
			foreach (KeyValuePair<string, Transform> entry in cardDictionaryController.dict) {
				CardController cardController = entry.Value.GetComponent<CardController> ();
				if (cardController.appearedInGame) {
					n++;
					PlayerPrefs.SetInt ("cardAppearedInGame" + n, cardController.cardId);
				}
			}

			////////////////////////////////////////////////////////////////////////////
			// Save player 1 home plate pawns //////////////////////////////////////////
			HomePlatePawnController player1HomePlatePawnController = player1HomePlatePawns.GetComponent<HomePlatePawnController> ();
			// Each pawn waiting at home plate keeps its speed and hit type, both cast to int; the
			// loader passes them back to PawnController.Show in the same index order.
			PlayerPrefs.SetInt ("player1HomePlatePawnsPawnCount", player1HomePlatePawnController.pawnCount);
			for (int w = 0; w < player1HomePlatePawnController.pawnCount; w++) {
				PlayerPrefs.SetInt ("player1HomePlatePawnsPawnSpeed" + w, (int)player1HomePlatePawnController.pawns [w].GetComponent<PawnController> ().playerSpeed);
				PlayerPrefs.SetInt ("player1HomePlatePawnsPawnHitType" + w, (int)player1HomePlatePawnController.pawns [w].GetComponent<PawnController> ().hitType);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 1 first base  //////////////////////////////////////////
			if (player1FirstBasePawn.activeInHierarchy) {
				// Only an occupied base gets a key. An empty one has none after the wipe in
				// DeleteAll, so the loader's GetInt with default -1 tells it to leave that base
				// alone; the hit type is not saved for base runners and is restored as None.
				PawnController player1FirstBasePawnController = player1FirstBasePawn.GetComponent<PawnController> ();
				PlayerPrefs.SetInt ("player1FirstBasePawnSpeed", (int)player1FirstBasePawnController.playerSpeed);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 1 second base  //////////////////////////////////////////
			if (player1SecondBasePawn.activeInHierarchy) {
				PawnController player1SecondBasePawnController = player1SecondBasePawn.GetComponent<PawnController> ();
				PlayerPrefs.SetInt ("player1SecondBasePawnSpeed", (int)player1SecondBasePawnController.playerSpeed);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 1 third base  //////////////////////////////////////////
			if (player1ThirdBasePawn.activeInHierarchy) {
				PawnController player1ThirdBasePawnController = player1ThirdBasePawn.GetComponent<PawnController> ();
				PlayerPrefs.SetInt ("player1ThirdBasePawnSpeed", (int)player1ThirdBasePawnController.playerSpeed);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 1 score /////////////////////////////////////////////////
			ScoreIndicatorController player1ScoreIndicatorController = player1ScoreIndicator.GetComponent<ScoreIndicatorController> ();
			// Read back through SetScore rather than by assigning the field.
			PlayerPrefs.SetInt ("player1Score", player1ScoreIndicatorController.score);

			//////////////////////////////////////////////////////////////////////
			// Save player 1 games won /////////////////////////////////////////////////
			GamesWonIndicatorScript player1GamesWonIndicatorController = player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript> ();
			PlayerPrefs.SetInt ("player1GamesWon", player1GamesWonIndicatorController.gamesWon);

			///////////////////////////////////////////////////////////////////
			// Save player1 hand ///////////////////////////////////////
			HandController player1HandController = gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
			// Hand slots are indexed over the fixed maxHandSize, not packed, so a gap stays a gap:
			// with slots 0, 1 and 3 active, keys player1HandCard0, 1 and 3 are written and slot 2
			// has none, and the loader skips it because it reads back -1.
			PlayerPrefs.SetInt ("player1HandCardCount", player1HandController.cardCount);
			for (int a = 0; a < HandController.maxHandSize; a++) {
				if (player1HandController.cards [a].activeInHierarchy) {
					PlayerPrefs.SetInt ("player1HandCard" + a, player1HandController.cards [a].GetComponent<HandCardController> ().cardId);
				}
			}

			///////////////////////////////////////////////////////////////////
			// Save player 1 discards ///////////////////////////////////////
			DiscardsController player1DiscardsController = player1Discards.GetComponent<DiscardsController> ();
			// Discards, deck, on deck and dugout each use the count-plus-ids layout, reading card
			// controllers from slots 0 to cardCount - 1.
			PlayerPrefs.SetInt ("player1DiscardsCardCount", player1DiscardsController.cardCount);
			for (int a = 0; a < player1DiscardsController.cardCount; a++) {
				DiscardsCardController player1DiscardsCardController = player1DiscardsController.cards [a].GetComponent<DiscardsCardController> ();
				PlayerPrefs.SetInt ("player1DiscardsCardId" + a, player1DiscardsCardController.cardId);
			}

			///////////////////////////////////////////////////////////////////
			// Save player 1 deck ///////////////////////////////////////
			DeckController player1DeckController = player1Deck.GetComponent<DeckController> ();
			// The deck's team is stored alongside its cards and cast back to CardController.Teams
			// on load.
			PlayerPrefs.SetInt ("player1DeckTeam", (int)player1DeckController.team);
			PlayerPrefs.SetInt ("player1DeckCardCount", player1DeckController.cardCount);
			for (int a = 0; a < player1DeckController.cardCount; a++) {
				DeckCardController player1DeckCardController = player1DeckController.cards [a].GetComponent<DeckCardController> ();
				PlayerPrefs.SetInt ("player1DeckCardId" + a, player1DeckCardController.cardId);
			}

			///////////////////////////////////////////////////////////////////
			// Save player 1 on deck ///////////////////////////////////////
			OnDeckController player1OnDeckController = player1OnDeck.GetComponent<OnDeckController> ();
			PlayerPrefs.SetInt ("player1OnDeckCardCount", player1OnDeckController.cardCount);
			for (int a = 0; a < player1OnDeckController.cardCount; a++) {
				OnDeckCardController player1OnDeckCardController = player1OnDeckController.cards [a].GetComponent<OnDeckCardController> ();
				PlayerPrefs.SetInt ("player1OnDeckCardId" + a, player1OnDeckCardController.cardId);
			}

			///////////////////////////////////////////////////////////////////
			// Save player 1 dugout ///////////////////////////////////////
			DugoutController player1DugoutController = player1Dugout.GetComponent<DugoutController> ();
			PlayerPrefs.SetInt ("player1DugoutCardCount", player1DugoutController.cardCount);
			for (int a = 0; a < player1DugoutController.cardCount; a++) {
				DugoutCardController player1DugoutCardController = player1DugoutController.cards [a].GetComponent<DugoutCardController> ();
				PlayerPrefs.SetInt ("player1DugoutCardId" + a, player1DugoutCardController.cardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save player 2 home plate pawns //////////////////////////////////////////
			HomePlatePawnController player2HomePlatePawnController = player2HomePlatePawns.GetComponent<HomePlatePawnController> ();
			// Player 2 is saved with the same steps and key patterns as player 1, with player2 in
			// place of player1 in every key name; a change to one side's layout needs the same
			// change on the other and in LoadGame.
			PlayerPrefs.SetInt ("player2HomePlatePawnsPawnCount", player2HomePlatePawnController.pawnCount);
			for (int w = 0; w < player2HomePlatePawnController.pawnCount; w++) {
				PlayerPrefs.SetInt ("player2HomePlatePawnsPawnSpeed" + w, (int)player2HomePlatePawnController.pawns [w].GetComponent<PawnController> ().playerSpeed);
				PlayerPrefs.SetInt ("player2HomePlatePawnsPawnHitType" + w, (int)player2HomePlatePawnController.pawns [w].GetComponent<PawnController> ().hitType);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 2 first base  //////////////////////////////////////////
			if (player2FirstBasePawn.activeInHierarchy) {
				// As for player 1, an empty base writes no key and loads as unoccupied.
				PawnController player2FirstBasePawnController = player2FirstBasePawn.GetComponent<PawnController> ();
				PlayerPrefs.SetInt ("player2FirstBasePawnSpeed", (int)player2FirstBasePawnController.playerSpeed);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 2 second base  //////////////////////////////////////////
			if (player2SecondBasePawn.activeInHierarchy) {
				PawnController player2SecondBasePawnController = player2SecondBasePawn.GetComponent<PawnController> ();
				PlayerPrefs.SetInt ("player2SecondBasePawnSpeed", (int)player2SecondBasePawnController.playerSpeed);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 2 third base  //////////////////////////////////////////
			if (player2ThirdBasePawn.activeInHierarchy) {
				PawnController player2ThirdBasePawnController = player2ThirdBasePawn.GetComponent<PawnController> ();
				PlayerPrefs.SetInt ("player2ThirdBasePawnSpeed", (int)player2ThirdBasePawnController.playerSpeed);
			}

			//////////////////////////////////////////////////////////////////////
			// Save player 2 score /////////////////////////////////////////////////
			ScoreIndicatorController player2ScoreIndicatorController = player2ScoreIndicator.GetComponent<ScoreIndicatorController> ();
			PlayerPrefs.SetInt ("player2Score", player2ScoreIndicatorController.score);

			//////////////////////////////////////////////////////////////////////
			// Save player 2 games won /////////////////////////////////////////////////
			GamesWonIndicatorScript player2GamesWonIndicatorController = player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript> ();
			PlayerPrefs.SetInt ("player2GamesWon", player2GamesWonIndicatorController.gamesWon);

			///////////////////////////////////////////////////////////////////
			// Save player2 hand ///////////////////////////////////////
			HandController player2HandController = gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ();
			PlayerPrefs.SetInt ("player2HandCardCount", player2HandController.cardCount);
			for (int a = 0; a < HandController.maxHandSize; a++) {
				// Same per-slot rule as player 1's hand: only active slots get a key, keyed by
				// slot index.
				if (player2HandController.cards [a].activeInHierarchy) {
					PlayerPrefs.SetInt ("player2HandCard" + a, player2HandController.cards [a].GetComponent<HandCardController> ().cardId);
				}
			}

			///////////////////////////////////////////////////////////////////
			// Save player 2 discards ///////////////////////////////////////
			DiscardsController player2DiscardsController = player2Discards.GetComponent<DiscardsController> ();
			PlayerPrefs.SetInt ("player2DiscardsCardCount", player2DiscardsController.cardCount);
			for (int a = 0; a < player2DiscardsController.cardCount; a++) {
				DiscardsCardController player2DiscardsCardController = player2DiscardsController.cards [a].GetComponent<DiscardsCardController> ();
				PlayerPrefs.SetInt ("player2DiscardsCardId" + a, player2DiscardsCardController.cardId);
			}

			///////////////////////////////////////////////////////////////////
			// Save player 2 deck ///////////////////////////////////////
			DeckController player2DeckController = player2Deck.GetComponent<DeckController> ();
			PlayerPrefs.SetInt ("player2DeckTeam", (int)player2DeckController.team);
			PlayerPrefs.SetInt ("player2DeckCardCount", player2DeckController.cardCount);
			for (int a = 0; a < player2DeckController.cardCount; a++) {
				DeckCardController player2DeckCardController = player2DeckController.cards [a].GetComponent<DeckCardController> ();
				PlayerPrefs.SetInt ("player2DeckCardId" + a, player2DeckCardController.cardId);
			}

			///////////////////////////////////////////////////////////////////
			// Save player 2 on deck ///////////////////////////////////////
			OnDeckController player2OnDeckController = player2OnDeck.GetComponent<OnDeckController> ();
			PlayerPrefs.SetInt ("player2OnDeckCardCount", player2OnDeckController.cardCount);
			for (int a = 0; a < player2OnDeckController.cardCount; a++) {
				OnDeckCardController player2OnDeckCardController = player2OnDeckController.cards [a].GetComponent<OnDeckCardController> ();
				PlayerPrefs.SetInt ("player2OnDeckCardId" + a, player2OnDeckCardController.cardId);
			}

			///////////////////////////////////////////////////////////////////
			// Save player 2 dugout ///////////////////////////////////////
			DugoutController player2DugoutController = player2Dugout.GetComponent<DugoutController> ();
			PlayerPrefs.SetInt ("player2DugoutCardCount", player2DugoutController.cardCount);
			for (int a = 0; a < player2DugoutController.cardCount; a++) {
				DugoutCardController player2DugoutCardController = player2DugoutController.cards [a].GetComponent<DugoutCardController> ();
				PlayerPrefs.SetInt ("player2DugoutCardId" + a, player2DugoutCardController.cardId);
			}

			////////////////////////////////////////////////////////////////////////////
			// Save players' season and world series scores ////////////////////////////
			for (int w = 0; w < 3; w++) {
				// Season scores have three fixed slots and world series scores seven, for both
				// players; the loader reads the same counts with a default of -1 for any slot
				// without a key.
				PlayerPrefs.SetInt ("player1SeasonScores" + w, gameControlScript.player1SeasonScores [w]);
				PlayerPrefs.SetInt ("player2SeasonScores" + w, gameControlScript.player2SeasonScores [w]);
			}
			for (int w = 0; w < 7; w++) {
				PlayerPrefs.SetInt ("player1WorldSeriesScores" + w, gameControlScript.player1WorldSeriesScores [w]);
				PlayerPrefs.SetInt ("player2WorldSeriesScores" + w, gameControlScript.player2WorldSeriesScores [w]);
			}

			// The timing printed around PlayerPrefs.Save is for the log only and has no effect on
			// what is stored.
			print ("Writing to disk.");
			float startTime = Time.time;
			// Write changes to player prefs to disk.
			PlayerPrefs.Save ();
			float endTime = Time.time;
			print ("Finished writing to disk. Time = " + (endTime - startTime));
		}
	}

	/// <summary>
	/// Rebuilds the game from PlayerPrefs into the existing scene objects. It does not check that a
	/// save exists: PlayerPrefs.GetInt without a default returns 0 for a missing key, so plain
	/// fields come back as 0 or false, while the calls that pass -1 as the default use it to mark
	/// an absent item. GameControlScript fields are set before any pile, because the expansion
	/// flags and game state read here decide the free agent hand size and the camera display
	/// further down.
	/// </summary>
	public void LoadGame()
	{
		print ("Loading game");
		GameControlScript gameControlScript = gameController.GetComponent<GameControlScript> ();
		////////////////////////////////////////////////////////////////////////////
		// Load game control params ////////////////////////////////////////////////
		gameControlScript.preGameBuyRounds = PlayerPrefs.GetInt ("preGameBuyRounds");
		// These counters and settings are plain copies of what SaveGame wrote, under the same key
		// names.
		gameControlScript.numBuyRounds = PlayerPrefs.GetInt ("numBuyRounds");
		gameControlScript.maxBuyRounds = PlayerPrefs.GetInt ("maxBuyRounds");
		gameControlScript.numPlayers = PlayerPrefs.GetInt ("numPlayers");
		// Casts mirror the int casts in SaveGame; C# does not check that an integer matches a
		// declared enum member, so a mismatch between the two sides would load silently.
		gameControlScript.gameType = (GameTypeButton.GameTypes)PlayerPrefs.GetInt ("gameType");
		gameControlScript.aiDifficulty = (GameControlScript.AIDifficulty)PlayerPrefs.GetInt ("aiDifficulty");
		gameControlScript.homeTeam = (GameControlScript.Players)PlayerPrefs.GetInt ("homeTeam");
		gameControlScript.visitingTeam = (GameControlScript.Players)PlayerPrefs.GetInt ("visitingTeam");
		gameControlScript.homeFieldAdvantage = (GameControlScript.Players)PlayerPrefs.GetInt ("homeFieldAdvantage");
		gameControlScript.preseason = PlayerPrefs.GetInt ("preseason") == 0 ? false : true;

		// gameState is restored here and read again below to choose the camera display for the
		// free agent buy phases.
		gameControlScript.gameState = (GameControlScript.GameStates)PlayerPrefs.GetInt ("gameState");
		gameControlScript.previousGameState = (GameControlScript.GameStates)PlayerPrefs.GetInt ("prevGameState");
		gameControlScript.activeTeam = (GameControlScript.Players)PlayerPrefs.GetInt ("activeTeam");
	
		gameControlScript.player1SuperlongExtraInnings = PlayerPrefs.GetInt ("player1SuperLongExtraInnings") == 0 ? false : true;
		gameControlScript.player2SuperlongExtraInnings = PlayerPrefs.GetInt ("player2SuperLongExtraInnings") == 0 ? false : true;
		
		gameControlScript.player1BuyPoints = PlayerPrefs.GetInt ("player1BuyPoints");
		gameControlScript.player2BuyPoints = PlayerPrefs.GetInt ("player2BuyPoints");
		
		gameControlScript.useExpansion1 = PlayerPrefs.GetInt ("useExpansion1") == 0 ? false : true;
		gameControlScript.useExpansion2 = PlayerPrefs.GetInt ("useExpansion2") == 0 ? false : true;

		gameControlScript.player1Hits = PlayerPrefs.GetInt ("player1Hits");
		gameControlScript.player2Hits = PlayerPrefs.GetInt ("player2Hits");
		
		gameControlScript.player1CancelledHits = PlayerPrefs.GetInt ("player1CancelledHits");
		gameControlScript.player2CancelledHits = PlayerPrefs.GetInt ("player2CancelledHits");
		
		gameControlScript.player1HomeRuns = PlayerPrefs.GetInt ("player1HomeRuns");
		gameControlScript.player2HomeRuns = PlayerPrefs.GetInt ("player2HomeRuns");

		gameControlScript.player1ExtraInningWins = PlayerPrefs.GetInt ("player1ExtraInningWins");
		gameControlScript.player2ExtraInningWins = PlayerPrefs.GetInt ("player2ExtraInningWins");
		
		gameControlScript.player1VisitorSaves = PlayerPrefs.GetInt ("player1VisitorSaves");
		gameControlScript.player2VisitorSaves = PlayerPrefs.GetInt ("player2VisitorSaves");

		// Either expansion gives a free agent hand limit of 10 cards, neither gives 6; the choice
		// depends only on the two expansion flags just read, so it has to come after them.
		if (gameControlScript.useExpansion1 || gameControlScript.useExpansion2) {
			Debug.Log ("MaxHandSize set to 10.");
			GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().maxHandSize = 10;
		} else {
			Debug.Log ("MaxHandSize set to 6.");
			GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ().maxHandSize = 6;
		}

		// Single pending immediate-action card id per player, stored as a plain integer.
		gameControlScript.player1ImmediateActionNextCardId = PlayerPrefs.GetInt ("player1ImmediateActionNextCardId");
		gameControlScript.player2ImmediateActionNextCardId = PlayerPrefs.GetInt ("player2ImmediateActionNextCardId");

		////////////////////////////////////////////////////////////////////////////
		// Load player1ImmediateActionNextAllCardIds ///////////////////////////////
		gameControlScript.player1ImmediateActionNextAllCardIds = new ArrayList (2);
		// A fresh ArrayList replaces whatever the game held, then entries are read until the first
		// index whose played card id is not positive; both keys of a pair use the same index, and
		// the default -1 marks the end of the list.
		bool p1iactDone = false;
		int q1 = 0;
		while (!p1iactDone) {
				
			int playedCardId = PlayerPrefs.GetInt ("player1ImmediateActionNextAllCardIdsPlayedCardId" + q1, -1);
			int immActionCardId = PlayerPrefs.GetInt ("player1ImmediateActionNextAllCardIdsImmActionCardId" + q1, -1);
				
			// A played card id of 0 also ends the list, as does the missing-key default of -1; the
			// immediate-action id of an accepted entry is stored as read, even if it was -1.
			if (playedCardId > 0) {
				ImmediateActionNextAllCardIds iact = new ImmediateActionNextAllCardIds (playedCardId, immActionCardId);
				gameControlScript.player1ImmediateActionNextAllCardIds.Add (iact);
			} else {
				p1iactDone = true;
			}
			q1++;
		}

		////////////////////////////////////////////////////////////////////////////
		// Load player2ImmediateActionNextAllCardIds ///////////////////////////////
		gameControlScript.player2ImmediateActionNextAllCardIds = new ArrayList (2);
		// Same reading scheme for player 2, with its own counter q2 and key prefix.
		bool p2iactDone = false;
		int q2 = 0;
		while (!p2iactDone) {
				
			int playedCardId = PlayerPrefs.GetInt ("player2ImmediateActionNextAllCardIdsPlayedCardId" + q2, -1);
			int immActionCardId = PlayerPrefs.GetInt ("player2ImmediateActionNextAllCardIdsImmActionCardId" + q2, -1);
				
			if (playedCardId > 0) {
				ImmediateActionNextAllCardIds iact = new ImmediateActionNextAllCardIds (playedCardId, immActionCardId);
				gameControlScript.player2ImmediateActionNextAllCardIds.Add (iact);
			} else {
				p2iactDone = true;
			}
			q2++;
		}

		////////////////////////////////////////////////////////////////////////////
		// Load main camera display ////////////////////////////////////////////////

		CameraController cameraController = mainCamera.GetComponent<CameraController> ();
		// Display and player are cast back from the integers SaveGame stored.
		cameraController.displayShown = (CameraController.Display)PlayerPrefs.GetInt ("cameraDisplayShown");
		cameraController.playerShown = (GameControlScript.Players)PlayerPrefs.GetInt ("cameraPlayerShown");

		// For the Free Agent Buy phases, display the free agent display.
		if (gameControlScript.gameState == GameControlScript.GameStates.FreeAgentBuy1 || gameControlScript.gameState == GameControlScript.GameStates.FreeAgentBuy2) {
			// A save made during FreeAgentBuy1 or FreeAgentBuy2 reopens on the free agent display
			// whatever display was stored, because this override comes after the stored value is
			// read and before RestoreCamera applies it.
			cameraController.displayShown = CameraController.Display.FreeAgent;
		}
		// RestoreCamera runs once both display fields hold their final values.
		cameraController.RestoreCamera ();

		////////////////////////////////////////////////////////////////////////////
		// Load main deck cards ////////////////////////////////////////////////////
		FreeAgentDeckController freeAgentDeckController = freeAgentDeck.GetComponent<FreeAgentDeckController> ();
		// The count is set first because the showing loop below uses it as its bound.
		freeAgentDeckController.cardCount = PlayerPrefs.GetInt ("freeAgentDeckCardCount");

		// Hide all of the main deck cards and place them in their original places.
		for (int q = 0; q < freeAgentDeckController.cards.Length; q++) {
			// The loop bound is cards.Length, so cards past the saved count are hidden too, and
			// only the first cardCount are shown again below.
			freeAgentDeckController.cards [q].GetComponent<FreeAgentDeckCardController> ().HideCard ();
		}
		 
		// Show the main deck cards to be showing and place them in their current places.
		for (int q = 0; q < freeAgentDeckController.cardCount; q++) {
			// Ids go into slots 0 to cardCount - 1 in saved order and are shown face down.
			freeAgentDeckController.cards [q].GetComponent<FreeAgentDeckCardController> ().cardId = PlayerPrefs.GetInt ("freeAgentDeckCard" + q);
			freeAgentDeckController.cards [q].GetComponent<FreeAgentDeckCardController> ().ShowBack ();
		}

		////////////////////////////////////////////////////////////////////////////
		// Load free agent buy deck cards //////////////////////////////////////////
	
		FreeAgentBuyDeckController freeAgentBuyDeckController = gameController.
			GetComponent<LayoutManager> ().GetFreeAgentBuyDeck ().GetComponent<FreeAgentBuyDeckController> ();

		// n counts slots read, not cards added, so it also advances past empty slots.
		int n = 0;
		bool freeAgentBuyDeckLoaded = false;
		// Reads until the first missing id, capped at maxHandSize so the loop cannot run past the
		// deck's capacity; an empty slot (0) is skipped. AddCard is used instead of setting slots
		// directly.
		while (!freeAgentBuyDeckLoaded && n < freeAgentBuyDeckController.maxHandSize) {
			// With maxHandSize 3 and saved ids 12, 0 and 7, the loop adds 12, skips the 0 slot,
			// adds 7 and stops when n reaches 3; had only index 0 been saved, index 1 would return
			// -1 and end the loop early.
			int restoredCardId = PlayerPrefs.GetInt ("freeAgentBuyDeckCard" + n, -1);
			if (restoredCardId > 0) {
				// Add the Free Agent card back to the Free Agent Buy Hand.
				freeAgentBuyDeckController.AddCard (restoredCardId);
			} else if (restoredCardId == -1) {
				freeAgentBuyDeckLoaded = true;
			}
			n++;
		}

		////////////////////////////////////////////////////////////////////////////
		// Load PurchasedPlayersDeckController /////////////////////////////////////
		PurchasedPlayersDeckController purchasedPlayersDeckController = purchasedPlayerDeck.GetComponent<PurchasedPlayersDeckController> ();
		// The purchased pile count and ids are written straight into the controller and its first
		// cardCount card slots, then each card is shown face up.
		purchasedPlayersDeckController.cardCount = PlayerPrefs.GetInt ("freeAgentPurchasedPlayerDeckCardCount");
		for (int q = 0; q < purchasedPlayersDeckController.cardCount; q++) {
			purchasedPlayersDeckController.cards [q].GetComponent<PurchasedPlayerDeckCardController> ().cardId =
				PlayerPrefs.GetInt ("freeAgentPurchasedPlayerDeckCard" + q);
			purchasedPlayersDeckController.cards [q].GetComponent<PurchasedPlayerDeckCardController> ().ShowFace ();
		}

		////////////////////////////////////////////////////////////////////////////
		// Load SentToMinorsDeckController /////////////////////////////////////////
		SentToMinorsDeckController sentToMinorsDeckController = sentToMinorsDeck.GetComponent<SentToMinorsDeckController> ();
		// Sent-to-minors cards come back the same way as purchased ones.
		sentToMinorsDeckController.cardCount = PlayerPrefs.GetInt ("freeAgentSentToMinorsDeckCardCount");
		for (int q = 0; q < sentToMinorsDeckController.cardCount; q++) {
			sentToMinorsDeckController.cards [q].GetComponent<SentToMinorsDeckCardController> ().cardId =
				PlayerPrefs.GetInt ("freeAgentSentToMinorsDeckCard" + q);
			sentToMinorsDeckController.cards [q].GetComponent<SentToMinorsDeckCardController> ().ShowFace ();
		}

		////////////////////////////////////////////////////////////////////////////
		// Load free agent cards ///////////////////////////////////////////////////
		// Load the free agents.
		FreeAgentHandController freeAgentHandController = gameController.
			GetComponent<LayoutManager> ().GetFreeAgentHand ().GetComponent<FreeAgentHandController> ();

		// The free agent hand count bounds the loop; cards are restored face up into slots 0 to
		// cardCount - 1.
		freeAgentHandController.cardCount = PlayerPrefs.GetInt ("freeAgentHandCardCount");
		for (int q = 0; q < freeAgentHandController.cardCount; q++) {
			freeAgentHandController.cards [q].GetComponent<FreeAgentHandCardController> ().cardId =
				PlayerPrefs.GetInt ("freeAgentHandCard" + q);
			freeAgentHandController.cards [q].GetComponent<FreeAgentHandCardController> ().ShowFace ();
		}

		// Restored after the free agent piles; it is a single integer on
		// FreeAgentBuyPointPromptController.
		gameController.GetComponent<FreeAgentBuyPointPromptController> ().pointsToSpend =
			PlayerPrefs.GetInt ("freeAgentPointsToSpend");

		////////////////////////////////////////////////////////////////////////////
		// Load Card Dictionary AppearedInGame /////////////////////////////////////

		CardDictionaryController cardDictionaryController = cardDictionary.GetComponent<CardDictionaryController> ();

		bool appearedInGameDone = false;
		// Starts at 1 to match SaveGame, which increments its counter before writing the first
		// key.
		int n2 = 1;
		while (!appearedInGameDone) {
			int restoredCardId = PlayerPrefs.GetInt ("cardAppearedInGame" + n2, -1);

			// Only -1 ends this loop, so any stored id, including 0, is passed to
			// SetAppearedInGame.
			if (restoredCardId != -1) {
				cardDictionaryController.SetAppearedInGame (restoredCardId, true);
			} else {
				appearedInGameDone = true;
			}

			n2++;
		}

		////////////////////////////////////////////////////////////////////////////
		// Load player 1 home plate pawns //////////////////////////////////////////

		HomePlatePawnController player1HomePlatePawnController = player1HomePlatePawns.GetComponent<HomePlatePawnController> ();
		// The count is restored before Show is called on pawns 0 to pawnCount - 1, with the speed
		// and hit type cast back from their saved integers.
		player1HomePlatePawnController.pawnCount = PlayerPrefs.GetInt ("player1HomePlatePawnsPawnCount");
		for (int w = 0; w < player1HomePlatePawnController.pawnCount; w++) {
			player1HomePlatePawnController.pawns [w].GetComponent<PawnController> ().Show (
				(CardController.Speed)PlayerPrefs.GetInt ("player1HomePlatePawnsPawnSpeed" + w), 
				(CardController.HitTypes)PlayerPrefs.GetInt ("player1HomePlatePawnsPawnHitType" + w)); 
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 1 first base  //////////////////////////////////////////
		PawnController player1FirstBasePawnController = player1FirstBasePawn.GetComponent<PawnController> ();
		// -1 here means no runner was saved on first base; otherwise the pawn is shown with the
		// saved speed and no hit type.
		int firstBasePawnSpeed = PlayerPrefs.GetInt ("player1FirstBasePawnSpeed", -1);
		if (firstBasePawnSpeed != -1) {
			player1FirstBasePawnController.Show ((CardController.Speed)firstBasePawnSpeed, CardController.HitTypes.None);
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 1 second base  //////////////////////////////////////////
		PawnController player1SecondBasePawnController = player1SecondBasePawn.GetComponent<PawnController> ();
		int secondBasePawnSpeed = PlayerPrefs.GetInt ("player1SecondBasePawnSpeed", -1);
		if (secondBasePawnSpeed != -1) {
			player1SecondBasePawnController.Show ((CardController.Speed)secondBasePawnSpeed, CardController.HitTypes.None);
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 1 third base  //////////////////////////////////////////
		PawnController player1ThirdBasePawnController = player1ThirdBasePawn.GetComponent<PawnController> ();
		int thirdBasePawnSpeed = PlayerPrefs.GetInt ("player1ThirdBasePawnSpeed", -1);
		if (thirdBasePawnSpeed != -1) {
			player1ThirdBasePawnController.Show ((CardController.Speed)thirdBasePawnSpeed, CardController.HitTypes.None);
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 1 score /////////////////////////////////////////////////
		ScoreIndicatorController player1ScoreIndicatorController = player1ScoreIndicator.GetComponent<ScoreIndicatorController> ();
		// SetScore is used rather than the score field, while games won below is assigned to its
		// field directly.
		player1ScoreIndicatorController.SetScore (PlayerPrefs.GetInt ("player1Score"));

		//////////////////////////////////////////////////////////////////////
		// Load player 1 games won /////////////////////////////////////////////////
		GamesWonIndicatorScript player1GamesWonIndicatorController = player1GamesWonIndicator.GetComponent<GamesWonIndicatorScript> ();
		player1GamesWonIndicatorController.gamesWon = PlayerPrefs.GetInt ("player1GamesWon");

		///////////////////////////////////////////////////////////////////
		// Load player1 hand ///////////////////////////////////////
		HandController player1HandController = gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<HandController> ();
		// The saved count is restored as is; the slot loop below does not derive it from the slots
		// it fills.
		player1HandController.cardCount = PlayerPrefs.GetInt ("player1HandCardCount");

		for (int a = 0; a < HandController.maxHandSize; a++) {
			// A slot with no key reads -1 and is left untouched; a found id activates the slot and
			// shows the card back.
			int cardId = PlayerPrefs.GetInt ("player1HandCard" + a, -1);
			if (cardId != -1) {
				player1HandController.cards [a].gameObject.SetActive (true);
				player1HandController.cards [a].GetComponent<HandCardController> ().cardId = cardId;
				player1HandController.cards [a].GetComponent<HandCardController> ().ShowBack ();
			}
		}

		// Only layouts whose hand carries a SmallScreenHandController get AdjustAFterSetup, and it
		// runs after the slot loop has filled the hand.
		if (gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> () != null) {
			gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player1).GetComponent<SmallScreenHandController> ().AdjustAFterSetup ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player1 discards ///////////////////////////////////////
		DiscardsController player1DiscardsController = player1Discards.GetComponent<DiscardsController> ();
		// Discard cards are activated, given their ids and shown face up, in slots 0 to cardCount
		// - 1.
		player1DiscardsController.cardCount = PlayerPrefs.GetInt ("player1DiscardsCardCount");

		for (int a = 0; a < player1DiscardsController.cardCount; a++) {
			DiscardsCardController player1DiscardsCardController = player1DiscardsController.cards [a].GetComponent<DiscardsCardController> ();
			player1DiscardsCardController.gameObject.SetActive (true);
			player1DiscardsCardController.cardId = PlayerPrefs.GetInt ("player1DiscardsCardId" + a);
			player1DiscardsCardController.ShowFace ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player1 deck ///////////////////////////////////////
		DeckController player1DeckController = player1Deck.GetComponent<DeckController> ();
		// The deck's team is restored with its cards; the cast must match the int cast in
		// SaveGame.
		player1DeckController.team = (CardController.Teams)PlayerPrefs.GetInt ("player1DeckTeam");
		player1DeckController.cardCount = PlayerPrefs.GetInt ("player1DeckCardCount");

		// Hide all of the deck cards and place them in their original places.
		for (int a = 0; a < DeckController.deckSize; a++) {
			// All deckSize cards are hidden first so that only the saved count is showing
			// afterwards; the loop below then activates slots 0 to cardCount - 1 and shows them
			// face down.
			player1DeckController.cards [a].GetComponent<DeckCardController> ().HideCard ();
		}

		for (int a = 0; a < player1DeckController.cardCount; a++) {
			DeckCardController player1DeckCardController = player1DeckController.cards [a].GetComponent<DeckCardController> ();
			player1DeckCardController.gameObject.SetActive (true);
			player1DeckCardController.cardId = PlayerPrefs.GetInt ("player1DeckCardId" + a);
			player1DeckCardController.ShowBack ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player1 on deck ///////////////////////////////////////
		OnDeckController player1OnDeckController = player1OnDeck.GetComponent<OnDeckController> ();
		// On-deck cards get their ids and are shown face down for slots 0 to cardCount - 1.
		player1OnDeckController.cardCount = PlayerPrefs.GetInt ("player1OnDeckCardCount");

		for (int a = 0; a < player1OnDeckController.cardCount; a++) {
			OnDeckCardController player1OnDeckCardController = player1OnDeckController.cards [a].GetComponent<OnDeckCardController> ();
			player1OnDeckCardController.cardId = PlayerPrefs.GetInt ("player1OnDeckCardId" + a);
			player1OnDeckCardController.ShowBack ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player1 dugout ///////////////////////////////////////
		DugoutController player1DugoutController = player1Dugout.GetComponent<DugoutController> ();
		// Dugout cards are shown face up, unlike deck and on-deck cards.
		player1DugoutController.cardCount = PlayerPrefs.GetInt ("player1DugoutCardCount");

		for (int a = 0; a < player1DugoutController.cardCount; a++) {
			DugoutCardController player1DugoutCardController = player1DugoutController.cards [a].GetComponent<DugoutCardController> ();
			player1DugoutCardController.cardId = PlayerPrefs.GetInt ("player1DugoutCardId" + a);
			player1DugoutCardController.ShowFace ();
		}

		////////////////////////////////////////////////////////////////////////////
		// Load player 2 home plate pawns //////////////////////////////////////////
		HomePlatePawnController player2HomePlatePawnController = player2HomePlatePawns.GetComponent<HomePlatePawnController> ();
		// Player 2 is restored with the same steps and key patterns as player 1.
		player2HomePlatePawnController.pawnCount = PlayerPrefs.GetInt ("player2HomePlatePawnsPawnCount");
		for (int w = 0; w < player2HomePlatePawnController.pawnCount; w++) {
			player2HomePlatePawnController.pawns [w].GetComponent<PawnController> ().Show (
				(CardController.Speed)PlayerPrefs.GetInt ("player2HomePlatePawnsPawnSpeed" + w), 
				(CardController.HitTypes)PlayerPrefs.GetInt ("player2HomePlatePawnsPawnHitType" + w)); 
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 2 first base  //////////////////////////////////////////
		PawnController player2FirstBasePawnController = player2FirstBasePawn.GetComponent<PawnController> ();
		// -1 again marks an empty base for player 2.
		int player2FirstBasePawnSpeed = PlayerPrefs.GetInt ("player2FirstBasePawnSpeed", -1);
		if (player2FirstBasePawnSpeed != -1) {
			player2FirstBasePawnController.Show ((CardController.Speed)player2FirstBasePawnSpeed, CardController.HitTypes.None);
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 2 second base  //////////////////////////////////////////
		PawnController player2SecondBasePawnController = player2SecondBasePawn.GetComponent<PawnController> ();
		int player2SecondBasePawnSpeed = PlayerPrefs.GetInt ("player2SecondBasePawnSpeed", -1);
		if (player2SecondBasePawnSpeed != -1) {
			player2SecondBasePawnController.Show ((CardController.Speed)player2SecondBasePawnSpeed, CardController.HitTypes.None);
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 2 third base  //////////////////////////////////////////
		PawnController player2ThirdBasePawnController = player2ThirdBasePawn.GetComponent<PawnController> ();
		int player2ThirdBasePawnSpeed = PlayerPrefs.GetInt ("player2ThirdBasePawnSpeed", -1);
		if (player2ThirdBasePawnSpeed != -1) {
			player2ThirdBasePawnController.Show ((CardController.Speed)player2ThirdBasePawnSpeed, CardController.HitTypes.None);
		}

		//////////////////////////////////////////////////////////////////////
		// Load player 2 score /////////////////////////////////////////////////
		ScoreIndicatorController player2ScoreIndicatorController = player2ScoreIndicator.GetComponent<ScoreIndicatorController> ();
		player2ScoreIndicatorController.SetScore (PlayerPrefs.GetInt ("player2Score"));

		//////////////////////////////////////////////////////////////////////
		// Load player 2 games won /////////////////////////////////////////////////
		GamesWonIndicatorScript player2GamesWonIndicatorController = player2GamesWonIndicator.GetComponent<GamesWonIndicatorScript> ();
		player2GamesWonIndicatorController.gamesWon = PlayerPrefs.GetInt ("player2GamesWon");

		///////////////////////////////////////////////////////////////////
		// Load player2 hand ///////////////////////////////////////
		HandController player2HandController = gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<HandController> ();
		// As for player 1, only slots that have a key are restored.
		player2HandController.cardCount = PlayerPrefs.GetInt ("player2HandCardCount");

		for (int a = 0; a < HandController.maxHandSize; a++) {
			int cardId = PlayerPrefs.GetInt ("player2HandCard" + a, -1);
			if (cardId != -1) {
				player2HandController.cards [a].gameObject.SetActive (true);
				player2HandController.cards [a].GetComponent<HandCardController> ().cardId = cardId;
				player2HandController.cards [a].GetComponent<HandCardController> ().ShowBack ();
			}
		}

		// Same small-screen adjustment as for player 1, after player 2's hand is filled.
		if (gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<SmallScreenHandController> () != null) {
			gameController.GetComponent<LayoutManager> ().GetHand (GameControlScript.Players.Player2).GetComponent<SmallScreenHandController> ().AdjustAFterSetup ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player2 discards ///////////////////////////////////////
		DiscardsController player2DiscardsController = player2Discards.GetComponent<DiscardsController> ();
		player2DiscardsController.cardCount = PlayerPrefs.GetInt ("player2DiscardsCardCount");

		for (int a = 0; a < player2DiscardsController.cardCount; a++) {
			DiscardsCardController player2DiscardsCardController = player2DiscardsController.cards [a].GetComponent<DiscardsCardController> ();
			player2DiscardsCardController.gameObject.SetActive (true);
			player2DiscardsCardController.cardId = PlayerPrefs.GetInt ("player2DiscardsCardId" + a);
			player2DiscardsCardController.ShowFace ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player2 deck ///////////////////////////////////////
		DeckController player2DeckController = player2Deck.GetComponent<DeckController> ();
		// Deck team and count for player 2; all deckSize cards are hidden before the saved ones
		// are shown.
		player2DeckController.team = (CardController.Teams)PlayerPrefs.GetInt ("player2DeckTeam");
		player2DeckController.cardCount = PlayerPrefs.GetInt ("player2DeckCardCount");

		// Hide all of the deck cards and place them in their original places.
		for (int a = 0; a < DeckController.deckSize; a++) {
			player2DeckController.cards [a].GetComponent<DeckCardController> ().HideCard ();
		}

		for (int a = 0; a < player2DeckController.cardCount; a++) {
			DeckCardController player2DeckCardController = player2DeckController.cards [a].GetComponent<DeckCardController> ();
			player2DeckCardController.gameObject.SetActive (true);
			player2DeckCardController.cardId = PlayerPrefs.GetInt ("player2DeckCardId" + a);
			player2DeckCardController.ShowBack ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player2 on deck ///////////////////////////////////////
		OnDeckController player2OnDeckController = player2OnDeck.GetComponent<OnDeckController> ();
		player2OnDeckController.cardCount = PlayerPrefs.GetInt ("player2OnDeckCardCount");

		for (int a = 0; a < player2OnDeckController.cardCount; a++) {
			OnDeckCardController player2OnDeckCardController = player2OnDeckController.cards [a].GetComponent<OnDeckCardController> ();
			player2OnDeckCardController.cardId = PlayerPrefs.GetInt ("player2OnDeckCardId" + a);
			player2OnDeckCardController.ShowBack ();
		}

		///////////////////////////////////////////////////////////////////
		// Load player2 dugout ///////////////////////////////////////
		DugoutController player2DugoutController = player2Dugout.GetComponent<DugoutController> ();
		player2DugoutController.cardCount = PlayerPrefs.GetInt ("player2DugoutCardCount");

		for (int a = 0; a < player2DugoutController.cardCount; a++) {
			DugoutCardController player2DugoutCardController = player2DugoutController.cards [a].GetComponent<DugoutCardController> ();
			player2DugoutCardController.cardId = PlayerPrefs.GetInt ("player2DugoutCardId" + a);
			player2DugoutCardController.ShowFace ();
		}

		////////////////////////////////////////////////////////////////////////////
		// Load players' season and world series scores ////////////////////////////
		for (int w = 0; w < 3; w++) {
			// A slot with no key becomes -1 here, unlike the plain GetInt calls above, which fall
			// back to 0.
			gameControlScript.player1SeasonScores [w] = PlayerPrefs.GetInt ("player1SeasonScores" + w, -1);
			gameControlScript.player2SeasonScores [w] = PlayerPrefs.GetInt ("player2SeasonScores" + w, -1);
		}
		for (int w = 0; w < 7; w++) {
			gameControlScript.player1WorldSeriesScores [w] = PlayerPrefs.GetInt ("player1WorldSeriesScores" + w, -1);
			gameControlScript.player2WorldSeriesScores [w] = PlayerPrefs.GetInt ("player2WorldSeriesScores" + w, -1);
		}

		// Called after activeTeam, the piles and the scores have all been restored.
		gameControlScript.ShowActiveTeamCards (true);

		// Both HUD boards adjust last, after hands, piles and scores hold their restored values.
		player1Hud.GetComponent<HUDOpponentBoard> ().Adjust ();
		player2Hud.GetComponent<HUDOpponentBoard> ().Adjust ();

	}

	/// <summary>
	/// Clears PlayerPrefs while keeping a few settings: audio volume, the rate-app prompt count,
	/// the fast-animation flag, purchased expansions and finished tutorial steps. It reads each of
	/// them first, calls PlayerPrefs.DeleteAll, then writes them back; it does not call
	/// PlayerPrefs.Save itself, so SaveGame and EraseSave flush afterwards. Any other key stored in
	/// PlayerPrefs is erased by every save unless it is read and restored here too.
	/// </summary>
	public void DeleteAll()
	{
		// Save the purchased settings.
		float originalVolume = PlayerPrefs.GetFloat ("audioVolume", 1f);
		// A volume that was never set reads as 1 and is then written back as 1, so after the first
		// save the key exists even if the player never changed it.
		int rateAppPoints = PlayerPrefs.GetInt ("rateAppPromptCount", 0);

		// Expansion keys, named by Purchaser, are read as integers with default 0 and rewritten as
		// 1 only when they were positive.
		int expansion1 = PlayerPrefs.GetInt (Purchaser.expansion1, 0);
		int expansion2 = PlayerPrefs.GetInt (Purchaser.expansion2, 0);

		// Each tutorial flag is read as a bool; a missing key reads 0 and is treated as not done.
		bool tutorial1Done = PlayerPrefs.GetInt ("tutorial1Done") == 0 ? false : true;
		bool tutorial2Done = PlayerPrefs.GetInt ("tutorial2Done") == 0 ? false : true;
		bool tutorial3Done = PlayerPrefs.GetInt ("tutorial3Done") == 0 ? false : true;
		bool tutorial4Done = PlayerPrefs.GetInt ("tutorial4Done") == 0 ? false : true;
		bool tutorial5Done = PlayerPrefs.GetInt ("tutorial5Done") == 0 ? false : true;
		bool tutorial6Done = PlayerPrefs.GetInt ("tutorial6Done") == 0 ? false : true;

		// Fast animations is written back as 1 or 0 in every case, unlike the expansion and
		// tutorial keys, which are only written when set.
		bool fastAnimations = PlayerPrefs.GetInt ("fastAnimations") == 0 ? false : true;

		// Removes every key, the game save and the settings alike; only what was read above
		// survives.
		PlayerPrefs.DeleteAll ();

		// Set the appropriate values back to the player prefs (volume, rate app points, and if fast animations).
		PlayerPrefs.SetFloat ("audioVolume", originalVolume);
		// The rate-app count is restored with its original value, 0 if it had never been set.
		PlayerPrefs.SetInt ("rateAppPromptCount", rateAppPoints);
		PlayerPrefs.SetInt ("fastAnimations", fastAnimations ? 1 : 0);

		// If the user purchased game expansions, save their settings.
		if (expansion1 > 0) {
			// An unpurchased expansion gets no key, so it reads as 0 later, just as before the
			// wipe.
			PlayerPrefs.SetInt (Purchaser.expansion1, 1);
		}
		if (expansion2 > 0) {
			PlayerPrefs.SetInt (Purchaser.expansion2, 1);
		}

		// If the user has finished any of the tutorial steps, save their settings.
		if (tutorial1Done || tutorial2Done || tutorial3Done || tutorial4Done || tutorial5Done || tutorial6Done) {
			// The outer check only skips the six writes when no step is done; each step that is
			// done is written back as 1, and the others are left without a key.
			if (tutorial1Done) {
				PlayerPrefs.SetInt ("tutorial1Done", 1);
			}

			if (tutorial2Done) {
				PlayerPrefs.SetInt ("tutorial2Done", 1);
			}

			if (tutorial3Done) {
				PlayerPrefs.SetInt ("tutorial3Done", 1);
			}

			if (tutorial4Done) {
				PlayerPrefs.SetInt ("tutorial4Done", 1);
			}

			if (tutorial5Done) {
				PlayerPrefs.SetInt ("tutorial5Done", 1);
			}

			if (tutorial6Done) {
				PlayerPrefs.SetInt ("tutorial6Done", 1);
			}
		}

	}

	/// <summary>
	/// Removes the saved game with the same preservation rules as the wipe in SaveGame and writes
	/// the result to disk at once, without saving anything new.
	/// </summary>
	public void EraseSave()
	{
		// The Save call after this writes the erase to disk now rather than leaving it to a later
		// flush.
		DeleteAll ();
		// Write changes to player prefs to disk.
		PlayerPrefs.Save ();
	}

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
