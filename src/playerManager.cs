/*
 * Holds one player's currencies, progression and per-run state as a Unity component, and links the
 * game manager, UI manager, tech tree, rune page and in-game workshop. Start reads PlayerPrefs and
 * finds its collaborators, then a short coroutine loads the saved JSON, recomputes derived values
 * in reInitializePlayer and refreshes the UI. During a run, onGameStart resets run state, and
 * placed runics feed updateKindsList, whose kind counts drive global stat bonuses and active
 * abilities. The calc* methods fold tech tree, kind, workshop, rune, special-item and relic
 * modifiers into runic stats and build display text alongside. Most resource changes go through
 * get/set/use methods that also push the new value to the UI, and savePlayerData writes the
 * persistent part back to disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Steamworks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class playerManager : MonoBehaviour
{
	/// <summary>
	/// Starts at 20, but onGameStart and onGameEnd overwrite it with the tech-tree-adjusted
	/// starting cash; useCash and canUseCash treat a requested amount of -1 as never affordable.
	/// </summary>
	public float cash = 20;	//player's hard currency that can be spawned different runics and used to do many other things.
	/// <summary>
	/// Base amount handed to ownedTechTree.calculateStartingCash each time a run's starting cash is
	/// computed.
	/// </summary>
	private float startingCash = 20;
	public float soul = 0;	//player's soft currency that is hard to gain and mainly used to restore health and summon boss.
	/// <summary>
	/// Indexed 0 to 4 in the same order as minesAquired; loadPlayerData replaces this array with
	/// the saved one, or with a zeroed five-entry array when the save has none.
	/// </summary>
	public float[] mines = new float[5]; //core materials that are mainly used to make runics stronger and make runics of higher star
	public GameObject gamemanager;
	public inGameWorkShop ingameworkshop;
	public uiManager ui;
	public gameManager gm;
	/// <summary>
	/// Non-generic list, so entries are cast to runic when enumerated; its Count is compared with
	/// the spec grid plus friendly grid total to decide whether another runic can be acquired.
	/// </summary>
	public ArrayList ownedRunics = new ArrayList(); //a list that stores runics that the player controls. Things like onstagerunics, shoprunics, library runics are not included in this list.
	public runic[] startRunics;	//a pool of runics that can be spawned by the player.
	public ArrayList onStageRunics = new ArrayList(); //a list that stores only runics that are on the map.
	/// <summary>
	/// Starting points that onGameStart clones before the tech tree adds to them, so these base
	/// arrays stay unchanged from one run to the next.
	/// </summary>
	private float[] baseBonusStatsFromTechtree = {0, 0, 0, 0, 0, 0}; //stats [attack, amor, health, range, attack speed, mana] from techtree
	private float[] baseStatsMultFromTechtree = { 1, 1, 1, 1, 1, 1 }; //stats multiplier [attack, amor, health, range, attack speed, mana] from techtree
	/// <summary>
	/// Recomputed in onGameStart; calc*Bonus methods add entry 0 to 5 of this array, and calc*Mult
	/// methods multiply by the matching entry of statsMultFromTechtree.
	/// </summary>
	private float[] bonusStatsFromTechtree = { 0, 0, 0, 0, 0, 0 }; //stats [attack, amor, health, range, attack speed, mana] from techtree
	private float[] statsMultFromTechtree = { 1, 1, 1, 1, 1, 1 }; //stats multiplier [attack, amor, health, range, attack speed, mana] from techtree
	public float wsBonusAttack;
	public float wsBonusAttackSpeed;
    /// <summary>
    /// calculateGlobalEffect clones this array before each kind adds to it, so kind bonuses from an
    /// earlier recalculation do not carry over.
    /// </summary>
    public float[] baseGlobalStatsFromKind = { 0, 0, 0, 0, 0, 0 };
    public float[] globalStatsFromKind = { 0, 0, 0, 0, 0, 0 }; //the stat bonus that applies to all runics due to kind system
    /// <summary>
    /// Maps kind ID to a per-run copy of the abstractKind, rebuilt from scratch by updateKindsList;
    /// lookups for an absent ID fall back to neutral values (0 bonus, 1 multiplier, 0 haste, 0
    /// level).
    /// </summary>
    public Hashtable kindsList = new Hashtable(); //the list of kinds that has been shown.
	/// <summary>
	/// Set by calculateGlobalEffect, which starts at 1 and lets each kind in kindsList transform
	/// the running value in turn.
	/// </summary>
	public float overHealMax = 1;	//the max overhaul multiplier that appiles to each unit's output.
	/// <summary>
	/// The canAfford* checks reject a requested amount at or above this cap (mine amounts only when
	/// strictly above); reInitializePlayer lifts it to infinity whenever it runs with inGame false,
	/// as it does during loading.
	/// </summary>
	public float readLimit = 10000f; //the high limit of the fortune that the player can have.
	public float baseReadAbility = 10000f; //base fortune
	public runicsAtlas theAtlas;
	public KnapsackPanel knapsackpanel;
	public runicsAtlas atlas;  //an atlas object where all runic data are stored.
	/// <summary>
	/// Set in onGameStart from ownedTechTree.getHastePerKind.
	/// </summary>
	public float hastePerAKindFromTechTree;
    /// <summary>
    /// Reset to 0 in onGameStart and recounted by updateKindsList as the number of kinds whose
    /// activated() is true.
    /// </summary>
    public int activatedKindCount;
    public techtreeManager ownedTechTree;  //an object that reflects the tech tree in game (whether a node is activated, name, description, etc.) 
    public runePage ownedRunePage;	//a runePage object that stores the buffs from runes equipped appliable to the current player
    
    public float score = 0;	//the current game's score the player has.
	/// <summary>
	/// Set to Time.time in onGameStart; calculateMDPS divides total damage by the time elapsed
	/// since this moment.
	/// </summary>
	public float gameStartTime;
    public float totalDamage = 0;	//the current game's total damage output by the player
    /// <summary>
    /// Static, so all instances share it; endOfSecond raises it through calculateMDPS, and
    /// onGameStart and onGameEnd set it back to 0.
    /// </summary>
    public static float maxDPS = 0;  //the highest DPS so far through the current game
	public List<abstractAbility> ownedAbilities; //a list of the player's skills which will be updated upon enter the game.
	public List<string> potentialAbilities; //a list of the player's skills which are possible through the game.

	public float elementVitality = 0; //the elemental vitality in a game. Runics such as WaterElementUnits, etc might influence this attribute.
    public float playerXP = 0; //the current player's xp.
    public int playerLevel = 1; //the current player's level.
    /// <summary>
    /// Loaded from the level table by setLevel; it becomes infinity at level 16, which stops setXP
    /// from levelling further.
    /// </summary>
    public float xpUntilUpgrade = 12;
	public int basePopulation = 3; //base population limitation of the player
	/// <summary>
	/// Compared with getMaxPopulation in hasSparePopulation; setCurrentPopulation refreshes the
	/// population display whenever it changes.
	/// </summary>
	public int currentPopulation ; //place hold value for the current population
	public GameObject playerXPBar; // the object that represents infomation about leveling of the player.
    //store the chance that different star level can be drawn from the library. Record in the format of [1, 2, 3, 4, 5] star in terms of percentage out of 100.
    public float[] drawChance = { 100, 0, 0, 0, 0 };
    public int numSpoils;  //records the number of random events of the Spoils
    public float soulsAquired;
    public float shardsAquired;
    /// <summary>
    /// getMines adds to this only for in-battle gains, and the total over all five entries is
    /// checked against a fixed threshold for an achievement.
    /// </summary>
    public float[] minesAquired = new float[] { 0, 0, 0, 0, 0 }; //the total of each resource aquired by the player in the current game in the format of [0-earth mine, 1-sea mine, 2-life mine, 3-air mine, 4-spirit mine]
	public bool unlockedRunes;
	public bool unlockedShards;
	public GameObject rune;	//rune display panel
	public float runeEnergy;
    /// <summary>
    /// Recomputed in reInitializePlayer from the rune buff at buffs[16], the tech tree efficiency
    /// and the special items' extra efficiency.
    /// </summary>
    public float miningEfficiency = 1;
    public float timeFlask;
	public float enemyShards;
    /// <summary>
    /// setRefreshCost clamps this at 0, and each successful shop refresh raises it by 1.
    /// </summary>
    public int refreshCost = 1; //the cost to refresh the shop
	public float baseSpoilsDropRate = 10f;
	/// <summary>
	/// Derived from baseSpoilsDropRate through the tech tree in reInitializePlayer.
	/// </summary>
	public float spoilsDropRate = 10f;
	public int extraSlotsUnlocked;
    public int spoilLevel = 1;
	public float runicUpgradeHaste = 1;
	public List<runeData> ownedRunes = new List<runeData>();
	public int numOfSpecRows = 1;
	/// <summary>
	/// Unix seconds of the last time flask grant; 0 or below means not started, and endOfSecond
	/// then stamps the current time instead of granting flasks.
	/// </summary>
	public long timeFlaskCollectedTime = -1;
    public long currTime = -1;
    /// <summary>
    /// Seconds per time flask; reInitializePlayer derives it from baseTimeFlaskTicks through the
    /// tech tree.
    /// </summary>
    public float timeFlaskTicks = 1200;
	public float baseTimeFlaskTicks = 1200;
	public bool unlockedTimeFlask;
    /// <summary>
    /// Sized 6 here, but loadPlayerData replaces it with a 16-entry array; the index is the
    /// difficulty, plus 6 in battle mode.
    /// </summary>
    public int[] maxWaves = new int[6];
    /// <summary>
    /// Best star count per difficulty slot, indexed like maxWaves; reInitializePlayer unlocks map i
    /// - 6 for each slot i from 7 upwards that holds at least one star.
    /// </summary>
    public int[] stars = new int[16];
    public int[] crystals = new int[5];
    public cardPanelManager cardPanel;
    public GameObject card;
    /// <summary>
    /// drawPile, hand and discardpile hold card data, while handCardEntities holds the card objects
    /// spawned for the hand; drawCard and disCard keep hand and handCardEntities in step.
    /// </summary>
    public cardgroup masterDeck = new cardgroup();
    public cardgroup drawPile = new cardgroup();
    public cardgroup hand = new cardgroup();
    public group<cardManager> handCardEntities = new group<cardManager>();
    public cardgroup discardpile = new cardgroup();
    public bool doneTutorial;
    public int tutorialState;
    public Toggle tutorialToggle;
    public int bonusAvaliable;
    public int enhancedBonusAvaliable;
    /// <summary>
    /// The default of 10 is replaced by 3 in onGameStart; setCraftingAvaliable never lets it fall
    /// below 0.
    /// </summary>
    public int craftingAvaliable = 10;
    /// <summary>
    /// Sorted, duplicate-free list of unlocked card pack indices into atlas.cardPackBonusPool; its
    /// length also sets how many stars getCurrentStars deducts.
    /// </summary>
    public int[] cardsBonuses = new int[0];
    public List<int> unlockedTier6 = new List<int>();
    public specialBonusItems playerSpecialBonusItems;
    /// <summary>
    /// Filled by reInitializePlayer with value 1 per buffed ability ID; refreshOwnedAbilities adds
    /// this value to the ability's level, and presence in abilitySpecialBuff sets its special buff
    /// flag.
    /// </summary>
    private Dictionary<string, int> abilityLevelBuff = new Dictionary<string, int>();
    private Dictionary<string, int> abilitySpecialBuff = new Dictionary<string, int>();
    public List<Bonus> inGameRelicBonusPool = new List<Bonus>();
    public List<relicBonus> collectedRelics = new List<relicBonus>();
    /// <summary>
    /// Indexes collectedRelics by relic ID for hasRelic and getRelic; collectNewRelic adds a relic
    /// to both only the first time its ID appears, and later copies add their xAmount to the stored
    /// one.
    /// </summary>
    public Dictionary<string, relicBonus> collectRelicsDict = new Dictionary<string, relicBonus>();
	/// <summary>
	/// Product of the tech tree soul multiplier and the special items' soulMult;
	/// getRewardMultiplier applies it to cash and soul rewards alike.
	/// </summary>
	public float plainSoulMult = 1;
	/// <summary>
	/// Static and overwritten both by loadPlayerData and by reInitializePlayer from the tech tree;
	/// onShopEnabled uses it to decide how many base facilities are visible.
	/// </summary>
	public static int miningAbility = 0;
	public bool unlockedMapSelecter;
    public int mapSelected;
    public List<int> mapsUnlocked;
	public deck playerDeck;
    public bulletEffect planbBBulletEffect = new bulletEffect(Color.yellow, 8f, null, bulletMoveType.moveTowards, false);
    public float[] bonusStatsMult = { 1, 1, 1, 1, 1, 1 };
	public int editPoint = 0;
	/// <summary>
	/// Taken from the tech tree in reInitializePlayer and added on top of the per-slot stars in
	/// getTotalStars.
	/// </summary>
	public int worldStars = 0;
	/// <summary>
	/// Eight slots each for levels and charges; loadPlayerData copies saved values in and pushes
	/// them into baseFacilities, and resetAllFacilityStatus copies them back before saving.
	/// </summary>
	public int[] facilityCharges = new int[8];
	public int[] facilityLevels = new int[8];
	public bool hasPlanB;
	public bool planBTriggered;
	public GameObject planBShockWave;
    /// <summary>
    /// Unix seconds of the last base charge collection; 0 or below makes endOfSecond grant a
    /// starting lump of charges.
    /// </summary>
    public long lastBaseCollectTime = -1;
	public float baseHomeTicks = 100f;
	public int bonusPopulationExpansion;
    /// <summary>
    /// Static; reInitializePlayer recomputes it from a base of 10 through the tech tree.
    /// </summary>
    public static int runeLevelBase = 10;
    public int extraMarks;
	public bool traditionalTowerDefender = true;
    public List<shopFacility> baseFacilities;
	public bool baseEnabled;
	public GameObject equipmentObject;
    public stats playerStats;
    /// <summary>
    /// Bit-field words of 30 achievements each; loadPlayerData falls back to a single zero word
    /// when the save has none.
    /// </summary>
    public int[] achievementData;
    /// <summary>
    /// Highest flat achievement number counted by calcCompletedAchievements, so numbers 0 to 18 are
    /// counted.
    /// </summary>
    public static int lastAchievement = 18;
    /// <summary>
    /// Recomputed in reInitializePlayer; getHasteBonus adds one haste per completed achievement.
    /// </summary>
    public int achievementCompleted;















    // Use this for initialization
    void Start () {

		// A stored tutorialState of 999 or more counts as finished; setTutorialState stores 1000
		// when the tutorial ends.
		doneTutorial = PlayerPrefs.GetInt("tutorialState", 0) >= 999;
        mapSelected = PlayerPrefs.GetInt("map", 0);
        playerLevel = 1;
		playerXP = 0;
		xpUntilUpgrade = 12;
        // atlas and theAtlas point to the same runicsAtlas component, and the class uses both
        // names.
        atlas = theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        ui = gamemanager.GetComponent<uiManager>();
        gm = gamemanager.GetComponent<gameManager>();
        // The coroutine runs only up to its first wait here, so the rest of Start runs before the
        // save file is read and before reInitializePlayer fills derived values.
        StartCoroutine(loadPlayerDataAfterDelay(0.01f));
        gameStartTime = 0f;
		// Appends the six ability instances once per Start; onGameStart resets these same objects
		// rather than recreating them.
		addAllPotentialAbilities();
		playerXPBar.SetActive(false);
		soulsAquired = 0;
		shardsAquired = 0;
		minesAquired = new float[5];

        // While the language selector is showing, the tutorial state is left untouched here;
        // decideTutorialState is public so it can be run afterwards.
        if (!gm.languageSelect.activeSelf) {
            decideTutorialState();
        }
    }

    /// <summary>
    /// An unfinished tutorial restarts at state 0; a finished one passes 1000, which
    /// setTutorialState treats as the end state and writes to PlayerPrefs.
    /// </summary>
    public void decideTutorialState() {

        if(!doneTutorial) {

            setTutorialState(0);
        } else {
            setTutorialState(1000);
        }
    }

    /// <summary>
    /// In STS mode the deck is six each of two fixed runics keyed with 0; otherwise it is six of
    /// every library runic keyed with 1. Each call replaces playerDeck entirely, and onGameStart
    /// calls it last.
    /// </summary>
    public void initializeDeck() {
        Dictionary<RunicDataKey, int> masterDeckData;
        if(gameManager.isSTSMode) {
            masterDeckData = new Dictionary<RunicDataKey, int>();
            masterDeckData.Add(new RunicDataKey("Vanguard", 0), 6);
            masterDeckData.Add(new RunicDataKey("Hunter", 0), 6);
            playerDeck = new deck(masterDeckData);
            return;
        } else {
            masterDeckData = new Dictionary<RunicDataKey, int>();
            foreach (runicData rd in theAtlas.library) {
                // Dictionary.Add throws if two library entries produce an equal RunicDataKey, so
                // library runicIDs must be distinct here.
                masterDeckData.Add(new RunicDataKey(rd.runicID, 1), 6);
            }
            playerDeck = new deck(masterDeckData);
        }
    }

    /// <summary>
    /// playerDeck is created by initializeDeck, so this needs a run to have started first.
    /// </summary>
    public void addRunicToDeck(runicData rd, int amount) {
        playerDeck.gainOrLostCard(rd, amount);
    }

	// Switch start scene to battle scene after short delay
	private IEnumerator loadPlayerDataAfterDelay(float time)
    {
		// Order matters: the save is loaded before reInitializePlayer so the loaded tech tree and
		// card bonuses are used, and runes are equipped after reInitializePlayer has set
		// extraSlotsUnlocked.
		yield return new WaitForSeconds(time);
        loadPlayerData();
		ownedTechTree.gameObject.SetActive(false);
        reInitializePlayer();
		// The game manager flag makes rune equipping happen once, whether this coroutine or
		// onGameStart reaches it first.
		if (!gm.hasRunePageInitialized) {
			gm.hasRunePageInitialized = true;
			updateEquippedRunes();
		}
        gm.shiftDifficulty(0);

        ui.updateAllInfo(this);
		ui.updateStarTotalDisplay(this, true);
	}

	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// Destroys the hand's card objects, then rebuilds the master deck as four copies each of the
    /// first two library runics (eight cards) and deep-copies it into the draw pile, so drawing
    /// leaves masterDeck untouched.
    /// </summary>
    public void resetCardGroups() {
        discardpile = new cardgroup();
        hand = new cardgroup();
        foreach(cardManager c in handCardEntities.GetAll()) {
            Destroy(c.gameObject);
        }
        handCardEntities = new group<cardManager>();
        masterDeck = new cardgroup();
        for(int r = 0; r < 4; r++) {
            carddata c1 = new runicCarddata(theAtlas.library[0], 0, 4);
            masterDeck.Add(c1);
            carddata c2 = new runicCarddata(theAtlas.library[1], 0, 4);
            masterDeck.Add(c2);
        }
        drawPile = utils.DeepCopy(masterDeck);



    }

	/// <summary>
	/// Counts, for each occupied friendly grid, every class and race kind of the placed runic,
	/// crediting a kind once per distinct runicID; two Hunters and one Vanguard sharing a kind give
	/// it a count of 2. It then levels each kind, counts activated ones, shows them, recomputes
	/// global effects and refreshes abilities.
	/// </summary>
	public void updateKindsList() {
        //create a fresh kindsList
        kindsList = new Hashtable();
		foreach (baseGrid bg in gm.friendlyGrids)
            {
				if (bg.placedObject != null)
                {
					runic target = bg.placedObject.GetComponent<runic>();
					// Objects on a grid without a runic component contribute no kinds.
					if (target != null)
                    {

						List<abstractKind> kindsOfTarget = target.getRunicClass();
						foreach (abstractKind ak in kindsOfTarget)
                        {
							string kindid = ak.kindID;
							// The uniqueRunicIDs set is what stops a second copy of the same runic
							// from raising the count again.
							if (kindsList.ContainsKey(kindid))
                            {
								abstractKind kindOnList = (abstractKind)kindsList[kindid];
								if (!kindOnList.uniqueRunicIDs.Contains(target.runicID))
									{
                                        kindOnList.incrementCount();
                                        kindOnList.uniqueRunicIDs.Add(target.runicID);
                                    }
                            } else
                            {
								// Counting happens on a copy with its own empty ID set, so the
								// kind objects returned by the runic are not incremented
								// themselves.
								abstractKind kindCopy = ak.makecopy();
								kindCopy.uniqueRunicIDs = new HashSet<string>();
								kindCopy.incrementCount();
								kindCopy.uniqueRunicIDs.Add(target.runicID);
								kindsList[kindid] = kindCopy;
                            }

                        }
						
						// Race kinds go into the same table as class kinds, so a class and a race
						// with the same kindID would share one entry and one count.
						List<abstractKind> kindsOfTargetRace = target.getRunicRace();
						foreach (abstractKind ak in kindsOfTargetRace)
						{
							string kindid = ak.kindID;
							if (kindsList.ContainsKey(kindid))
							{
								abstractKind kindOnList = (abstractKind)kindsList[kindid];
								if (!kindOnList.uniqueRunicIDs.Contains(target.runicID))
								{
									kindOnList.incrementCount();
									kindOnList.uniqueRunicIDs.Add(target.runicID);
								}
							}
							else
							{
								abstractKind kindCopy = ak.makecopy();
								kindCopy.uniqueRunicIDs = new HashSet<string>();
								kindCopy.incrementCount();
								kindCopy.uniqueRunicIDs.Add(target.runicID);
								kindsList[kindid] = kindCopy;
							}

						}

					}
				}
            }

        // Display Kind count on ui
        List<abstractKind> allkinds = new List<abstractKind>();
        // Hashtable.Add throws on a repeated key, so no two kinds may report AbilityBonusData with
        // the same abilityKey.
        Hashtable abilityDataByKey = new Hashtable();
        activatedKindCount = 0;
        foreach (string kindID in kindsList.Keys) {
            ((abstractKind)kindsList[kindID]).calculateKindLevel();
            allkinds.Add((abstractKind)kindsList[kindID]);
            if (((abstractKind)kindsList[kindID]).activated()) {
                activatedKindCount++;
            }
            AbilityBonusData abd = ((abstractKind)kindsList[kindID]).getCorrespondingAbilityData();
            if (abd != null) {
                abilityDataByKey.Add(abd.abilityKey, abd);
            }
        }
        ui.updateKindsDisplayer(allkinds);
        // Global effects and abilities are refreshed after every kind has been levelled, since
        // both read the finished kindsList.
        calculateGlobalEffect();
        refreshOwnedAbilities(abilityDataByKey);
    }

    /// <summary>
    /// Folds all kinds together: each kind receives the running overheal value (starting at 1) and
    /// the running stats array (starting from a clone of baseGlobalStatsFromKind) and returns the
    /// updated value for the next kind.
    /// </summary>
    public void calculateGlobalEffect() {
        float overHeal = 1;
        List<AbilityBonusData> allAbilityBonusData = new List<AbilityBonusData>();
        globalStatsFromKind = (float[])baseGlobalStatsFromKind.Clone();
        foreach (string kindID in kindsList.Keys) {
            abstractKind currKind = (abstractKind)kindsList[kindID];
            overHeal = currKind.calculateOverhealAmount(overHeal);
            if(currKind.getCorrespondingAbilityData() != null) {
                allAbilityBonusData.Add(currKind.getCorrespondingAbilityData());
            }
            globalStatsFromKind = currKind.calcGlobalStatsBonus(globalStatsFromKind);
        }
        // With no kinds on the board overHealMax returns to 1.
        overHealMax = overHeal;
    }

    // do things at the end of each wave 
    public void endOfWave() {
        //update the end of wave info to the ui
        getCash(gm.getRewardMultiplier(ownedRunePage.allRuneBuff.buffs[13], true) + ingameworkshop.getUpgradedCashPerWave());
        // Cash and soul per wave are each a rune buff base (buffs[13] and buffs[14]) run through
        // the game manager's reward multiplier, plus the workshop's per-wave amount; the save
        // afterwards passes inGame true, so reInitializePlayer skips its tech tree recalculation.
        getSoul(gm.getRewardMultiplier(ownedRunePage.allRuneBuff.buffs[14], false) + ingameworkshop.getUpgradedSoulPerWave());
        savePlayerData(true);
    }

    /// <summary>
    /// In STS mode a bonus is granted whenever waveNumber is a multiple of 3.
    /// </summary>
    public void waveBuffer() {
        if (gameManager.isSTSMode && waveManager.waveNumber % 3 == 0) {
            gainBonusAvaliable(1);
        }
    }

    /// <summary>
    /// In card mode every card left in hand goes to the discard pile at the end of a battle turn.
    /// </summary>
    public void endOfTurn() {
        if(gameManager.inBattle) {

            if(gameManager.isCardMode) {
                disCardHand();
            }
        }
    }

    /// <summary>
    /// In card mode each battle turn starts by drawing five cards and granting 12 cash.
    /// </summary>
    public void startOfTurn() {
        if(gameManager.inBattle) {
            if(gameManager.isCardMode) {
                drawCard(5);
                getCash(12);
            }
        }
    }

	/// <summary>
	/// In battle it updates max DPS, ticks active non-passive abilities and every kind, and adds 8
	/// element vitality while the ElementalAtlas relic is held. Outside battle it turns elapsed
	/// Unix seconds into base facility charges and time flasks, saves, and refreshes the flask
	/// display.
	/// </summary>
	public void endOfSecond() {
		if (gameManager.inBattle) {
			maxDPS = calculateMDPS();
			ui.updateMDPSInfo(maxDPS);
			foreach (abstractAbility aa in this.ownedAbilities) {
				// Passive abilities and abilities at level 0 are not ticked.
				if (aa.casttype != castType.passive && aa.skillLevel > 0) {
					aa.endOfSecond();
				}
			}
            foreach (abstractKind ak in this.kindsList.Values) {
                ak.endOfSecond();
            }
                if (hasRelic("ElementalAtlas")) {
                incrementElementVitality(8);
            }
        } else	{
            // Seconds since the Unix epoch in UTC, so elapsed time between calls is simple
            // subtraction.
            System.TimeSpan sinceEpoch = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
            currTime = System.Convert.ToInt64(sinceEpoch.TotalSeconds);
			if (baseEnabled) {
                // The first time the base runs, facility 0 gets a flat 250 charges and the clock
                // starts; after that it gains one charge per elapsed second.
                if (lastBaseCollectTime <= 0) {
                    lastBaseCollectTime = currTime;
					baseFacilities[0].gainCharges(250);
                } else {
                    int baseTicks = (int)(currTime - lastBaseCollectTime);
                    // The timestamp moves only once at least one whole second has passed, so
                    // fractions of a second are not lost between calls.
                    if (baseTicks != 0) {
                        baseFacilities[0].gainCharges(baseTicks);
                        lastBaseCollectTime = currTime;
                    }
                }
            }
            if (unlockedTimeFlask) {
                if (timeFlaskCollectedTime <= 0) {
                    timeFlaskCollectedTime = currTime;
                } else {
                    // Only whole flasks are granted. With 1200 ticks and 3000 seconds elapsed,
                    // flasksGained is 2 and the timestamp advances by 2400, so the remaining 600 seconds
                    // carry over to the next flask.
                    int flasksGained = (int)((currTime - timeFlaskCollectedTime) / timeFlaskTicks);
                    if (flasksGained != 0) {
                        getTimeFlask(flasksGained);
                        timeFlaskCollectedTime += (long)(flasksGained * timeFlaskTicks);
                    }
                }
            }
            // Outside battle this saves on every call, writing both JSON files each time.
            savePlayerData();
			ui.updateTimeFlaskInfo(this);
		}
	}

	public void onShopEnabled() {
		baseEnabled = true;
		// Shows facility i when i is at most miningAbility + 2, looking at no more than eight
		// facilities; with mining ability 1, facilities 0 to 3 are shown.
		for (int i = 0; i < Mathf.Min(baseFacilities.Count, 8); i++) {
			baseFacilities[i].gameObject.SetActive(getMiningAbility() + 2 >= i);
		}
	}

	public void getMines(int type, float amount, bool inBattle = true) {
		// Type -2 routes to cash, -1 to soul, and 0 to 4 to a mine; any other type is logged and
		// ignored. Mine amounts of zero or less change nothing.
		if (type < -2 || type > 4) {
			Debug.Log("Invalid mine type");
			return;
		} else if (type == -2) {
			getCash(amount);
			return;
		} else if (type == -1) {
			getSoul(amount);
			return;
		}

		if (amount > 0) {
            mines[type] += amount;
            ui.updateMinesInfo(mines);
			if (inBattle) {
                // Score for a mine gain is amount times (type + 1) times the wave, before
                // addScore's difficulty factor; 5 of type 2 on wave 4 gives 60.
                addScore(amount * (type + 1) * waveManager.waveNumber);
                minesAquired[type] += amount;
				float sum = 0;
				foreach (float ma in minesAquired) {
					sum += ma;
				}
				// The achievement is checked against the in-run total over all five mine types,
				// not against the current balances.
				if (sum >= 42323) {
					tryCompleteAchievement(14, 0);
				}
            }
        }
	}

	// New function used to grant player with cash ignoring its current value
	public void getCash(float amount) {
		// Negative amounts subtract with no floor, so cash can go below zero through this method.
		cash += amount;
		ui.updateCashInfo(cash);
	}

	public void setCash(float amount) {
		cash = amount;
		ui.updateCashInfo(cash);
	}

	// New function used to grant player with souls ignoring its current value
	public void getSoul(float amount, bool inBattle = true) {
		soul += amount;
        if (inBattle) {
            // Only gains flagged as in battle count toward the run's soulsAquired total.
            soulsAquired += amount;
        }
		ui.updateSoulInfo(soul);
	}

	public void getCrystal(int amount, int type) {
		// type must be 0 to 4, as there is no range check here, and the crystal display is not
		// refreshed.
		crystals[type] += amount;
	}

	// Use a specific amonut of souls, returns false if player doesn't have that much
	public bool useSoul(float amount) {
		// -1 is treated as a sentinel that can never be paid.
		if (amount == -1) {
			return false;
		}
		if (soul < amount) {
			return false;
		}

		soul -= amount;
		ui.updateSoulInfo(soul);
		return true;
	}

	public bool useCrystal(int amount, int type) {
		// Out-of-range crystal types are refused rather than indexing outside the array.
		if (type >= crystals.Length || type < 0) {
			return false;
		}
		if (crystals[type] < amount) {
			return false;
		}
		crystals[type] -= amount;
		return true;
	}

	public bool useCrystal(int[] amount) {
		if (amount.Length > 5) {
			print("error: invalid length");
			return false;
		}
		// Types are spent in order; when one cannot be paid, the types before it have already been
		// deducted, so canAffordCrystal should be checked first.
		for (int i = 0; i < amount.Length; i++) {
			if (!useCrystal(amount[i], i)) {
				print("warning: an affordable check should be done.");
				return false;
			}
		}
		return true;
	}

	public void getRuneEnergy(float amount) {
		// A gain is a set to the current value plus amount, so the display update lives only in
		// setRuneEnergy.
		setRuneEnergy(amount + runeEnergy);
	}

	public void setRuneEnergy(float amount) {
		runeEnergy = amount;
		ui.updateRuneEnergyInfo(runeEnergy);
	}

	public void getTimeFlask(float amount) {
		setTimeFlask(amount + timeFlask);
	}

	public void setTimeFlask(float amount) {
		timeFlask = amount;
		ui.updateTimeFlaskInfo(timeFlask);
	}

	public void getEnemyShards(float amount, bool inBattle = true) {
		// Spending passes a negative amount with inBattle false, so costs do not reduce
		// shardsAquired.
		setEnemyShards(amount + enemyShards);
        if (inBattle) {
            shardsAquired += amount;
        }
	}

    public void setEnemyShards(float amount) {
        enemyShards = amount;
        ui.updateEnemyFragmentInfo(enemyShards);
    }

    public void loseRune(runeData rd) {
        ownedRunes.Remove(rd);
        // The player is re-derived before saving, since rune buffs may depend on the removed rune.
        reInitializePlayer();
        savePlayerData();
    }

	// Use this function before any purchase, consume specific types and amount of resources. Returns false if player doesn't have enough
	public bool purchase(float soul, float[] mines, float timeFlask = 0, float enemyShard = 0) {
		// Every amount is checked before any is taken, so a refused purchase takes nothing.
		if (this.soul < soul || this.timeFlask < timeFlask || enemyShards < enemyShard) {
			return false;
		}
		// The mines argument must have at least as many entries as this.mines (five), or indexing
		// it throws.
		for (int i = 0; i < this.mines.Length; i++) {
			if (this.mines[i] < mines[i]) {
				return false;
			}
		}

		this.soul -= soul;
		ui.updateSoulInfo(this.soul);
		for (int i = 0; i < this.mines.Length; i++) {
			if (this.mines[i] < mines[i]) {
				ui.updateMinesInfo(this.mines);
				return false;
			}
			this.mines[i] -= mines[i];
		}
		ui.updateMinesInfo(this.mines);

		if (this.timeFlask < timeFlask) {
			return false;
		}
		// Flask and shard costs are applied as negative gains so their displays refresh; shards
		// pass inBattle false so the run's acquired total is untouched.
		getTimeFlask(-1 * timeFlask);



		if (enemyShards < enemyShard) {
			return false;
		}
		getEnemyShards(-1 * enemyShard, false);

		return true;
	}

	// Use this function to ask if player has sufficient amount of this resource, doesn't consume any
	public bool canAfford(float soul, float[] mines, float timeFlask = 0, float enemyShard = 0) {
		// Unlike purchase, this also refuses any amount at or above readLimit, and checks flask
		// and shard costs only when they are positive.
		if (this.soul < soul || readLimit <= soul) {
			return false;
		}

		for (int i = 0; i < this.mines.Length; i++) {
			// Mine amounts are refused only when strictly above readLimit, while soul amounts are
			// refused at readLimit itself.
			if (this.mines[i] < mines[i] || readLimit < mines[i]) {
				return false;
			}
		}

		if (timeFlask > 0 && !canAffordTimeFlask(timeFlask)) {
			return false;
		}

		if (enemyShard > 0 && !canAffordEnemyShard(enemyShard)) {
			return false;
		}

		return true;
	}

	public bool canAffordSoul(float soul) {
		if (this.soul < soul || readLimit <= soul) {
			return false;
		}
		return true;
	}

	public bool canAffordCrystal(int amount, int type) {
		// Out-of-range types count as unaffordable instead of throwing.
		if (type >= crystals.Length || type < 0) {
			return false;
		}
		if (crystals[type] < amount) {
			return false;
		}
		return true;
	}

	public bool canAffordCrystal(int[] amount) {
		// Each entry i is checked against crystal type i, so at most five entries are accepted.
		if (amount.Length > 5) {
			print("error: invalid length");
			return false;
		}
		for (int i = 0; i < amount.Length; i++) {
			if (!canAffordCrystal(amount[i], i)) {
				return false;
			}
		}
		return true;
	}

	public bool canAffordRuneEnergy(float energy) {
		// The flask, shard and mine checks below follow the same rule: the balance must cover the
		// amount and the amount must stay below readLimit.
		if (runeEnergy < energy || readLimit <= energy) {
			return false;
		}
		return true;
	}

	public bool canAffordTimeFlask(float flask) {
		if (timeFlask < flask || readLimit <= flask) {
			return false;
		}
		return true;
	}

	public bool canAffordEnemyShard(float shard) {
		if (enemyShards < shard || readLimit <= shard) {
			return false;
		}
		return true;
	}

	public bool canAffordMine(float mines, int mineType) {
		if (mineType >= this.mines.Length || mineType < 0) {
			return false;
		}
		if (this.mines[mineType] < mines || readLimit <= mines) {
			return false;
		}
		return true;
	}

	// New function to use cash without spending souls when purchasing things
	public bool useCash(float amount) {
		// -1 is a sentinel that can never be paid, matching useSoul.
		if (amount == -1) {
			return false;
		}
		if (cash >= amount) {
			cash -= amount;
			ui.updateCashInfo(cash);
			return true;
		} else {
			return false; 

		}

	}

	// Get cash required but not really using it
	public bool canUseCash(float amount) {
		// Same test as useCash without deducting anything.
		if (amount == -1) {
			return false;
		}
		if (cash >= amount) {
			return true;
		} else {
			return false;
		}

	}



	public float calculateStartingCash(float basestartingCash) {
		// The tech tree turns the base amount into the effective starting cash.
		return ownedTechTree.calculateStartingCash(basestartingCash);
	}

	public float calculateStartingCash() {
		// Unlike the overload above, this one also writes the result into cash.
		float initialCash = calculateStartingCash(startingCash);
		setCash(initialCash);
		return initialCash;
	}

	/// <summary>
	/// Resets per-run state in a fixed order: bonuses, relics, card groups, starting cash,
	/// tutorial, score, tech-tree stat arrays, starting runics, timing, knapsack, level and XP,
	/// population, refresh cost and spoils; then it re-derives the player, equips runes once,
	/// resets abilities and builds the deck.
	/// </summary>
	public void onGameStart() {
		traditionalTowerDefender = true;
		activatedKindCount = 0;
		setBonusAvaliable(playerSpecialBonusItems.startingBonuses);
		setEnhancedBonusAvaliable(0);
		setEditPoint(0);
		setCraftingAvaliable(3);
		setPlanB(playerSpecialBonusItems.unlockedPlanB);
		planBTriggered = false;
        // Relics are cleared by replacing both the list and the dictionary, so hasRelic and
        // getRelic report nothing from the previous run.
        collectedRelics = new List<relicBonus>();
        collectRelicsDict = new Dictionary<string, relicBonus>();
        if(gameManager.isCardMode) {
            // Card groups are rebuilt before the four opening cards are drawn from the fresh draw
            // pile.
            resetCardGroups();
            drawCard(4);
        }
        setCash(calculateStartingCash(startingCash));
        // Only a first-time player on difficulty 0 in battle mode enters tutorial state 3 with 20
        // extra cash; any other run marks the tutorial done for this session without writing
        // PlayerPrefs, and onGameEnd reads PlayerPrefs back.
        if(!doneTutorial) {
            if(gm.difficulty == 0 && gm.mode == gameMode.battle) {
                setTutorialState(3);
                getCash(20);
            } else {
                doneTutorial = true;
            }
        } else {
            doneTutorial = true;
        }

		cardPanel.gameObject.SetActive(gameManager.isCardMode);
		ingameworkshop.onGameStart();
		setScore(0);
		//reset stats from techtree

		bonusStatsFromTechtree = ownedTechTree.calcBonusStats((float[])baseBonusStatsFromTechtree.Clone());
		statsMultFromTechtree = ownedTechTree.calcStatsMult((float[])baseStatsMultFromTechtree.Clone());
		hastePerAKindFromTechTree = ownedTechTree.getHastePerKind();

		// acquire runics
		acquireStartingRunics();
        gameStartTime = Time.time;
		setTotalDamage(0);
        maxDPS = 0;

		knapsackpanel.removeAllItems();
		playerXPBar.SetActive(true);

		// setLevel(1) loads level 1's draw chances and XP requirement before XP is cleared.
		setLevel(1);	
		setXP(0);
		ui.updataPlayerXPandLevel(this);
		ui.updateStarTotalDisplay(this, false);
		setCurrentPopulation(0);
		// Starts at 2, the same value a boss kill restores the refresh cost to before relic
		// reductions.
		setRefreshCost(2);
		setSpoil(0);
		soulsAquired = 0;
		shardsAquired = 0;
		minesAquired = new float[5];
        // Called with inGame false, so the full tech-tree-based recalculation runs at the start of
        // each run.
        reInitializePlayer();
		if (!gm.hasRunePageInitialized) {
            print("t2");
			updateEquippedRunes();
			gm.hasRunePageInitialized = true;
		}

		foreach (abstractAbility aba in ownedAbilities) {
			aba.reset();
        }
		ui.updateCraftAvaliable(this);
        // Deck data is built last, after the tutorial and mode flags for this run are settled.
        initializeDeck();
    }

	public void receiveRune(runeData rd) {
        ownedRunes.Add(rd);
    }

	public void onGameEnd() {
        // Cash returns to the starting amount so the menu shows the value the next run will begin
        // with.
        setCash(calculateStartingCash(startingCash));
        setScore(0);
		setTotalDamage(0);
		playerXPBar.SetActive(false);
		maxDPS = 0;
		soulsAquired = 0;
		shardsAquired = 0;
		minesAquired = new float[5];
		// Records the wave reached as the best for this difficulty slot (difficulty plus 6 in
		// battle mode) before saving; difficulty 2 in battle writes maxWaves[8].
		int diff = gm.difficulty;
        if (gm.mode == gameMode.battle) {
            diff += 6;
        }
        maxWaves[diff] = Mathf.Max(maxWaves[diff], waveManager.waveNumber);
		savePlayerData();
		// Abilities are dropped to level 0 and deactivated so no effect carries into the menu.
		foreach (abstractAbility aba in ownedAbilities) {
			aba.skillLevel = 0;
			aba.onDisactivate();
		}
		// Restores the tutorial flag from PlayerPrefs, undoing the session-only value set in
		// onGameStart.
		doneTutorial = PlayerPrefs.GetInt("tutorialState", 0) >= 999;
		ui.updateStarTotalDisplay(this, true);
	}

    
    public void acquireStartingRunics()
    {
        // The startRunics[0] template's ID and flag are changed before each Instantiate so the
        // copy starts as that runic; the template keeps the last ID set afterwards.
        startRunics[0].runicID = "Hunter";
        startRunics[0].inShopOrLibrary = false;
		runic initializedRunic = Instantiate(startRunics[0], new Vector3(-25, 5, -0.2f), Quaternion.identity);
		initializedRunic.star = 1;
		initializedRunic.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
		// The runic is moved onto the first free spec grid, or failing that a friendly grid.
		acceptByProperGrid(initializedRunic);
		ownedRunics.Add(initializedRunic);

		startRunics[0].runicID = "Vanguard";
        startRunics[0].inShopOrLibrary = false;
		initializedRunic = Instantiate(startRunics[0], new Vector3(-25, 5, -0.2f), Quaternion.identity);
		initializedRunic.star = 1;
		initializedRunic.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
		acceptByProperGrid(initializedRunic);
		ownedRunics.Add(initializedRunic);
	}

	public bool acquireRunic(runic r) {
        // Refuses when there is no room for another runic (checkCanAcquire with no argument).
        if (!checkCanAcquire()) {
            return false;
        }
        r.inShopOrLibrary = false;
        if(r.star != 1) {
        // Score for a runic above one star is (tier + star) raised to star, times the wave, before
        // the difficulty factor; tier 2 at 2 stars on wave 5 gives 16 × 5 = 80.
        addScore(Mathf.Pow(r.tier + r.star, r.star) * waveManager.waveNumber);
        }
        ownedRunics.Add(r);
        return true;
    }

    public bool acquireRunic(string runicID, int stars = 0) {
        // The template is changed in place and then cloned, so the template keeps this ID and star
        // afterwards.
        startRunics[0].runicID = runicID;
        startRunics[0].inShopOrLibrary = false;
        startRunics[0].star = stars;
        runic target = Instantiate(startRunics[0], new Vector3(-25, 5, -0.2f), Quaternion.identity);
        target.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
        // checkCanAcquire(target) runs findEquivalents, which may merge owned copies into target
        // and sets starupAcquired; when it refuses, the runic is parked on special grid 0 and the
        // call still returns true.
        if (!checkCanAcquire(target)) {
            gm.specialGrids[0].acceptObject(target);
            return true;
        }
        ownedRunics.Add(target);
        // After a merge the star is set to 2, then raised by one for each further merge that
        // findEquivalents finds.
        if(starupAcquired) {
            int star = 2;
            while(findEquivalents(target)) {
                star++;
            }
            target.star = star;

            starupAcquired = false;
        }
        acceptByProperGrid(target);
        return true;
    }

    /// <summary>
    /// Each pick comes from a uniformly chosen tier 1 to 5 (integer Random.Range excludes 6) or,
    /// with kindSpecify, from that kind's runics below tier 6; each pick is spawned at one star
    /// through acquireRunic. An empty pool logs an error and returns the picks made so far.
    /// </summary>
    public List<runicData> acquireRandomRunic(int amount, string kindSpecify = "") {
        List<runicData> toReturn = new List<runicData>();
        for (int i = 0; i < amount; i++) {
            List<runicData> pool = new List<runicData>();
            if(kindSpecify == "") {
                int tier = UnityEngine.Random.Range(1, 6);
                if(tier > 5) {
                    Debug.LogError("error: has tier > 5");
                    return toReturn;
                }
                pool = theAtlas.runicLibraryByTier[tier - 1];
            } else {
                foreach(runicData rd in runicsAtlas.getAllRunicsOfAKind(kindSpecify)) {
                    if(rd.tier < 6) {
                        pool.Add(rd);
                    }
                }
            }
            if(pool.Count == 0) {
                Debug.LogError("error: pool size is 0.");
                return toReturn;
            }
            int index = UnityEngine.Random.Range(0, pool.Count);
            runicData picked = pool[index];
            picked.star = 1;
            toReturn.Add(picked);
            acquireRunic(picked.runicID, 1);

        }
        return toReturn;
    }
	
    public bool checkCanAcquire(string runicID) {
        // Refuses only when no matching pair of one-star copies is found and the runic count
        // already fills all spec and friendly grids; a successful findEquivalents here destroys
        // the matched pair.
        if(!findEquivalents(runicID, 1) && ownedRunics.Count >= gm.specGrids.Length + gm.friendlyGrids.Count) {
            return false;
        }
        return true;
    }

	//this function checks if the player is able to acquire the desire runic, it checks whether there is an equivalent in player's current owned runic list, as well as there is space for new runic
    public bool checkCanAcquire(runic r) {
        // findEquivalents runs first and may merge owned copies into r; only when nothing merges
        // does the capacity check apply, and on success r.resetStarsByStar is called.
        if(!findEquivalents(r) && !checkCanAcquire()) {
            return false;
        }
        r.resetStarsByStar();
        return true;
    }

    public bool checkCanAcquire() {
        // specGrids.Length counts every cell of the 2D array; with a 1×6 spec grid, 9 friendly
        // grids and 15 owned runics, acquisition is refused.
        if (ownedRunics.Count >= gm.specGrids.Length + gm.friendlyGrids.Count) {
            return false;
        }
        // Below the grid total, acquisition still needs either population room or an empty spec
        // grid.
        return (hasSparePopulation() || hasSpareSpec());
    }

    public bool hasSpareSpec() {
        baseGrid[,] current = gm.specGrids;

        // GetUpperBound is the last valid index, hence the inclusive loop bounds.
        int length1 = current.GetUpperBound(0);
        int length2 = current.GetUpperBound(1);

        for (int i = current.GetLowerBound(0); i <= length1; i++) {
            for (int j = current.GetLowerBound(1); j <= length2; j++) {
                if (current[i, j].placedObject == null) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Prefers the first empty spec grid in row-major order, then the first empty friendly grid;
    /// returns false and leaves the runic unplaced when all are occupied.
    /// </summary>
    public bool acceptByProperGrid(runic r) {
        //if there is addition spce
        for (int i = 0; i < gm.specGrids.GetLength(0); i++) {
            for (int j = 0; j < gm.specGrids.GetLength(1); j++) {
                if (gm.specGrids[i, j].placedObject == null) {
                    gm.specGrids[i, j].acceptObject(r);
                    return true;
                }
            }
        }
        foreach (baseGrid bg in gm.friendlyGrids) {
            if (bg.GetComponent<baseGrid>().placedObject == null) {
                bg.GetComponent<baseGrid>().acceptObject(r);
                return true;
            }
        }
        return false;
    }

    // Make runic units update their status
    public void updateRunicStats() {
		// collectNewRelic calls this so every owned runic recomputes its base stats with the new
		// relic totals.
		foreach (runic r in ownedRunics) {
			r.resetBaseStats();
		}
	}

	#region property basis
	//this function returns the modified probability that a runic will use its special attack

	public Tuple<float[], string[]> calcSpecialAttackChance(float[] chance, string[] kinds) {
		// labels has a single entry, so only the first label from each kind's result is kept.
		string[] labels = new string[] { ""};
		foreach (string kind in kinds) {
			if (kindsList.ContainsKey(kind)) {
				Tuple<float[], string[]> kindResult = ((abstractKind)kindsList[kind]).calcSpecialAttackChance(chance);
				chance = kindResult.Item1;
				for (int i = 0; i < labels.Length; i++) {
					labels[i] += kindResult.Item2[i];
				}
			}
		}
		float buffValue = ownedRunePage.allRuneBuff.buffs[2];
		if (buffValue != 0) {
			chance[0] += buffValue;
			labels[0] += "+ " + tempUtilsToStr(buffValue) + "% " + runicsAtlas.UITextAtlas[99] + "\n";
		}
		buffValue = 0;
		if (hasRelic("FireTotem")) {
			buffValue += 5;
		}
		if (buffValue != 0) {
			chance[0] += buffValue;
			labels[0] += "+ " + tempUtilsToStr(buffValue) + "% " + runicsAtlas.UITextAtlas[97] + "\n";
		}
		return new Tuple<float[], string[]> (chance, labels);
	}

	/// <summary>
	/// Same pattern as calcSpecialAttackChance, using rune buffs[3] and no relic term.
	/// </summary>
	public Tuple<float[], string[]> calcSpecialAttackFactor(float[] factor, string[] kinds) {
		string[] labels = new string[] { "" };
		foreach (string kind in kinds) {
			if (kindsList.ContainsKey(kind)) {
				Tuple<float[], string[]> kindResult = ((abstractKind)kindsList[kind]).calcSpecialAttackFactor(factor);
				factor = kindResult.Item1;
				for (int i = 0; i < labels.Length; i++) {
					labels[i] += kindResult.Item2[i];
				}
			}
		}
		float buffValue = ownedRunePage.allRuneBuff.buffs[3];
		if (buffValue != 0) {
			factor[0] += buffValue;
			labels[0] += "+ " + tempUtilsToStr(buffValue) + "% " + runicsAtlas.UITextAtlas[99] + "\n";
		}
		return new Tuple<float[], string[]> (factor, labels);
	}

	/// <summary>
	/// Flat attack adds tech tree, global kind, each listed kind, and every relic's stat bonus
	/// times its stack count; each non-zero source adds a "+ value label" line to the text. A base
	/// of 10 with tech tree 2 and one relic giving 1 at xAmount 3 returns 15.
	/// </summary>
	public Tuple<float, string> calcAttackBonus(float attack, string[] kinds) {
		float bonus = 0;
		float newAmount = attack;

		bonus = bonusStatsFromTechtree[0];
		string text = "";
		if (bonus != 0) {
			newAmount += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}
		
		bonus = globalStatsFromKind[0];
		if (bonus != 0) {
			newAmount += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[95] + "\n";
		}
		
		bonus = 0;
		foreach (string kind in kinds) {
			bonus += getStatsBonusFromKind(kind, 0);
		}
		if (bonus != 0) {
			newAmount += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		bonus = 0;
		foreach (relicBonus rb in collectedRelics) {
			bonus += rb.getStatsBonus(0) * rb.xAmount;
		}
		if (bonus != 0) {
			newAmount += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[97] + "\n";
		}

		return new Tuple<float, string> (newAmount, text);
	}

	/// <summary>
	/// Multiplies in tech tree, listed kinds, workshop, rune buffs[0] as a percentage, special
	/// items, and the relic factors; a rune buff of 20 with every other source neutral turns 1 into
	/// 1.2.
	/// </summary>
	public Tuple<float, string> calcAttackMult(float mult, string[] kinds, string runicID = "") {
		float newMult = mult;
		float factor = statsMultFromTechtree[0];

		string text = "";
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}

		factor = 1;
		foreach (string kind in kinds) {
			factor *= getStatsMultFromKind(kind, 0);
		}
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		factor = ingameworkshop.getUpgradedAttack();
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[98] + "\n";
		}

		// Rune buffs are stored as percentages, so 20 becomes a factor of 1.2.
		factor =  1 + ownedRunePage.allRuneBuff.buffs[0] / 100f;
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[99] + "\n";
		}

		factor = playerSpecialBonusItems.statsMult[0];
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[100] + "\n";
		}

		factor = 1;
		// The Transcendent multiplies only the runic whose ID matches the relic's stored string,
		// while EnergyNull applies to every runic.
		relicBonus rb = getRelic("The Transcendent");
		if (rb != null && rb.stringRecord == runicID) {
			factor *= rb.xAmount;
		}
		relicBonus rb2 = gm.playermanager.getRelic("EnergyNull");
		if (rb2 != null) {
			factor *= rb2.xAmount;
		}
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[97] + "\n";
		}

		return new Tuple<float, string> (newMult, text);
	}

	/// <summary>
	/// Same sources and labels as calcAttackBonus, using stat index 1.
	/// </summary>
	public Tuple<float, string> calcArmorBonus(float armor, string[] kinds) {
		string text = "";
		float newAmor = armor;
		float bonus = bonusStatsFromTechtree[1];
		if (bonus != 0) {
			newAmor += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}
		
		bonus = globalStatsFromKind[1];
		if (bonus != 0) {
			newAmor += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[95] + "\n";
		}
		
		bonus = 0;
		foreach (string kind in kinds) {
			bonus += getStatsBonusFromKind(kind, 1);
		}
		if (bonus != 0) {
			newAmor += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		bonus = 0;
		foreach (relicBonus rb in collectedRelics) {
			bonus += rb.getStatsBonus(1) * rb.xAmount;
		}
		if (bonus != 0) {
			newAmor += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[97] + "\n";
		}

		return new Tuple<float, string> (newAmor, text);
	}

	/// <summary>
	/// Same chain as calcAttackMult, using rune buffs[7] and no relic factors.
	/// </summary>
	public Tuple<float, string> calcArmorMult(float mult, string[] kinds) {
		string text = "";
		float newMult = mult;
		float factor = statsMultFromTechtree[1];
		if(factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}
		factor = 1;
		foreach (string kind in kinds) {
			factor *= getStatsMultFromKind(kind, 1);
		}
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		factor = ingameworkshop.getUpgradedArmor();
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[98] + "\n";
		}

		factor = 1 + ownedRunePage.allRuneBuff.buffs[7] / 100f;
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[99] + "\n";
		}

		factor = playerSpecialBonusItems.statsMult[1];
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[100] + "\n";
		}

		return new Tuple<float, string> (newMult, text);
	}

	/// <summary>
	/// Same flat sources as the attack bonus but with no breakdown text.
	/// </summary>
	public float calcHealthBonus(float health, string[] kinds) {
		float newHealth = health + bonusStatsFromTechtree[2] + globalStatsFromKind[2];
		foreach (string kind in kinds) {
			newHealth += getStatsBonusFromKind(kind, 2);
		}
		foreach (relicBonus rb in collectedRelics) {
			newHealth += rb.getStatsBonus(2) * rb.xAmount;
		}
		return newHealth;
	}

	/// <summary>
	/// No breakdown text; ContainerNull cuts the multiplier to 34% and MatterNull multiplies by its
	/// stack amount. Rune buffs[6] of 50 with ContainerNull gives 1.5 × 0.34 = 0.51.
	/// </summary>
	public float calcHealthMult(float mult, string[] kinds) {
		float newHealth = mult * statsMultFromTechtree[2];
		foreach (string kind in kinds) {
			newHealth *= getStatsMultFromKind(kind, 2);
		}
		newHealth *= ingameworkshop.getUpgradedHealth();
		newHealth *= 1 + ownedRunePage.allRuneBuff.buffs[6] / 100f;
		newHealth *= playerSpecialBonusItems.statsMult[2];
		if (hasRelic("ContainerNull")) {
			newHealth *= 0.34f;
		}
		relicBonus rb = gm.playermanager.getRelic("MatterNull");
		if (rb != null) {
			newHealth *= rb.xAmount;
		}
		return newHealth;
	}

	/// <summary>
	/// Same sources and labels as calcAttackBonus, using stat index 3.
	/// </summary>
	public Tuple<float, string> calcRangeBonus(float range, string[] kinds) {
		string text = "";
		float newRange = range;
		float bonus = bonusStatsFromTechtree[3];
		if (bonus != 0) {
			newRange += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}

		bonus = globalStatsFromKind[3];
		if (bonus != 0) {
			newRange += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[95] + "\n";
		}

		bonus = 0;
		foreach (string kind in kinds) {
			bonus += getStatsBonusFromKind(kind, 3);
		}
		if (bonus != 0) {
			newRange += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		bonus = 0;
		foreach (relicBonus rb in collectedRelics) {
			bonus += rb.getStatsBonus(3) * rb.xAmount;
		}
		if (bonus != 0) {
			newRange += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[97] + "\n";
		}

		return new Tuple<float, string> (newRange, text);
	}

	/// <summary>
	/// Like calcAttackMult but with rune buffs[4], no workshop factor and no relic factors.
	/// </summary>
	public Tuple<float, string> calcRangeMult(float mult, string[] kinds) {
		string text = "";
		float newMult = mult;
		float factor = statsMultFromTechtree[3];
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}


		factor = 1;
		foreach (string kind in kinds) {
			factor *= getStatsMultFromKind(kind, 3);
		}
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		factor = 1 + ownedRunePage.allRuneBuff.buffs[4] / 100f;
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[99] + "\n";
		}

		factor = playerSpecialBonusItems.statsMult[3];
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[100] + "\n";
		}

		return new Tuple<float, string> (newMult, text);
	}

	/// <summary>
	/// Tech tree, global kind and per-kind sources only; relics add no attack speed.
	/// </summary>
	public Tuple<float, string> calcAttackSpeedBonus(float attackSpeed, string[] kinds) {
		string text = "";
		float newAttackSpeed = attackSpeed;
		float bonus = bonusStatsFromTechtree[4];
		if (bonus != 0) {
			newAttackSpeed += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}

		bonus = globalStatsFromKind[4];
		if (bonus != 0) {
			newAttackSpeed += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[95] + "\n";
		}

		bonus = 0;
		foreach (string kind in kinds) {
			bonus += getStatsBonusFromKind(kind, 4);
		}
		if (bonus != 0) {
			newAttackSpeed += bonus;
			text += "+ " + tempUtilsToStr(bonus) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}
		return new Tuple<float, string> (newAttackSpeed, text);
	}

	/// <summary>
	/// Tech tree, kinds, workshop and rune buffs[1]; special items and relics do not scale attack
	/// speed.
	/// </summary>
	public Tuple<float, string> calcAttackSpeedMult(float mult, string[] kinds) {
		string text = "";
		float newMult = mult;
		float factor = statsMultFromTechtree[4];
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[94] + "\n";
		}

		factor = 1;
		foreach (string kind in kinds) {
			factor *= getStatsMultFromKind(kind, 4);
		}
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[96] + "\n";
		}

		factor = ingameworkshop.getUpgradedAttackSpeed();
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[98] + "\n";
		}

		factor = 1 + ownedRunePage.allRuneBuff.buffs[1] / 100f;
		if (factor != 1) {
			newMult *= factor;
			text += "* " + tempUtilsToStr(factor) + " " + runicsAtlas.UITextAtlas[99] + "\n";
		}
		return new Tuple<float, string> (newMult, text);
	}

	/// <summary>
	/// Tech tree, global kind and per-kind sources only.
	/// </summary>
	public float calcManaBonus(float mana, string[] kinds) {
		float newMana = mana + bonusStatsFromTechtree[5];
		newMana += globalStatsFromKind[5];
		foreach (string kind in kinds) {
			newMana += getStatsBonusFromKind(kind, 5);
		}
		return newMana;
	}
    #endregion

	// Helper method for startup an equivalent finding.
	public bool starupAcquired;
	/// <summary>
	/// When r.canMergeBy2 is true, one match is enough: r absorbs its XP and gains a star.
	/// Otherwise a second match is needed, and both matches are removed from ownedRunics and
	/// absorbed. After either merge the search repeats with r's raised star until nothing more
	/// merges.
	/// </summary>
	public bool findEquivalents(runic r)
    {
		// Each call, the nested ones included, clears starupAcquired before searching.
		starupAcquired = false;
        runic firstFind = null;
        foreach (runic target in ownedRunics)
        {
            if (target.isEquivalent(r))
            {
                if (firstFind == null)
                {
                    firstFind = target;
                    if(!r.canMergeBy2()) { //to prevent the condition where there are multiple runics with the same ID but at different stars
                        continue;
                    }
                    r.absorbXP(firstFind, 1, true);
                    starupAcquired = true;
                    r.star += 1;
                    r.starUped = true;
                    while (findEquivalents(r));
                    return true;
                }
                // ownedRunics is changed only right before returning, so the enumeration that
                // found these matches is never resumed afterwards.
                ownedRunics.Remove(firstFind);
				r.absorbXP(firstFind, 1, true);
				ownedRunics.Remove(target);
				r.absorbXP(target, 1, true);
				starupAcquired = true;
                r.star += 1;
                r.starUped = true;
                while (findEquivalents(r));
                return true;
            }
        }
        return false;

    }


    /// <summary>
    /// On finding a second match, both copies are removed from ownedRunics, released from their
    /// grids and destroyed, and starupAcquired is set; no higher-star runic is created here.
    /// </summary>
    public bool findEquivalents(string runicID, int star) {
        runic firstFind = null;
        foreach (runic target in ownedRunics)
        {
            if (target.isEquivalent(runicID, star))
            {
                if (firstFind == null)
                {
                    firstFind = target;
                }
                else
                {

                    ownedRunics.Remove(firstFind);
                    firstFind.placedgrid.loseObject(firstFind);
                    Destroy(firstFind.gameObject);
                    ownedRunics.Remove(target); 
                    target.placedgrid.loseObject(target);
                    Destroy(target.gameObject);

                    starupAcquired = true;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The slot is the difficulty plus 6 in battle mode; the star count and display change only on
    /// improvement, but the data is saved on every call.
    /// </summary>
    public void getStar(int difficulty, int starCount, bool isBattleMode) {
        if (isBattleMode) {
            difficulty += 6;
        }
        if(stars[difficulty] < starCount) {
            ui.updateStars(stars[difficulty], starCount);
            stars[difficulty] = starCount;
            ui.updateStarTotalDisplay(this, false); 
        }
        savePlayerData();
    }

    /// <summary>
    /// Prefers the persistent-data copy, then the streaming-assets copy, else defaults. Arrays are
    /// copied element by element into fixed sizes (5 crystals, 16 wave and star slots, 8 facility
    /// slots), so longer saved arrays are truncated and shorter ones leave zeros.
    /// </summary>
    public void loadPlayerData() {
        string persistentFilePath = Application.persistentDataPath + "/playerData.json";
        string streamingFilePath = Application.streamingAssetsPath + "/playerData.json";
        playerData data = null;
        if (System.IO.File.Exists(persistentFilePath)) {
            data = JsonUtility.FromJson<playerData>(utils.ReadJsonData("playerData.json", Application.persistentDataPath + "/"));
        } else if (System.IO.File.Exists(streamingFilePath)) {
            data = JsonUtility.FromJson<playerData>(utils.ReadJsonData("playerData.json", ""));
        } else {
            data = new playerData();
        }
        // Saved mines are taken as is, without resizing to five entries.
        if (data.mines != null) {
            mines = data.mines;
        } else {
            mines = new float[5];
        }
        soul = data.souls;
        miningAbility = data.miningAbility;
        if (data.ownedRunes != null) {
            ownedRunes = data.ownedRunes;
        } else {
            ownedRunes = new List<runeData>();
        }
        runeEnergy = data.runeEnergy;
        timeFlask = data.timeFlask;
        enemyShards = data.enemyShards;
        timeFlaskCollectedTime = data.lastTimeFlaskCollection;
        lastBaseCollectTime = data.lastBaseCollectTime;
        crystals = new int[5];
        if (data.crystals != null) {
            for (int i = 0; i < Mathf.Min(data.crystals.Length, crystals.Length); i++) {
                crystals[i] = data.crystals[i];
            }
        }
        maxWaves = new int[16];
        if (data.maxWaves != null) {
            for (int i = 0; i < Mathf.Min(data.maxWaves.Length, maxWaves.Length); i++) {
                maxWaves[i] = data.maxWaves[i];
            }
        }
        stars = new int[16];
        if (data.stars != null) { 
            for (int i = 0; i < Mathf.Min(data.stars.Length, stars.Length); i++) {
                stars[i] = data.stars[i];
            }
        }


        if(data.cardBonuses != null) {
            cardsBonuses = data.cardBonuses;
        }

        // The tech tree must be set from the save before reInitializePlayer reads it in the
        // loading coroutine.
        ownedTechTree.setByIntArr(data.techtree);

        facilityLevels = new int[8];
        facilityCharges = new int[8];
        if(data.facilityLevels != null) {
            for (int i = 0; i < Mathf.Min(data.facilityLevels.Length, facilityLevels.Length); i++) {
                facilityLevels[i] = data.facilityLevels[i];
            }
        }
        if (data.facilityCharges != null) {
            for (int i = 0; i < Mathf.Min(data.facilityCharges.Length, facilityCharges.Length); i++) {
                facilityCharges[i] = data.facilityCharges[i];
            }
        }
        // baseFacilities is indexed into the eight-entry arrays, so it must have at most eight
        // entries.
        for(int i = 0; i < baseFacilities.Count; i++) {
            baseFacilities[i].setLevel(facilityLevels[i]);
            baseFacilities[i].setCharges(facilityCharges[i]);
        }

        // playerStats is stored as its own JSON string inside the save and parsed separately.
        if (data.playerStats != null) {
            playerStats = JsonUtility.FromJson<stats>(data.playerStats);
        } else {
            playerStats = new stats();
        }

        if (data.playerAchievements != null) {
            achievementData = data.playerAchievements;
        } else {
            achievementData = new int[1];
        }
    }

    /// <summary>
    /// Copies each facility's current level and charges into the arrays that savePlayerData
    /// serialises.
    /// </summary>
    public void resetAllFacilityStatus() {
        for (int i = 0; i < baseFacilities.Count; i++) {
            facilityLevels[i] = baseFacilities[i].level;
            facilityCharges[i] = baseFacilities[i].getCharges();
        }
    }

    /// <summary>
    /// Runs reInitializePlayer first, so each save also recomputes derived state (partly, when
    /// inGame is true).
    /// </summary>
    public void savePlayerData(bool inGame = false) {
        reInitializePlayer(inGame);
        playerData data = new playerData();
        data.souls = soul;
        data.mines = mines;
        data.techtree = ownedTechTree.toIntArr();
        data.miningAbility = miningAbility;
        data.ownedRunes = ownedRunes;
        data.runeEnergy = runeEnergy;
        data.timeFlask = timeFlask;
        data.enemyShards = enemyShards;
        data.lastTimeFlaskCollection = timeFlaskCollectedTime;
        data.lastBaseCollectTime = lastBaseCollectTime;
        data.maxWaves = maxWaves;
        data.crystals = crystals;
        data.stars = stars;
        data.cardBonuses = cardsBonuses;
        // The array is shared with data, so the refresh by resetAllFacilityStatus below is what
        // ends up serialised.
        data.facilityLevels = facilityLevels;

        resetAllFacilityStatus();
        data.facilityCharges = facilityCharges;

        //record achievement data
        data.playerAchievements = achievementData;

        // Serialised separately and stored as a string, matching how loadPlayerData parses it.
        data.playerStats = JsonUtility.ToJson(playerStats);


        // The same JSON is written to both locations that loadPlayerData reads.
        string json = JsonUtility.ToJson(data);

        // The same JSON goes to the streaming-assets file first and the persistent-data file
        // second.
        using (System.IO.StreamWriter sWriter = new System.IO.StreamWriter(Application.streamingAssetsPath + "/playerData.json")) {
            sWriter.WriteLine(json);
            sWriter.Close();
            sWriter.Dispose();
        }

        using (System.IO.StreamWriter sWriter = new System.IO.StreamWriter(Application.persistentDataPath + "/playerData.json")) {
            sWriter.WriteLine(json);
            sWriter.Close();
            sWriter.Dispose();
        }
    }

    // Update status of player manager
    public void reInitializePlayer(bool inGame = false) {

        // With inGame false it recomputes tech-tree-derived values, rebuilds special items and
        // tier-6 unlocks from all unlocked card packs, lifts readLimit, and refreshes unlock flags
        // and mining values; the rune page buff, the unlocked map list and the UI refresh run in
        // both cases.
        if(!inGame) {
            runeLevelBase = ownedTechTree.calcRuneLevelBase(10);
            spoilsDropRate = ownedTechTree.calcSpoilDropRate(baseSpoilsDropRate);
            spoilLevel = ownedTechTree.calcSpoilLevel(1);
            runicUpgradeHaste = ownedTechTree.calcRunicUpgradeHaste(1);
            extraSlotsUnlocked = ownedTechTree.getExtraSlots();
            timeFlaskTicks = ownedTechTree.calcTickspeed(baseTimeFlaskTicks);
            // Starts from a fresh neutral item set and sums each card pack's items into it, so
            // repeated calls do not double count.
            playerSpecialBonusItems = new specialBonusItems(0, 0, 1, 0, false, false, false, 0, 1, 0, false, 0, 0, null);
            unlockedTier6 = new List<int>();
            foreach (int i in cardsBonuses) {
                //get bonus upgrade by tier 6
                if (atlas.cardPackBonusPool[i].getUnlockedTierSix() != -1) {
                    unlockedTier6.Add(atlas.cardPackBonusPool[i].getUnlockedTierSix());
                }

                //get specific ability levels
                if (atlas.cardPackBonusPool[i].getBuffedAbility() != "") {
                    if (atlas.cardPackBonusPool[i].getAbilityBuffType() == 0) {
                        // Entries are assigned 1 rather than incremented, so repeated calls leave
                        // the same value.
                        abilityLevelBuff[atlas.cardPackBonusPool[i].getBuffedAbility()] = 1;
                    } else if (atlas.cardPackBonusPool[i].getAbilityBuffType() == 1) {
                        abilitySpecialBuff[atlas.cardPackBonusPool[i].getBuffedAbility()] = 1;
                    }
                }

                //get Special bonus items
                if (atlas.cardPackBonusPool[i].specialBonusesItems != null) {
                    playerSpecialBonusItems += atlas.cardPackBonusPool[i].specialBonusesItems;
                }
            }

            readLimit = Mathf.Infinity;
            numOfSpecRows = 1 + ownedTechTree.getNumOfSpecRowsBonus() + playerSpecialBonusItems.extraSpecRows;
            plainSoulMult = ownedTechTree.calcSoulMult(1) * playerSpecialBonusItems.soulMult;
            worldStars = ownedTechTree.getWorldStar();
            achievementCompleted = calcCompletedAchievements();
        }

        // The rune page buffs must be current before miningEfficiency reads buffs[16] just below.
        ownedRunePage.updateBuff();
		if (!inGame) {
            unlockedRunes = ownedTechTree.runeUnlocked();
            unlockedTimeFlask = ownedTechTree.timeFlaskUnlocked();
            unlockedShards = ownedTechTree.shardsUnlocked();
            miningAbility = ownedTechTree.getPlayerMiningAbility();
            // With buffs[16] at 20, tech efficiency 1.5 and extra efficiency 0.1, this gives 1.2 ×
            // 1.5 × 1.1 = 1.98.
            miningEfficiency = (1 + ownedRunePage.allRuneBuff.buffs[16]/100f) * ownedTechTree.getPlayerMiningEfficiency() * (1 + playerSpecialBonusItems.extraMiningEfficiency);
        }

        // Map 0 is always unlocked; each slot i from 7 up with a star unlocks map i - 6, so a star
        // in slot 8 unlocks map 2, and the list stays in ascending order.
        mapsUnlocked = new List<int>();
        mapsUnlocked.Add(0);
        for (int i = 0; i < stars.Length; i++) {
            if(i >= 7 && stars[i] >= 1) {
                mapsUnlocked.Add(i - 6);
            }
        }

        ui.onPlayerReinitialized(this);
        if(!inGame) {
			ui.updateStarTotalDisplay(this, true);
		}
    }

    public int getMiningAbility() {
        return miningAbility;
    }



    public string ReadData() {
        // Reads only the streaming-assets copy of the save.
        using (System.IO.StreamReader sReader = System.IO.File.OpenText(Application.streamingAssetsPath + "/playerData.json")) {
            string output = sReader.ReadToEnd();
            sReader.Close();
            return output;
        }
    }

    /// <summary>
    /// A boss kill scores 10 × wave, gives owned runics an Eternity power with the Medal relic,
    /// resets the refresh cost and grants a bonus (enhanced in STS mode). Other kills score the
    /// wave number, give 1 XP and one shard if shards are unlocked. Active abilities are notified
    /// either way.
    /// </summary>
    public void onTakeDown(bool isBoss = false) {
        if(isBoss) {
            addScore(10 * waveManager.waveNumber);
			if (hasRelic("Medal")) {
				// A single one-stack power is built and each runic without Eternity receives its
				// own copy of it.
				power eternity = ScriptableObject.CreateInstance<eternity>();
				eternity.stacks = 1;
				eternity.source = null;
				foreach (runic r in ownedRunics) {
					if (!r.hasPower("Eternity")) {
						r.applyPower(eternity.makecopy());
                    }
                }
            }
			int newCost = 2;
			relicBonus rb = getRelic("Rubber");
			if (rb != null) {
				// The Rubber relic lowers the reset cost by its stack; a stack of 3 gives -1,
				// which setRefreshCost clamps to 0.
				newCost -= (int)rb.xAmount;
			}
			setRefreshCost(newCost);
			if (gameManager.isSTSMode) {
                gainEnhancedBonusAvaliable(1);
            } else {
                gainBonusAvaliable(1);
            }
        }else {
            addScore(waveManager.waveNumber);
            addXP(1);
            if(unlockedShards) {
                getEnemyShards(1, true);
            }
        }
        foreach (abstractAbility aa in ownedAbilities) {

            if (aa.skillLevel > 0) {
                aa.onTakeDown();
            }
        }
    }

    public void getRandomRunicInBP() {
        int size = theAtlas.library.Count;
        int index = UnityEngine.Random.Range(0, size);
        runicData rd = theAtlas.library[index];
        knapsackpanel.getItem(rd);
    }

    public void getRandomEquipmentInBP(int repeat = 1) {
        int size = theAtlas.allEquipmentsLibrary.Count;
        for (int i = 0; i < repeat; i++) {
            int index = UnityEngine.Random.Range(0, size);
            equipmentData ed = theAtlas.allEquipmentsLibrary[index];
            knapsackpanel.getItem(ed);
        }
    }

    public void getRandomEquipmentInGame(int repeat = 1) {
        int size = theAtlas.allEquipmentsLibrary.Count;
        for (int i = 0; i < repeat; i++) {
            int index = UnityEngine.Random.Range(0, size);
            equipmentData ed = theAtlas.allEquipmentsLibrary[index];
            // Spawned at the origin and glided to a random x between -17.5 and 17.5 at y -10.
            abstractEquipment ae = UnityEngine.Object.Instantiate(equipmentObject, new UnityEngine.Vector3(0, 0, -0.2f), Quaternion.identity).GetComponent<abstractEquipment>();
            if (ae != null) {
                ae.applyEquipmentData(ed);
            }
            ae.glide(new Vector3(UnityEngine.Random.Range(-17.5f, 17.5f), -10f, -0.2f));
        }
    }

    public void addScore(float score) {
        // The gain is scaled by the difficulty with a floor of 0.75: difficulty 0 gives 75%,
        // difficulty 3 triples it.
        setScore(this.score + score * Mathf.Max(0.75f, gm.difficulty));
    }

    public void setScore(float score) {
        this.score = score;
        ui.updateScoreInfo(this.score);
    }

    public int getCountLevel(string kindID) {
        if (kindsList.ContainsKey(kindID)) {
            return ((abstractKind)kindsList[kindID]).kindLevel;
        }
        return 0;
    }

    public float getStatsBonusFromKind(string kindID, int statIndex) {
        if (kindsList.ContainsKey(kindID)) {
            return ((abstractKind)kindsList[kindID]).getStatsBonus(statIndex);
        }
        return 0;
    }

	public float getStatsMultFromKind(string kindID, int statIndex) {
		// A missing kind returns 1, which leaves the product in the calc*Mult methods unchanged.
		if (kindsList.ContainsKey(kindID)) {
			return ((abstractKind)kindsList[kindID]).getStatsMult(statIndex);
        }
		return 1;
	}

	public float getXPMultFromKind(string kindID) {
		// The multiplier is the related kind node's amount plus 1, and 1 when the kind or its node
		// is absent.
		if (kindsList.ContainsKey(kindID) && ((abstractKind)kindsList[kindID]).relatedKindNode != null) {
			return ((abstractKind)kindsList[kindID]).relatedKindNode.getAAmount() + 1;
		}
		return 1;
	}

	public float getHasteBonus(string[] kinds) {
		float hasteBonus = 0;
		foreach (string kind in kinds) {
			hasteBonus += getHasteFromKind(kind);
		}
		// Each completed achievement adds one haste on top of the kind haste.
		hasteBonus += achievementCompleted;
		return hasteBonus;
	}
		
    public float getHasteFromKind(string kindID) {
        if (kindsList.ContainsKey(kindID)) {
            return ((abstractKind)kindsList[kindID]).getHaste();
        }
        return 0;
    }

    public void OnDamageDealt(float amount) {
        // Adds to both the run total used for DPS and the lifetime damage in playerStats.
        setTotalDamage(totalDamage + amount);
        playerStats.damageDealt += amount;
    }

    public void setTotalDamage(float amount) {
        totalDamage = amount;
    }

    public float calculateMDPS() {
        // Average DPS since the run began, never below the previous maximum; 6000 damage over 30
        // seconds gives 200.
        return Mathf.Max(maxDPS, totalDamage / (Time.time - gameStartTime));
    }

    public void setElementVitality(float amount) {
        elementVitality = amount;
    }

    public void incrementElementVitality(float amount) {
        setElementVitality(elementVitality + amount);
    }

    public float calculateElementVitalityDecayAmount() {
        // Starts at 0.9 and lets each owned runic's inherent skill and first equipped item's skill
        // transform the value in turn.
        float decayMult = 0.9f;
        foreach(runic r in ownedRunics) {
            if(r.inherentSkill != null) {
                
                decayMult = r.inherentSkill.calculateElementVitalityDecayAmount(decayMult);
            }
            if(r.equipped1 != null && r.equipped1.appliedSkill != null) {
                decayMult = r.equipped1.appliedSkill.calculateElementVitalityDecayAmount(decayMult);
            }
        }
        return decayMult;
    }

    public void addAllPotentialAbilities() {
        abstractAbility ta = ScriptableObject.CreateInstance<tidalCall>();
        ownedAbilities.Add(ta);
        abstractAbility ba = ScriptableObject.CreateInstance<battleFrontAbility>();
        ownedAbilities.Add(ba);
		abstractAbility go = ScriptableObject.CreateInstance<goldenFinger>();
		ownedAbilities.Add(go);
		abstractAbility fo = ScriptableObject.CreateInstance<flashingOrbAbility>();
		ownedAbilities.Add(fo);
		abstractAbility gb = ScriptableObject.CreateInstance<goldenBoard>();
		ownedAbilities.Add(gb);
		abstractAbility sp = ScriptableObject.CreateInstance<SpacialCurse>();
		ownedAbilities.Add(sp);

    }

	/// <summary>
	/// Abilities whose ID appears in the kind-derived data get that data, plus any card pack level
	/// buff and special buff flag, and are re-gained; the rest drop to level 0 and are deactivated.
	/// </summary>
	public void refreshOwnedAbilities(Hashtable abilityDataByKey) {
        foreach (abstractAbility oa in ownedAbilities)
        {
            if (abilityDataByKey.ContainsKey(oa.abilityID))
            {
                AbilityBonusData abd = (AbilityBonusData)abilityDataByKey[oa.abilityID];
                if (abilityLevelBuff.ContainsKey(oa.abilityID)) {
                    abd.abilityLevel += abilityLevelBuff[oa.abilityID];
                }
                if (abilitySpecialBuff.ContainsKey(oa.abilityID)) {
                    abd.hasSpecialBuff = true;
                } else {
                    abd.hasSpecialBuff = false;
                }
                oa.setAbilityData(abd);
                oa.onGainedAbility();
            }
            else
            {
                oa.skillLevel = 0;
                oa.onDisactivate();
            }
        }
        ui.updateAbilityDisplayer(ownedAbilities);
    }

    /// <summary>
    /// Active abilities transform the base first. Cash then gets rune buffs[11], 10% more with
    /// TreasureAPrecious and a factor of 1 + stack with TreasureNull; soul gets buffs[12] and 6%
    /// per Container1-6 relic plus 66% for ContainerNull. Both end with plainSoulMult; soul 10 with
    /// two Container relics gives 11.2.
    /// </summary>
    public float getRewardMultiplier(float ret, bool isCash = false) {
        foreach (abstractAbility aa in ownedAbilities) {
            if(aa.skillLevel > 0) {
                ret = aa.getRewardMultiplier(ret);
            }
        }
        if (isCash) {
            ret *= (1 + ownedRunePage.allRuneBuff.buffs[11] / 100f);
            if (hasRelic("TreasureAPrecious")) {
                ret *= 1.1f;
            }
            relicBonus rb2 = gm.playermanager.getRelic("TreasureNull");
            if (rb2 != null) {
                ret *= 1 + rb2.xAmount;
            }
        } else {
            ret *= (1 + ownedRunePage.allRuneBuff.buffs[12] / 100f);
            float mult = 1;
            for (int i = 1; i <= 6; i++) {
                if (hasRelic("Container" + i)) {
                    mult += 0.06f;
                }
            }
            if(hasRelic("ContainerNull")) {
                mult += 0.66f;
            }
            ret *= mult;
        }
        ret *= plainSoulMult;

        return ret;
    }

    public float calcRunicXPGained(float xp, string[] kinds) {
		// Rune buffs[15] is a percentage, and each listed kind's XP multiplier then compounds on
		// top.
		xp *= 1 + ownedRunePage.allRuneBuff.buffs[15]/100f;
        foreach (string kind in kinds) {
            xp *= getXPMultFromKind(kind);
        }
        xp *= 1 + playerSpecialBonusItems.extraRunicXP;
        return xp;
    }

    public void buyXP(float amount = 4) {
        if(!doneTutorial) {
            // While the tutorial is unfinished, buying XP only works at these two states, offset
            // by gameManager.statusPrefix, and the first of them also advances the narrative.
            if (tutorialState == 22 + gameManager.statusPrefix) {
                narrativeStep();
            } else if (tutorialState != 29 + gameManager.statusPrefix) {         
                return;
            } 
        }
		// The last level equals the number of level data entries, so no XP is bought there.
		if (playerLevel == atlas.allLevelDatas.Count) {
			return;
		}
        // The same amount is taken in cash and given in XP.
        if(useCash(amount)) {
            addXP(amount);
        }
    }

    public void addXP(float amount) {
        setXP(playerXP + amount);
    }

    public void setXP(float amount) {
        playerXP = amount;
        // Leftover XP carries through as many level-ups as it covers; 30 XP with 12 needed, then
        // 14 for the next level, gives two levels and 4 XP left.
        while(playerXP >= xpUntilUpgrade && playerLevel <= 15) {
            playerXP -= xpUntilUpgrade;
            upgradePlayer();
        }
        ui.updataPlayerXPandLevel(this);
    }

    public void upgradePlayer() {
        setLevel(playerLevel + 1);
        // Each level-up grants a bonus, an enhanced one in STS mode.
        if(gameManager.isSTSMode) {
            gainEnhancedBonusAvaliable(1);
        } else {
            gainBonusAvaliable(1);
        }
    }

    // Assume player's current level is 6, if upgradePlayer() is called, player's level becomes to seven and the function below has
    // param equal to 7 to setup following upgrade chance and xp required
    public void setLevel(int level) {
        // Levels 1 to 15 read row level - 1 of allLevelDatas; 16 or more is stored as 16 with
        // infinite XP needed but still reads row level - 1, so the table needs a row for each
        // level passed in.
        if (level < 16) {
            playerLevel = level;
            drawChance = atlas.allLevelDatas[level - 1].chance;
            xpUntilUpgrade = atlas.allLevelDatas[level - 1].xpToNext;
        } else {
            playerLevel = 16;
            drawChance = atlas.allLevelDatas[level - 1].chance;
            xpUntilUpgrade = Mathf.Infinity;
        }
        ui.updataPlayerXPandLevel(this);
        ui.updatePopulationInfo(this);
        // Reaching level 3 during tutorial state 29 (plus statusPrefix) advances the narrative.
        if(level == 3) {
            if(tutorialState == 29 + gameManager.statusPrefix && !doneTutorial) {
                narrativeStep();
            }
        }
    }

    // Return max population of player currently owned.
    public int getMaxPopulation() {
        // Base 3 plus the player level plus special-item expansion; at level 4 with no expansion
        // this is 7.
        return basePopulation + playerLevel + playerSpecialBonusItems.expandPopulation;
    }

    // Add or deminish population by amount, which can be negative.
    public void shiftCurrentPopulation(int amount)
    {
        setCurrentPopulation(currentPopulation + amount);
    }

    public void setCurrentPopulation(int amount) {
        currentPopulation = amount;
        ui.updatePopulationInfo(this);
    }

    // Return false if spawned creatures >= max population
    public bool hasSparePopulation()
    {
        return currentPopulation < getMaxPopulation();
    }

    public void shiftRefreshCost(int amount) {
        setRefreshCost(amount + refreshCost);
    }

    public void setRefreshCost(int amount) {
        // Negative costs are stored as 0.
        if(amount <= 0) {
            amount = 0;
        }
        refreshCost = amount;
        ui.updateRefreshPriceInfo(this);
    }

    public bool canRefreshShop() {
        // A refresh pays the current cost and then raises it by 1, so successive refreshes cost 2,
        // 3, 4 and so on; on failure the price text flickers.
        if(useCash(refreshCost)) {
            shiftRefreshCost(1);
            return true;
        } else {
            ui.flickerPriceText();
            return false;
        }
    }

    public void gainSpoil(int num) {
        setSpoil(numSpoils + num);
    }

    public void setSpoil(int num) {
        numSpoils = num;
        ui.updateSpoilsInfo(this);
    }

    public void receiveSpoilContent(spoilData spoil) {
        if(spoil.spoilKind == spoilKind.soul) {
            // Soul and mine spoils pass inBattle false, so they do not count toward the run's
            // acquired totals; crystal spoils give exactly one crystal whatever the quantity.
            getSoul(spoil.quantity, false);
        } else if(spoil.spoilKind == spoilKind.mine1) {
            getMines(0, spoil.quantity, false);
        } else if (spoil.spoilKind == spoilKind.mine2) {
            getMines(1, spoil.quantity, false);
        } else if (spoil.spoilKind == spoilKind.mine3) {
            getMines(2, spoil.quantity, false);
        } else if (spoil.spoilKind == spoilKind.mine4) {
            getMines(3, spoil.quantity, false);
        } else if (spoil.spoilKind == spoilKind.mine5) {
            getMines(4, spoil.quantity, false);
        } else if(spoil.spoilKind == spoilKind.runeEnergy) {
            getRuneEnergy(spoil.quantity);
        } else if(spoil.spoilKind == spoilKind.enemyShard) {
			getEnemyShards(spoil.quantity);
        } else if (spoil.spoilKind == spoilKind.timeFlask) {
            getTimeFlask(spoil.quantity);
        } else if(spoil.spoilKind == spoilKind.crystal1) {
            getCrystal(1, 0);
        } else if(spoil.spoilKind == spoilKind.crystal2) {
            getCrystal(1, 1);
        } else if(spoil.spoilKind == spoilKind.crystal3) {
            getCrystal(1, 2);
        } else if(spoil.spoilKind == spoilKind.crystal4) {
            getCrystal(1, 3);
        } else if(spoil.spoilKind == spoilKind.crystal5) {
            getCrystal(1, 4);
        }
    }

    // Return the damage amount that will actually applied to hp, which is a portion of damage indicates by state of allRuneBuff.buffs[8]
    public float calculateDamageRunicsTaken(float damage) {
        // The rune reduction is capped at 80%; buffs[8] of 100 leaves 20 of 100 damage.
        damage *= 1f - Mathf.Min(ownedRunePage.allRuneBuff.buffs[8], 80f) / 100f;
        return damage;
    }

    public void updateEquippedRunes() {
        // Slots are reset to 3 plus extras; equipped is 1-based with 0 meaning unequipped, and
        // runes saved in a slot beyond the current count are unequipped.
        ownedRunePage.resetUnlockedSlots(3 + extraSlotsUnlocked);

        for (int i = 0; i < ownedRunes.Count; i++) {
            if(ownedRunes[i].equipped > 0) {
                if (ownedRunes[i].equipped > 3 + extraSlotsUnlocked) {
                    ownedRunes[i].equipped = 0;
                } else {
                    // The rune field is reused to hold the display object returned by the panel,
                    // which is then cloned for the slot.
                    rune = ui.ownedRunesDisplayPanel.getItem(ownedRunes[i], true, true);
                    GameObject runeObject = Instantiate(rune);
                    runeObject.GetComponent<rune>().runedata = ownedRunes[i];
                    ownedRunePage.allRuneSlots[ownedRunes[i].equipped - 1].acceptRune(runeObject.GetComponent<rune>());
                }
            }
        }
	}

    public void drawCard(int amount = 1) {
        for(int i = 0; i < amount; i++) {
            // An empty draw pile is refilled with a deep copy of the shuffled discard pile, which
            // is then emptied; when both are empty the draw is skipped.
            if (drawPile.Count <= 0) {
                discardpile.Shuffle();
                drawPile = utils.DeepCopy<cardgroup>(discardpile);
                discardpile = new cardgroup();
            }
            if (drawPile.Count > 0) {
                carddata cd = drawPile.selectRandom(true);
                GameObject go = cardPanel.generateCard(cd, 2f);
                hand.Add(cd);
                handCardEntities.Add(go.GetComponent<cardManager>());
            }
        }
        onCardGroupsUpdated();
    }

    public void disCardHand() {
        List<cardManager> disCardList = new List<cardManager>();
        // The hand objects are copied to a separate list first because disCard removes them from
        // handCardEntities.
        foreach(cardManager cm in handCardEntities.GetAll()) {
            disCardList.Add(cm);
        }
        foreach(cardManager cm in disCardList) {
            disCard(false, cm);
        }
    }

    public void disCard(bool manual, cardManager card) {
        // The card data moves from hand to the discard pile and its spawned object is destroyed.
        discardpile.Add(card.carddata);
        hand.Remove(card.carddata);
        handCardEntities.Remove(card);
        Destroy(card.gameObject);
        onCardGroupsUpdated();
    }

    public void onUseCard(cardManager card) {
        disCard(false, card);
    }

    public void onCardGroupsUpdated() {
        ui.updateCardGroupsCounts(this);
    }

    public void gainCraftingAvaliable(int crafting) {
        setCraftingAvaliable(craftingAvaliable + crafting);
    }

    public void setCraftingAvaliable(int crafting) {
        // Negative results clamp to 0, so craftDone at zero leaves 0.
        if(crafting < 0) {
            crafting = 0;
        }
        craftingAvaliable = crafting;
        ui.updateCraftAvaliable(this);
    }

    public void setBonusAvaliable(int amount) {
        bonusAvaliable = amount;
        ui.onBonusAvaliableModified(this);
    }

    public void setEnhancedBonusAvaliable(int amount) {
        enhancedBonusAvaliable = amount;
        ui.onBonusAvaliableModified(this);
    }

    public void gainBonusAvaliable(int amount) {
        setBonusAvaliable(bonusAvaliable + amount);
    }

    public void gainEnhancedBonusAvaliable(int amount) {
        setEnhancedBonusAvaliable(enhancedBonusAvaliable + amount);
    }

    public bool canCraft() {
        // The text flickers to signal that no crafts are left.
        if(craftingAvaliable <= 0) {
            ui.flickerCraftText(this);
        }
        return craftingAvaliable > 0;
    }

    public void craftDone() {
        gainCraftingAvaliable(-1);
    }

    public void narrativeStep() {
        setTutorialState(tutorialState + 1);
    }

    public void onPickBonus() {
		gm.resetBonus();
        ui.onPickedBonus(this);
    }

	public void collectNewRelic(relicBonus rb) {
		// A relic whose ID is already owned adds its xAmount to the owned one and skips
		// onCollectedRelic; a new one goes into both the list and the dictionary. Runic stats are
		// reset in both cases so the new totals apply.
		bool redundant = false;
		foreach (relicBonus owned in collectedRelics) {
			if (owned.id == rb.id) {
				owned.xAmount += rb.xAmount;
				redundant = true;
			}
		}
		if (!redundant) {
			collectedRelics.Add(rb);
			collectRelicsDict.Add(rb.id, rb);
			onCollectedRelic(rb);
        }
        updateRunicStats();
    }

	public void onCollectedRelic(relicBonus rb) {
		if (rb.id == "Note") { //change note price to 50%
			for(int i = 0; i< 6; i++) {
				((shopGrid)gm.shopGrids[i, 0]).updatePriceDisplay();
			}
		} else if (rb.id == "Rubber") {
			// Rubber lowers the current refresh cost by its stack amount.
			shiftRefreshCost(-1 * (int)rb.xAmount);

		} else if (rb.id == "AncientMark") {
            int gridCount = gm.friendlyGrids.Count;
            baseGrid bg;
            do {
                bg = gm.friendlyGrids[UnityEngine.Random.Range(0, gridCount)];
            } while (bg.kindApplied != "");
            // Random index 0 to 17 into kindsIDs: below 9 it is applied as a class kind, otherwise
            // as a race kind.
            int kindIndex = UnityEngine.Random.Range(0, 18);
            if (kindIndex < 9) {
                bg.kindApplied = theAtlas.kindsIDs[kindIndex];
                bg.kindAppliedType = kindType.classKind;
            } else {
                bg.kindApplied = theAtlas.kindsIDs[kindIndex];
                bg.kindAppliedType = kindType.raceKind;
            }
            bg.updateApplyKindVisual();



        } else if (rb.id == "EnergyControlling" || rb.id == "EnergyNull" || rb.id == "MatterDecompose" || rb.id == "MatterNull") {
            // These relics affect what the wave info shows, so it is redrawn.
            gm.wavemanager.updateWaveInfoOnUI();
        }
        // The list is re-sorted with relicBonus's own ordering before the bonus panel is rebuilt.
        collectedRelics.Sort();
        ui.resetPickedBonusPanel(this);

	}

	public bool hasRelic(string relicID) {
		return collectRelicsDict.ContainsKey(relicID);
	}

	public relicBonus getRelic(string relicID) {
		if (collectRelicsDict.ContainsKey(relicID)) {
			return collectRelicsDict[relicID];
		}
		return null;
	}


    //function to change and control the change shown to the player
    public void setTutorialState(int state) {
        // A state past the last narrative text, or any state once doneTutorial is set, ends the
        // tutorial: the state becomes 1000 and is written to PlayerPrefs. Otherwise the state's
        // text is shown, with the listed states non-persistent at display time -1 and all others
        // persistent at time 1.
        tutorialState = state;
        if (tutorialState >= runicsAtlas.narrativeTextAtlas.Length || doneTutorial) {
            doneTutorial = true;
            tutorialState = 1000;
            PlayerPrefs.SetInt("tutorialState", 1000);
            ui.setNarrative("", 0, true);
            if (tutorialToggle.isOn) {
                tutorialToggle.isOn = false;
            }
        } else {
            float displayTime = 1;
            bool persistent = true;
            foreach (int i in new int[] { 8, 9, 10, 15, 16, 17, 19, 20, 22, 25, 28, 29, 31, 32, 33, 35, 37, 38, 41, 46, 48, 54, 58, 60, 62, 64, 69 }) {
                if (i == state) {
                    persistent = false;
                    displayTime = -1;
                }
            }
            ui.setNarrative(runicsAtlas.narrativeTextAtlas[state], displayTime, persistent);
            gm.tutorialStateUpdate(tutorialState);
            ui.tutorialStateUpdate(tutorialState);
        }
    }

    

    public void toggleTutorialActivation(Toggle toggle) {
        // doneTutorial is cleared before setTutorialState(0), or that call would end the tutorial
        // straight away.
        if (toggle.isOn) {
            doneTutorial = false;
            setTutorialState(0);
            PlayerPrefs.SetInt("tutorialState", 0);
            ui.setNarrative("", 0, true);
        } else {
            doneTutorial = true;
            setTutorialState(1000);
            PlayerPrefs.SetInt("tutorialState", 1000);
        }
    }

    public int getTotalStars() {
        int ret = 0;
        // Sums the best stars of every difficulty slot, then adds worldStars from the tech tree.
        foreach(int star in stars) {
            ret += star;
        }
		ret += worldStars;
        return ret;
    }

    /// <summary>
    /// Unlocked card packs cost stars at a rising price: the first 16 cost 1 each, the next 16 cost
    /// 2 each, and so on; 20 packs cost 16 + 4 × 2 = 24.
    /// </summary>
    public int getCurrentStars() {
        int ret = getTotalStars();
        int count = cardsBonuses.Length;
        int starsPerPack = 1;
        int packsPerSet = 16;
        while (count > 0) {
            if (count <= packsPerSet) {
                ret -= count * starsPerPack;
                count = 0;
            } else {
                ret -= packsPerSet * starsPerPack;
                count -= packsPerSet;
                starsPerPack++;
            }
        }
        return ret;
    }

    public void unlockBonusCard(int cardkind) {
        // A pack that is already unlocked is logged and rejected without any change.
        foreach (int i in cardsBonuses) {
            if (i == cardkind) {
                Debug.LogError("Error: repeated card kind is trying to be unlocked.");
                return;
            }
        }
        // The array grows by one and is re-sorted so it stays ascending.
        System.Array.Resize(ref cardsBonuses, cardsBonuses.Length + 1);
        cardsBonuses[cardsBonuses.Length - 1] = cardkind;
        System.Array.Sort(cardsBonuses);
		ui.updateStarTotalDisplay(this, true);
        ui.onPickedCardPack(this);
        ui.toggleCardPackSelect(false);
        onPickBonus();
		// The achievement fires when the 32nd pack is unlocked.
		if (cardsBonuses.Length == 32) {
			tryCompleteAchievement(18, 0);
		}
        savePlayerData();
    }
    
    public void purchaseBonusCard(int quantity = 1) {
        ui.toggleCardPackSelect(true);
    }

	public float calculateManaGain(float amount) {
		// Special items add a fractional bonus; extraMana of 0.25 turns 8 mana into 10.
		return amount * (1 + playerSpecialBonusItems.extraMana);
	}

    public int getStarFromDiff(int difficulty, bool isBattleMode) {
        if (isBattleMode) {
            difficulty += 6;
        }
        // Slots past the end of stars report 0 instead of throwing.
        if (difficulty >= stars.Length) {
            return 0;
        }
        return stars[difficulty];
    }

    public void shiftMap(int direction) {
        // In endless mode, with direction of ±1, it finds the previous map in mapsUnlocked and
        // moves to the neighbouring entry, clamping at 0 and at the highest unlocked map, or
        // falling back to 0 if the old map is not listed. With unlocked [0, 2, 5], moving +1 from
        // 2 selects 5.
        if(gm.mode == gameMode.endless) {
            mapSelected += direction;
            if(mapSelected <= 0) {
                mapSelected = 0;
            } else if(mapSelected >= mapsUnlocked[mapsUnlocked.Count - 1]) {
                mapSelected = mapsUnlocked[mapsUnlocked.Count - 1];
            } else {
                bool isFromMapUnlocked = false;
                for(int i = 0; i < mapsUnlocked.Count; i++) {
                    if(mapSelected - direction == mapsUnlocked[i]) {
                        mapSelected = mapsUnlocked[i + direction];
                        isFromMapUnlocked = true;
                        break;
                    }
                }
                if(!isFromMapUnlocked) {
                    mapSelected = 0;
                }
            }
            ui.reDisplayMap(mapSelected);
        } else if(gm.mode == gameMode.battle) {
            // In battle mode the same input changes difficulty instead of map.
            gm.shiftDifficulty(direction);
        }
    }

    public void gainWSExtraLevel(int index, int level = 1) {
        ingameworkshop.gainExtraLevel(index, level);
    }

    public void setEditPoint(int amount) {
        editPoint = amount;
        ui.onEditPointModified(this);
    }

    public void gainEditPoint(int amount) {
        setEditPoint(editPoint + amount);
    }

    public abstractAbility getAbility(string ability) {
        foreach (abstractAbility aa in ownedAbilities) {
            if(aa.abilityID == ability) {
                return aa;
            }
        }
        return null;
    }

    // Plan B can directly destory players no matter what even end hp.
    public void setPlanB(bool value) {
        // The indicator on each home grid follows the flag.
        hasPlanB = value;
        foreach (baseGrid bg in gm.allHomeGrids) {
            bg.GetComponent<homeGrid>().enableSWIndicate(value);
        }
    }

    public void triggerPlanB(Vector3 triggeredPosition) {
        // Plan B fires once per run; planBTriggered is cleared in onGameStart.
        if(planBTriggered) {
            return;
        }
        planBTriggered = true;
        StartCoroutine(disablePlanB());
        foreach(baseGrid bg in gm.allHomeGrids) {
            bg.GetComponent<homeGrid>().setCurrentAttackedStatus(0);
            bg.GetComponent<homeGrid>().enableSWIndicate(false);
            bg.tempSetGridColor(Color.yellow, 10);
        }
        // The shock wave has 0 base damage and range 20, and its damage comes from a modifier with
        // 1000 percentage damage.
        GameObject effect = Instantiate(planBShockWave, triggeredPosition, Quaternion.identity);
        effect.GetComponent<damageHitBox>().damage = 0;
        effect.GetComponent<damageHitBox>().canDamage = true;
        effect.GetComponent<damageHitBox>().canHeal = true;
        effect.GetComponent<damageHitBox>().range = 20;
        effect.GetComponent<damageHitBox>().bulleteffect = planbBBulletEffect;
        attackmodifier planBModifier = ScriptableObject.CreateInstance<attackmodifier>();
        planBModifier.percentageDamage = 1000;
        planBModifier.specialAttackGrantee[5] = 97.5f;
        effect.GetComponent<damageHitBox>().setAttackModifier(planBModifier);
    }

    private IEnumerator disablePlanB() {
        // Plan B turns off 10 seconds after firing.
        yield return new WaitForSeconds(10f);
        setPlanB(false);
    }

    public void onAchievementCompleted(int index) {
        // Saves before notifying, so the new achievement bit is on disk; Steam is updated only
        // when the Steam manager has initialized.
        savePlayerData();
        ui.onCompletedAchievements(index);
        //also call steamAPI functions
        if (SteamManager.Initialized) {
            SteamUserStats.SetAchievement(runicsAtlas.allAchievementsAtlas[index].id);
            SteamUserStats.StoreStats();
        }
    }

    public bool tryCompleteAchievement(int achievementMask, int index) {
        if(achievementMask < 0 || achievementMask >= 30) {
            print("error: invalid achievement mask.");
        }
        // Sets bit achievementMask of word index if clear and reports flat number mask + 30 ×
        // index; mask 14 in word 0 sets value 16384 and reports 14, and an already set bit returns
        // false.
        if((achievementData[index] & (int)Mathf.Pow(2, achievementMask)) == 0) {
            achievementData[index] |= (int)Mathf.Pow(2, achievementMask);
            onAchievementCompleted(achievementMask + 30 * index);
            return true;
        }
        return false;
    }

    public bool hasAchievement(int achievementMask, int index) {
        // An empty data array counts as no achievements.
        if(achievementData.Length == 0) {
            return false;
        }
        if ((achievementData[index] & (int)Mathf.Pow(2, achievementMask)) == 0) {
            return false;
        }
        return true;
    }

    // A flat achievement number n is bit n % 30 of word n / 30.
    public bool tryCompleteAchievement(int flatNumber) {
        return tryCompleteAchievement(flatNumber % 30, flatNumber / 30);
    }

    public bool tryCompleteAchievement(achievementTypes achievement) {
        return tryCompleteAchievement((int)achievement);
    }

    public bool hasAchievement(int flatNumber) {
        return hasAchievement(flatNumber % 30, flatNumber / 30);
    }

    public int calcCompletedAchievements() {
        int ret = 0;
        // Counts flat numbers 0 up to lastAchievement, mapping each to its word and bit.
        for(int i = 0; i <= lastAchievement; i++) {
            int idx = i / 30;
            int mask = i % 30;
            if (hasAchievement(mask, idx)) {
                ret++;
            }
        }
        return ret;
    }

    public string tempUtilsToStr(float f) {
        // Formats with two decimal places for the breakdown text in the calc methods.
        return utils.floatToStr(f, true, false, false, 2);
    }
}
