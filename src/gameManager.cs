/*
 * Runs one run of the game from the menu to the results screen, and handles per-frame keyboard and
 * mouse input. Awake loads the language and icon settings, and Start restores the saved mode,
 * difficulty and volume. onGameStart builds the grids from a map, starts the player and wave
 * managers, and fills the shop. While inBattle is true, Update routes hotkeys to shop, crafting,
 * XP and panel actions, and secondsCount ticks runics, enemies and puppets once per scaled second.
 * onTakeDown and endOfWave apply wave milestones such as achievements, stars and ending the run.
 * onGameEnd destroys the grids and units, credits spoils and drops random ones through the uncover
 * coroutine. Time.timeScale is controlled only through pause, from a speed multiplier, a pause
 * factor and a halt factor.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class gameManager : MonoBehaviour
{

    /// <summary>
    /// Static flag shared with other classes; it decides whether hotkeys and background clicks act
    /// on battle panels or on menu screens.
    /// </summary>
    public static bool inBattle = false;
    public static bool isCardMode = false;
    public static bool isSTSMode = false;

    /// <summary>
    /// Offset added to every tutorial state number compared in this class, so changing it moves all
    /// of those checks together.
    /// </summary>
    public static int statusPrefix = 0;

    public static bool simpleIconMode = false;

    /// <summary>
    /// Current Time.timeScale value as set by pause; 0 means stopped, and shiftGameSpeedMult uses
    /// that to reset the multiplier.
    /// </summary>
    public float gameSpeed;
    /// <summary>
    /// Speed multiplier cycled through 1, 2 and 3 by shiftGameSpeedMult and applied in pause.
    /// </summary>
    public int gameSpeedMult = 1;


    public static string patch = "v1.1.4";
  

    public gridMeshCreate gridmeshcreate;
    public waveManager wavemanager;
    public uiManager ui;

    public static float volume = 1f;
    /// <summary>
    /// Live enemies and puppets; secondsCount ticks them each second, and onGameEnd destroys them
    /// and replaces these lists.
    /// </summary>
    public ArrayList enemiesList = new ArrayList();
    public ArrayList puppetsList = new ArrayList();

    public GameObject implicitPlayer;
    public playerManager playermanager;

    public inGameWorkShop ingameworkshop;

    public battleFront theRedLine;

    public bool isForceDragging = false;

    /// <summary>
    /// Main map grids in rows, as returned by gridmeshcreate.createFriendly; onGameEnd destroys
    /// every grid in every row.
    /// </summary>
    public List<List<baseGrid>> mapGrids;
    public List<baseGrid> friendlyGrids;

    public List<baseGrid> allHomeGrids;

    /// <summary>
    /// Grid layouts filled in createGridsByMap; refreshShop reads only column 0 of shopGrids.
    /// </summary>
    public baseGrid[,] specGrids;
    public baseGrid[,] shopGrids;
    /// <summary>
    /// Filled by createSpecial; entries 3 to 5 become the crafting grids and entry 6 the result
    /// grid.
    /// </summary>
    public List<baseGrid> specialGrids = new List<baseGrid> ();
    public craftingGrid[] craftingGrids = new craftingGrid[3];

    public resultingGrid resultingGrids;

    public GameObject inBattleMenu;
    public GameObject popUpMenu;


    public static Camera gameCamera;


    public runicsAtlas theAtlas;
    public runic runic;

    /// <summary>
    /// Long-press timer for the F key: fHold counts longPressSecsLeft down from longPressSecs, and
    /// fUp resets it.
    /// </summary>
    float longPressSecs = 2f;
    float longPressSecsLeft = 2f;

    /// <summary>
    /// Language code used across the game; it must be a key of languageIndexMap to count as chosen.
    /// </summary>
    public static string selectedLanguage = "CNS";
    public Dropdown[] languageChangingDD;
    public GameObject languageSelect;
    /// <summary>
    /// These two maps are inverses and tie dropdown option indices to language codes, so the
    /// dropdown options must be in the same order.
    /// </summary>
    Dictionary<int, string> languageMap = new Dictionary<int, string> { { 0, "CNS" }, { 1, "ENG" } };
    Dictionary<string, int> languageIndexMap = new Dictionary<string, int> { { "CNS", 0 }, { "ENG", 1 } };

    private void Awake()
    {
        // An empty default marks a first launch; a missing or unknown code shows the language
        // picker and falls back to CNS until finishPickingLanguage is called.
        selectedLanguage = PlayerPrefs.GetString("language", "");
        if (selectedLanguage == "" || !languageIndexMap.ContainsKey(selectedLanguage))
        {
            // pick a language
            selectedLanguage = "CNS";
            languageSelect.SetActive(true);
        }
        else
        {
            languageSelect.SetActive(false);
        }
 
        // The atlas and uiManager are looked up here, before refreshLanguageDD and loadAll,
        // because both calls below need them.
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        ui = this.gameObject.GetComponent<uiManager>();
        refreshLanguageDD();
        theAtlas.loadAll();


        // Any stored value other than 0 counts as simple-icon mode; the toggle is synced first and
        // then the atlas sprites are reset for the chosen mode.
        if (PlayerPrefs.GetInt("simpleIcon", 0) == 0)
        {
           
            simpleIconMode = false;
        }
        else
        {
           
            simpleIconMode = true;
        }
        ui.simpleIconToggle.isOn = simpleIconMode;
        theAtlas.resetSprite();
    }
    void Start()
    {
        // The counter starts at 0 here; onGameStart resets it again when a run begins.
        gameStartSeconds = 0;

        gameCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        gameSpeed = 0f;
        wavemanager = this.gameObject.GetComponent<waveManager>();
        playermanager = implicitPlayer.gameObject.GetComponent<playerManager>();
        ui.updateAllInfo(playermanager);
        StartCoroutine(secondsCount());
        inBattleMenu.SetActive(false);

        // Difficulty 1 is set before mode is read from preferences, so it is clamped under the
        // mode the component already has; the saved value then replaces it.
        setDifficulty(1);
        ui.activateCall(false);

        // The saved mode integer is cast straight to gameMode, and each mode restores its own
        // saved difficulty key: level for battle and difficulty for endless.
        mode = (gameMode)(PlayerPrefs.GetInt("mode", 0));
        shiftVolume(PlayerPrefs.GetFloat("volume", 0.5f));
        ui.onVolumeValueChanged(volume);
        if(mode == gameMode.battle)
        {
            setDifficulty(PlayerPrefs.GetInt("level", 0));
            battleModeToggle.isOn = true;
           


        }
        else if(mode == gameMode.endless)
        {
            setDifficulty(PlayerPrefs.GetInt("difficulty", 0));
            endlessModeToggle.isOn = true;
          
        }


    }

    // Update is called once per frame

    public bool isDraggingObject = false;
    void Update()
    {
        

        // A left-click release that is not over UI and not part of a drag counts as a click on
        // empty space, which clears selections and closes panels.
        if (Input.GetMouseButtonUp(0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject() && !isDraggingObject)
        {
            if (inBattle)
            {
                ui.closeAllRightPanels();
                if(ui.selectedRunic != null)
                {
                    ui.selectedRunic.unselect();
                }
                
                ui.bpActivated = false;
                ui.IGWSActivated = false;
                ui.bpSwitch.isOn = false;
                ui.wsSwitch.isOn = false;
                // Closed as the I key closes it, so the halt it set is lifted too.
                if (ui.enemyInfoPanel.activeSelf) ui.enemyPanelActivate();


            }
            else
            {
                // Outside battle, an empty-space click deselects items only on whichever of the
                // tech tree or rune page is open, with the tech tree checked first.
                if (ui.techTreeUI.activeSelf)
                {
                    foreach(abstractNode an in playermanager.ownedTechTree.allNodes)
                    {
                        an.unselect();

                    }

                }
                else if (ui.runeUI.activeSelf)
                {
                    foreach (runeSlot rs in playermanager.ownedRunePage.allRuneSlots)
                    {
                        if(rs.placedRune != null)
                        {
                            rs.placedRune.unselect();
                        }
                      

                    }

                }

            }
        }


        // Each hotkey acts on key release, and all but Escape are ignored outside battle.
        if (Input.GetKeyUp("w"))
        {
            if (inBattle)
            {
                ui.inGameWSActivate();
            }

        }
        if (Input.GetKeyUp("k"))
        {
            if (inBattle)
            {
                ui.kindSwitch.isOn = !ui.kindSwitch.isOn;
            }
        }

        if (Input.GetKeyUp("a"))
        {
            if (inBattle)
            {
                ui.abilitySwitch.isOn = !ui.abilitySwitch.isOn;
            }
        }
        if (Input.GetKeyUp("d"))
        {
            if (inBattle)
            {
                // During the tutorial, D refreshes the shop only at three tutorial states, each
                // with a fixed set of six runics taken from the atlas tiers; at other tutorial
                // states it does nothing.
                if (!playermanager.doneTutorial)
                {
                    // Each of these checks advances the narrative and then restocks the shop, paid
                    // for because isFree is false, so canRefreshShop can still refuse it.
                    if (playermanager.tutorialState == 19 + statusPrefix)
                    {
                        playermanager.narrativeStep();
                        List<runicData> runicsToBeShown = new List<runicData>();
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][1]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][0]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        refreshShop(false, runicsToBeShown);
                    }
                    if (playermanager.tutorialState == 31 + statusPrefix)
                    {
                        playermanager.narrativeStep();
                        List<runicData> runicsToBeShown = new List<runicData>();
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[1][2]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[1][0]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[1][1]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        refreshShop(false, runicsToBeShown);
                    }
                    if (playermanager.tutorialState == 58 + statusPrefix)
                    {
                        playermanager.narrativeStep();
                        List<runicData> runicsToBeShown = new List<runicData>();
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][3]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][7]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[1][1]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
                        refreshShop(false, runicsToBeShown);
                    }


                }
                else
                {
                    // With the tutorial done, D is a paid reroll of the normal shop slots.
                    refreshShop(false);
                }




            }

        }
        // The key-up check runs before the held-key check in the same Update, so a release resets
        // the long-press timer through fUp.
        if (Input.GetKeyUp("f"))
        {
            if (inBattle)
            {
                fUp();


            }

        }
        if (Input.GetKeyUp("c"))
        {
            if (inBattle)
            {
                gridCraft();
            }
        }
        if (Input.GetKeyUp("i"))
        {
            if (inBattle)
            {
                ui.enemyPanelActivate();
            }
        }
        if (Input.GetKeyUp("q"))
        {
            if (inBattle)
            {
                ui.runicPanelActivate();
            }
        }
        if (Input.GetKey("f"))
        {
            if (inBattle)
            {
                fHold();

            }

        }




        // Escape opens or closes the pausing battle menu in battle, and the popup menu elsewhere
        // without changing time scale.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (inBattle)
            {
                battleMenuToggle();
            }
            else
            {
                popupMenuToggle();
            }
        }
    }




    /// <summary>
    /// Called each frame F is held; it uses unscaled time, so the long press still counts while the
    /// game is paused.
    /// </summary>
    public void fHold()
    {
        longPressSecsLeft -= Time.unscaledDeltaTime;
        // Progress is shown only after 0.4 s of holding, so a short tap shows no bar.
        if (longPressSecs - longPressSecsLeft > 0.4f)
        {
           
            ui.onFLongHold(longPressSecs - longPressSecsLeft, longPressSecs);
            
        }
        // Once the full 2 s have passed, every further frame buys XP worth the held time times
        // player level; for example, at level 3 after 2.1 s held this is buyXP(6.3).
        if (longPressSecsLeft < 0f)
        {


            playermanager.buyXP((longPressSecs - longPressSecsLeft) * playermanager.playerLevel);
           
        }
    }

    /// <summary>
    /// On release, a fixed 4 XP purchase is attempted unless toBuyXp is false, and the hold timer
    /// and its bar always reset.
    /// </summary>
    public void fUp(bool toBuyXp = true)
    {
        if (toBuyXp)
        {
            playermanager.buyXP(4f);
        }
     
        longPressSecsLeft = longPressSecs;
        ui.onFLongHold(0f, longPressSecs);
    }

    /// <summary>
    /// The menu's new active state decides the pause, so opening pauses and closing resumes;
    /// resuming also clears any halt, because pause is called with toHalt false.
    /// </summary>
    public void battleMenuToggle()
    {
        inBattleMenu.SetActive(!inBattleMenu.activeSelf);
        pause(inBattleMenu.activeSelf);






    }

    /// <summary>
    /// Toggles visibility only, without pausing.
    /// </summary>
    public void popupMenuToggle()
    {
        popUpMenu.SetActive(!popUpMenu.activeSelf);
    }


    /// <summary>
    /// Passes each new enemy to every owned runic's spawn hook.
    /// </summary>
    public void onEnemySpawn(Enemy e)
    {
        foreach (runic r in playermanager.ownedRunics)
        {
            r.onEnemySpawn(e);
        }
    }

    /// <summary>
    /// A paid refresh (isFree false) first asks the player manager whether it is allowed and stops
    /// if not; the free default is used at game start.
    /// </summary>
    public void refreshShop(bool isFree = true, List<runicData> specify = null)
    {
        if (!isFree)
        {
            if (!playermanager.canRefreshShop())
                return;
        }



        // Without a list, the first five shop slots restock randomly, or six with the Coin relic,
        // which needs at least that many rows in column 0.
        if (specify == null)
        {
            int slotsToRestock = 5;
            if (playermanager.hasRelic("Coin"))
            {
                slotsToRestock = 6;
            }


            for (int i = 0; i < slotsToRestock; i++)
            {
                shopGrid sg = (shopGrid)shopGrids[i, 0];
                sg.refreshSlot();
            }
        }
        else
        {

            // With a list, slot i gets specify[i], limited by whichever is smaller, so extra
            // entries are ignored and a shorter list leaves the remaining slots unchanged.
            for (int i = 0; i < Mathf.Min(shopGrids.Length, specify.Count); i++)
            {
                shopGrid sg = (shopGrid)shopGrids[i, 0];
                sg.refreshSlot(specify[i]);
            }

        }


    }




    public int gameStartSeconds = 0;
    /// <summary>
    /// Infinite coroutine started once in Start; WaitForSeconds uses scaled time, so the ticks stop
    /// while Time.timeScale is 0.
    /// </summary>
    public IEnumerator secondsCount()
    {
        while (true)
        {
            // The counter goes up before the wait, so it already reads 1 in the first second.
            gameStartSeconds++;
            yield return new WaitForSeconds(1f);
            // Runics, enemies and puppets tick only in battle, in that order, but the player
            // manager ticks every second, in battle or not.
            if (inBattle)
            {

                foreach (runic r in playermanager.ownedRunics)
                {
                    r.endOfSecond();

                }
                foreach (Enemy e in enemiesList)
                {
                    e.endOfSecond();
                }
                foreach (puppet p in puppetsList)
                {
                    p.endOfSecond();
                }

            }
            playermanager.endOfSecond();


        }

    }

    /// <summary>
    /// Turn hooks forward to the player manager; startOfWave maps onto startOfTurn, and endOfWave
    /// ends with endOfTurn.
    /// </summary>
    public void endOfTurn()
    {
        playermanager.endOfTurn();
    }

    public void startOfTurn()
    {
        playermanager.startOfTurn();
    }

    public void onWaveBuffer()
    {
        playermanager.waveBuffer();
    }


    public void startOfWave()
    {
        startOfTurn();
    }


    /// <summary>
    /// Order at wave end: each owned runic, then the player manager, then a possible tutorial step,
    /// then the end-of-turn hook.
    /// </summary>
    public void endOfWave()
    {
        foreach (runic r in playermanager.ownedRunics)
        {
            r.endOfWave();
        }

     
        playermanager.endOfWave();

        // Tutorial states 9, 28 and 35 (plus statusPrefix) move forward when a wave ends;
        // tutorialStateUpdate starts the scripted waves tied to those same states.
        if (playermanager.tutorialState == 9 + statusPrefix || playermanager.tutorialState == 28 + statusPrefix || playermanager.tutorialState == 35 + statusPrefix)
        {
            if (!playermanager.doneTutorial)
            {
                playermanager.narrativeStep();
            }
        }

        endOfTurn();
    }

    /// <summary>
    /// fromWave defaults to -1, and -1 % n is -1 in C#, so a boss takedown without a wave number
    /// passes none of the modulo checks below.
    /// </summary>
    public void onTakeDown(bool isBoss = false, int fromWave = -1)
    {
        playermanager.onTakeDown(isBoss);
        if (isBoss)
        {

             // The checks are independent: for example, wave 1000 in endless meets both the % 1000
             // and the % 100 checks.
             if (fromWave % 1000 == 0)
            {
                playermanager.tryCompleteAchievement(achievementTypes.superTower);
            }          

            // In endless, every hundredth boss wave gives the achievement at E30Tower plus
            // difficulty (difficulty 2 gives E30Tower + 2) and calls activateCall(true).
            if (fromWave % 100 == 0 && mode == gameMode.endless)
            {
                playermanager.tryCompleteAchievement(((int)achievementTypes.E30Tower + difficulty));
                if (playermanager.traditionalTowerDefender)
                {
                    playermanager.tryCompleteAchievement(achievementTypes.traditional);
                }
                ui.activateCall(true);
            }
            // In battle mode, every fiftieth boss wave ends the run as endType 2; the star check
            // below still runs after onGameEnd returns.
            if (fromWave % 50 == 0 && mode == gameMode.battle)
            {
                playermanager.tryCompleteAchievement(((int)(achievementTypes.normalCompleted + difficulty)));
                onGameEnd(2);
               
            }

            // Ten waves past each hundred, for example wave 110, the call is switched off again.
            if (fromWave % 100 == 10)
            {
                ui.activateCall(false);
            }
         



            // Star thresholds are waves 20, 50 and 100 in endless and 20, 30 and 50 in battle; the
            // last argument is always false in the first branch and true in the second.
            if (mode == gameMode.endless)
            {
                if (fromWave == 20)
                {
                    playermanager.getStar(difficulty, 1, mode == gameMode.battle);
                }
                else if (fromWave == 50)
                {
                    playermanager.getStar(difficulty, 2, mode == gameMode.battle);
                }
                else if (fromWave == 100)
                {
                    playermanager.getStar(difficulty, 3, mode == gameMode.battle);
                }
            }
            else
            {
                if (fromWave == 20)
                {
                    playermanager.getStar(difficulty, 1, mode == gameMode.battle);
                }
                else if (fromWave == 30)
                {
                    playermanager.getStar(difficulty, 2, mode == gameMode.battle);
                }
                else if (fromWave == 50)
                {
                    playermanager.getStar(difficulty, 3, mode == gameMode.battle);
                }
            }

        }

    }

    /// <summary>
    /// Ends the run as endType 2, which doubles score and spoils.
    /// </summary>
    public void reactCall()
    {
        onGameEnd(2);
    }

    /// <summary>
    /// Cycles 1, 2, 3, 1; while stopped (gameSpeed 0) it goes back to 1, and it always unpauses and
    /// clears any halt.
    /// </summary>
    public void shiftGameSpeedMult()
    {
        if(gameSpeedMult >= 3 || gameSpeed == 0)
        {
            gameSpeedMult = 1;
        }
        else
        {
            gameSpeedMult += 1;
        }

        pause(false);
    }

    /// <summary>
    /// Battle mode uses this as an index into levelModeDifficultyScaling; endless mode uses it
    /// directly as the difficulty value.
    /// </summary>
    public int difficulty = 1;
    public itemPanel endGameSpoilsIndicator;
    /// <summary>
    /// Set on the first enableRunePage call, so updateEquippedRunes runs only once; nothing in this
    /// class sets it back.
    /// </summary>
    public bool hasRunePageInitialized = false;

    // start of game

    public void createGridsByMap(mapData mData)
    {
   

        // Takes a map, places its grids, and then places the shop, crafting and XP bar from an
        // offset of the shop start; for example, shopStartPosition (2, 20) gives an offset of
        // (10.75, 7, 0).
        Vector3 shopOffset = new Vector3(mData.shopStartPosition.x + 8.75f, mData.shopStartPosition.y - 13, 0f);


        mapGrids = gridmeshcreate.createFriendly(mData.mainMap);
        friendlyGrids = gridmeshcreate.friendlyMapGrids;
     

        // extraMarks random friendly grids get a kind: indices 0 to 8 are class kinds and 9 to 17
        // race kinds, because the integer Range excludes 18, so kindsIDs needs at least 18
        // entries.
        if(playermanager.playerSpecialBonusItems.extraMarks > 0)
        {
            foreach(baseGrid bg in utils.GetRandomElements(friendlyGrids, playermanager.playerSpecialBonusItems.extraMarks))
            {
                int kindIndex = UnityEngine.Random.Range(0, 18);

                if (kindIndex < 9)
                {
                    bg.kindApplied = theAtlas.kindsIDs[kindIndex];
                    bg.kindAppliedType = kindType.classKind;

                }
                else
                {
                    bg.kindApplied = theAtlas.kindsIDs[kindIndex];
                    bg.kindAppliedType = kindType.raceKind;

                }





            }
        }
        // Entrances go to the wave manager here, before onGameStart calls wavemanager.gameStart.
        allHomeGrids = gridmeshcreate.allHomeGrids;
        wavemanager.setEntrances(gridmeshcreate.entrances);
        specGrids = gridmeshcreate.createSpec(playermanager.numOfSpecRows);
        shopGrids = gridmeshcreate.createShop(mData.shopStartPosition);
        specialGrids = gridmeshcreate.createSpecial(shopOffset);


        // Crafting and result grids are taken by position from createSpecial's list and cast to
        // their subtypes, so that list's order and types must stay fixed.
        for (int i = 0; i < 3; i++)
        {
            craftingGrids[i] = (craftingGrid)specialGrids[i + 3];
        }
        resultingGrids = (resultingGrid)specialGrids[6];
        // The result grid accepts manual placement only with the enhance unlock; gridCraft's
        // enhance branch depends on something being placed there.
        if (playermanager.playerSpecialBonusItems.unlockedEnhanceRunic)
        {
            resultingGrids.canPlace = true;
        }
 



 

        // indicate the playerlevel pos
        ui.playerXPBar.gameObject.transform.position = new Vector3(0, 11.1f, 0) + shopOffset;


    }



    /// <summary>
    /// Grids are created first, then the player, wave manager and UI start, then the shop is
    /// stocked; inBattle is set only after that.
    /// </summary>
    public void onGameStart()
    {
        gameStartSeconds = 0;
      




        gameSpeed = 1f;
        gameSpeedMult = 1;

        if (mode == gameMode.battle)
        {
            // Each mode saves its own difficulty key, matching what Start and setGameMode read
            // back; endless also saves the chosen map.
            PlayerPrefs.SetInt("level", difficulty);

            createGridsByMap(theAtlas.allMaps[difficulty]);

        }
        else if (mode == gameMode.endless)
        {

            PlayerPrefs.SetInt("difficulty", difficulty);
            PlayerPrefs.SetInt("map", playermanager.mapSelected);
            createGridsByMap(theAtlas.allMaps[playermanager.mapSelected]);


        }



        playermanager.onGameStart();
        // The wave manager receives the scaled difficulty from calcActualDifficulty, not the raw
        // index.
        wavemanager.gameStart(calcActualDifficulty(), playermanager.doneTutorial);
        ui.onGameStart(playermanager);

        // The two conditions are exact opposites, so one branch always runs: the tutorial start
        // (battle, difficulty 0, tutorial not done) gets a fixed free shop.
        if (playermanager.doneTutorial || difficulty != 0 || mode != gameMode.battle)
        {
            refreshShop();
        }
        else if (!playermanager.doneTutorial && difficulty == 0 && mode == gameMode.battle)
        {
            List<runicData> runicsToBeShown = new List<runicData>();
            runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][0]);
            runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][4]);
            runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
            runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
            runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
            runicsToBeShown.Add(theAtlas.runicLibraryByTier[0][6]);
            refreshShop(true, runicsToBeShown);
        }

        
        inBattle = true;
        isForceDragging = false;
   

        inBattleMenu.SetActive(false);


        // Restores time scale for the new run, and also clears any halt left from the menu.
        pause(false);
        gameCamera.gameObject.GetComponent<cameraManager>().resetPosition();
        deckEditionToggle(false);

        playermanager.gainEditPoint(1);







    }

    /// <summary>
    /// Destroys the run's world, turns the gathered resources into spoils on the results panel, and
    /// then drops random spoils one at a time through the uncover coroutine.
    /// </summary>
    public void onGameEnd(int endType = 0)
    {
        // endType 0 means fail, endType 1 means win(conquer all), endType 2 means quit due to being boring        
        if (!playermanager.doneTutorial)
        {
            playermanager.setTutorialState(2);

        }
        


        // Type 2 doubles both score and spoil count before the rune bonus check and the random
        // drops read them.
        if (endType == 2)
        {
            playermanager.score *= 2;
            playermanager.numSpoils *= 2;
        }


        // Time is restored before the results screen, so the uncover coroutine's scaled waits run.
        pause(false);

        
        foreach (List<baseGrid> eachRow in mapGrids)
        {
            foreach (baseGrid eachGrid in eachRow)
            {
                Destroy(eachGrid.gameObject);
            }
        }
        
        foreach (baseGrid eachGrid in specGrids)
        {
            Destroy(eachGrid.gameObject);
        }

        foreach(baseGrid eachGrid in specialGrids)
        {

            Destroy(eachGrid.gameObject);
        }

        foreach (baseGrid eachGrid in shopGrids)
        {
            
            // Shop slot items are destroyed separately from their grids.
            if (((shopGrid)eachGrid).inSlotItem != null)
            {
                Destroy(((shopGrid)eachGrid).inSlotItem.gameObject);
                
            }
           
            Destroy(eachGrid.gameObject);
        }

        foreach (Enemy e in enemiesList)
        {

            GameObject.Destroy(e.gameObject);

        }
        enemiesList = new ArrayList();

        foreach (puppet p in puppetsList)
        {

            GameObject.Destroy(p.gameObject);

        }
        puppetsList = new ArrayList();
        foreach (runic r in playermanager.ownedRunics)
        {

            GameObject.Destroy(r.gameObject);

        }




        // The UI is told about the end while ownedRunics still holds the destroyed runics; the
        // list is replaced right after.
        ui.onGameEnd(playermanager, endType);
        playermanager.ownedRunics = new ArrayList();


        wavemanager.gameEnd();

        endGameSpoilsIndicator.removeAllItems();

        // Souls, each nonzero mine tier and any shards are listed; the enum name mine1 to mine5
        // and the colour both come from the same index i, so minesAquired and qualityColors need
        // five entries.
        spoilData soulSpoil = new spoilData(spoilKind.soul, playermanager.soulsAquired);
        endGameSpoilsIndicator.getItem(soulSpoil);

        for(int i = 0; i < 5; i ++)
        {
            if(playermanager.minesAquired[i] != 0)
            {
                endGameSpoilsIndicator.getItem(new spoilData((spoilKind)System.Enum.Parse(typeof(spoilKind), "mine" + (i + 1)), playermanager.minesAquired[i], runic.qualityColors[i]));

            }
        }
        if(playermanager.shardsAquired > 0)
        {
            endGameSpoilsIndicator.getItem(new spoilData(spoilKind.enemyShard, playermanager.shardsAquired));
        }
        if (endType == 2) {
            // The entries above are listed again below as they are credited, so they are cleared.
            endGameSpoilsIndicator.removeAllItems();


            spoilData soulToGet = new spoilData(spoilKind.soul, playermanager.soulsAquired);
            endGameSpoilsIndicator.getItem(soulToGet);
            playermanager.receiveSpoilContent(soulToGet);

            for (int i = 0; i < 5; i++)
            {
                if (playermanager.minesAquired[i] != 0)
                {
                    spoilData toGet = new spoilData((spoilKind)System.Enum.Parse(typeof(spoilKind), "mine" + (i + 1)), playermanager.minesAquired[i], runic.qualityColors[i]);
                    endGameSpoilsIndicator.getItem(toGet);
                    playermanager.receiveSpoilContent(toGet);

                }
            }
            if (playermanager.shardsAquired > 0)
            {
                spoilData toGet = new spoilData(spoilKind.enemyShard, playermanager.shardsAquired);
                endGameSpoilsIndicator.getItem(toGet);
                playermanager.receiveSpoilContent(toGet);
            }


        }


        // With runes unlocked, a score of 1000 or more adds a rune built from the score; this goes
        // through the runeData overload of getSpoil, which credits it.
        if (playermanager.score >= 1000 && playermanager.unlockedRunes)
        {
            // extra bonus!
            getSpoil(endGameSpoilsIndicator, new runeData(playermanager.score));

        }








        // Random drops run as a coroutine, so playermanager.onGameEnd and inBattle = false run
        // before any of them are shown.
        StartCoroutine(uncover(endGameSpoilsIndicator, -1, true, null, null, true));







        playermanager.onGameEnd();
        inBattle = false;
    }
    public void quitGame()
    {
        Application.Quit();
    }
    public List<spoilData> spoilsPool = null;
    /// <summary>
    /// Drops playermanager.numSpoils random spoils, each credited and shown, and then saves. The
    /// first drop is immediate, the next waits 0.19 s, then 0.18 s and so on, down to a minimum of
    /// 0.01 s from the twentieth drop.
    /// </summary>
    public IEnumerator uncover(itemPanel ip, int specifyLevel = -1, bool canGiveSoul = true, TMPro.TextMeshProUGUI counter = null, Button continueButton = null, bool canVariate = false)
    {
        // Clearing the pool makes getRandomSpoil rebuild it once for this uncover run, using the
        // current eligibility.
        spoilsPool = null;
        float dropSecs = 0f;
        float decWaitTime = 0f;
        while (playermanager.numSpoils > 0)
        {
            yield return new WaitForSeconds(dropSecs);
            // The count is decremented before each drop, so the loop ends when it reaches zero and
            // does nothing when it starts at zero or below.
            playermanager.numSpoils -= 1;
            decWaitTime += 0.01f;
            dropSecs = Mathf.Max(0.01f, 0.2f - decWaitTime);
            getRandomSpoil(ip, specifyLevel, canGiveSoul, canVariate);
            ui.keepUpdateSpoils(playermanager, counter, continueButton);
            
        }

        playermanager.savePlayerData(false);

    }

    /// <summary>
    /// Picks one entry uniformly from the pool, sets its level and quantity, and gives it to the
    /// player and the panel.
    /// </summary>
    public void getRandomSpoil(itemPanel ip, int spoilLevel = -1, bool canGiveSoul = true, bool canVariate = false)
    {
        if (spoilsPool == null)
        {

            spoilsPool = getPossibleSpoils(runicsAtlas.allSpoilsPool, canGiveSoul);

        }

        int index = UnityEngine.Random.Range(0, spoilsPool.Count);
        //store the random chosen one
        spoilData toReceive = spoilsPool[index];
        // A negative level means it is derived from difficulty through calcSpoilByDifficulty.
        if (spoilLevel < 0)
        {
            spoilLevel = calcSpoilByDifficulty();
        }
        // Only mine kinds in the range mine1 to mine5 can vary, with a chance of 10 plus
        // spoilLevel / 10 percent under integer division; level 45 gives 14%.
        if(canVariate && toReceive.spoilKind >= spoilKind.mine1 && toReceive.spoilKind <= spoilKind.mine5)
        {
            if(UnityEngine.Random.Range(0, 100) < (10 + spoilLevel / 10))
            {
                toReceive = toReceive.variation();
            }
        }
        toReceive.spoilLevel = spoilLevel;
        toReceive.byDefaultQuantity();

        
        getSpoil(ip, toReceive);


    }

    /// <summary>
    /// Collects the atlas spoil entries whose isInPool accepts the current player and the soul
    /// permission.
    /// </summary>
    public List<spoilData> getPossibleSpoils(List<spoilData> allSpoilsPool, bool canGiveSoul = true) {
        List<spoilData> toReturn = new List<spoilData>();
        foreach (spoilData sd in runicsAtlas.allSpoilsPool)
        {
            if (sd.isInPool(playermanager, canGiveSoul))
            {
                toReturn.Add(sd);
            }
        }
        return toReturn;
    }






    /// <summary>
    /// Credits the spoil to the player unless playerReceive is false, then shows it on the panel.
    /// </summary>
    public void getSpoil(itemPanel ip, spoilData toAcquire, bool playerReceive = true)
    {
        if (playerReceive)
        {
            playermanager.receiveSpoilContent(toAcquire);
        }
        ip.getItem(toAcquire);
    }

    /// <summary>
    /// Rune version: credits through receiveRune and shows it on the panel with both flags false.
    /// </summary>
    public void getSpoil(itemPanel ip, runeData toAcquire, bool playerReceive = true)
    {
        if (playerReceive)
        {
            playermanager.receiveRune(toAcquire);
        }
        ip.getItem(toAcquire, false, false);
    }


    // other helper funcs







    // difficulty calculation
    public float[] levelModeDifficultyScaling =
    {
        0,
        1,
        1.5f,
        2,
        2.75f,
        3.5f,
        4f,
        4.5f,
        4.75f,
        5

};
    /// <summary>
    /// Endless returns the difficulty itself; battle maps the index through
    /// levelModeDifficultyScaling, so battle index 2 gives 1.5 and index 0 gives 0. Through
    /// setDifficulty the index stays in 0 to 5.
    /// </summary>
    public float calcActualDifficulty()
    {
        if (mode == gameMode.endless)
        {
            return difficulty;
        }
        else if (mode == gameMode.battle)
        {


            return levelModeDifficultyScaling[difficulty];
        }
        else
        {
            Debug.LogError("error: unexpected game mode type");
            return 0;
        }
    }

    /// <summary>
    /// The player's spoil level plus 5 per point of scaled difficulty above 1, floored at 0; spoil
    /// level 3 at battle index 0 (scaled 0) gives max(3 - 5, 0) = 0.
    /// </summary>
    public int calcSpoilByDifficulty()
    {
        float diff = calcActualDifficulty();
        return (int)(Mathf.Max(playermanager.spoilLevel + 5f * (diff - 1), 0));
    }

    public void backToMenu()
    {
        ui.backToMenu(playermanager);

    }

    /// <summary>
    /// Without arguments, stops the game if it is running and resumes it if it is stopped; either
    /// way any halt is cleared.
    /// </summary>
    public void pause()
    {
        pause(gameSpeed != 0);
    }


    /// <summary>
    /// Two separate zero-or-one factors: the pause factor comes from menus, and the halt factor
    /// from panels that stop play.
    /// </summary>
    public static float pauseSpeed = 1f;
    public static float haltSpeed = 1f;
    public void pause(bool toPause, bool toHalt = false)
    {
        if (toPause)
        {


            Physics.autoSyncTransforms = true;
            pauseSpeed = 0f;
        }
        else
        {


            Physics.autoSyncTransforms = false;
            pauseSpeed = 1f;
        }
        if (toHalt)
        {
            haltSpeed = 0;
        }
        else
        {
            haltSpeed = 1;
        }

        // The final speed is the product of the three factors, so either factor at 0 stops time;
        // for example, multiplier 2, not paused and not halted gives timeScale 2. Transform
        // auto-sync ends up on only when the speed is 0.
        gameSpeed = gameSpeedMult * pauseSpeed * haltSpeed;
        Physics.autoSyncTransforms = gameSpeed == 0;
        Time.timeScale = gameSpeed;

        ui.updateGameSpeedDisplay(gameSpeed);



    }

    public void giveCash(float amount)
    {
        playermanager.getCash(amount);
    }

    public void giveSoul(float amount)
    {
        playermanager.getSoul(amount, true);
    }

    public List<Enemy> getRandomEnemies(int count)
    {
        List<Enemy> result = new List<Enemy>();


        return result;
    }
    /// <summary>
    /// Picks up to numbers enemies, optionally skipping bosses. A range of 999 or more with no
    /// exclusion skips the distance test, and any other call keeps enemies closer than range that
    /// are not the excluded one.
    /// </summary>
    public List<Enemy> pickRandomEnemies(int numbers, Vector3 originalRunicPos, float range, Enemy exclusion, bool canBeBoss = true)
    {
        List<Enemy> enemiesInRange = new List<Enemy>();

        if (exclusion != null || range < 999f)
        {
            for (int i = 0; i < enemiesList.Count; i++)
            {
                Enemy e = (Enemy)enemiesList[i];
                if (canBeBoss || !e.isBoss)
                {
                    if ((utils.distanceFrom(e.transform.position, originalRunicPos) < range) && (!e.Equals(exclusion)))
                    {
                        enemiesInRange.Add(e);
                    }

                }
                   

            }
        }
        else
        {

            for (int i = 0; i < enemiesList.Count; i++)
            {
                Enemy e = (Enemy)enemiesList[i];
                
                if (canBeBoss || !e.isBoss)
                {
                    enemiesInRange.Add(e);
                }
                
            }

        }

        // When too few enemies qualify, all of them are returned in list order.
        if (enemiesInRange.Count <= numbers)
        {
            return enemiesInRange;
        }
        else
        {
            // Sequential sampling: each enemy is taken with probability (still needed) / (still
            // left). For 2 of 5, the first is taken at 2/5; if it was taken, the next is taken at
            // 1/4, otherwise at 2/4.
            List<Enemy> result = new List<Enemy>();
            int n = numbers;
            int N = enemiesInRange.Count;
            foreach (Enemy e in enemiesInRange)
            {
                double roll = UnityEngine.Random.Range(0f, 1f);
                float probability = (float)n / N;
                
                if (roll < probability)
                {
                    result.Add(e);
                    n -= 1;
                    N -= 1;
                }
                else
                {
                    N -= 1;
                }
            }
            return result;
        }
    }

    public static void authorizePrint(string s)
    {
        print(s);
    }

    /// <summary>
    /// Static wrapper over Instantiate with a position, rotation and parent.
    /// </summary>
    public static GameObject authorizeInstantiate(GameObject go, Vector3 position, Quaternion q, Transform parent)
    {
        return Instantiate(go, position, q, parent);
    }

    public void enableTechTree()
    {
        ui.enableTechTree();
    }

    public void disableTechTree()
    {
        ui.disableTechTree();
    }

    public void enableShopPanel()
    {
        ui.enableShopPanel();
    }
    public void disableShopPanel()
    {
        ui.disableShopPanel();
    }

    /// <summary>
    /// Each owned rune's level is recalculated before the page is shown, and the buff is recomputed
    /// after the UI is built.
    /// </summary>
    public void enableRunePage()
    {
        foreach(runeData rd in playermanager.ownedRunes)
        {
            rd.calcLevel();
        }
        if (!hasRunePageInitialized)
        {
            playermanager.updateEquippedRunes();
            hasRunePageInitialized = true;
        }
        
        ui.enableRunePage(playermanager);
        playermanager.ownedRunePage.updateBuff();
    }

    public void disableRunePage()
    {
        ui.disableRunePage();
    }



    // reward multiplier
    public float getRewardMultiplier(float ret, bool isCash = false)
    {
        // The player's own multiplier times the difficulty factor from calcRewardByDifficulty.
        return playermanager.getRewardMultiplier(ret, isCash) * calcRewardByDifficulty(isCash);


    }

    /// <summary>
    /// Cash is never scaled by difficulty. Other rewards scale by the scaled difficulty, and below
    /// 0.01 they are halved instead of zeroed; for example, battle index 3 gives x2 and battle
    /// index 0 gives x0.5.
    /// </summary>
    public float calcRewardByDifficulty(bool isCash = false)
    {

        float diff = calcActualDifficulty();

        float ret = 1f;
        if (!isCash)
        {

            if (diff < 0.01)
            {
                ret *= 0.5f;
            }
            else
            {
                ret *= diff;
            }


        }




        return ret;
    }

    /// <summary>
    /// Crafts from whatever sits in the three crafting grids, after canCraft allows it. With the
    /// result grid empty: one runic becomes equipment, two runics make a random runic, and three
    /// runics may match an unlocked recipe. With something already in the result grid, it enhances
    /// that item.
    /// </summary>
    public void gridCraft()
    {
        if (!playermanager.canCraft())
        {
            return;
        }

        // Occupied crafting grids are collected in grid order, so gaps are skipped; a runic in the
        // third grid alone still counts as one ingredient.
        List<placeableObject> gridObjects = new List<placeableObject>();


        foreach (craftingGrid cg in craftingGrids)
        {
            if (cg.placedObject != null)
            {
                gridObjects.Add(cg.placedObject);
            }
        }


        if (resultingGrids.placedObject == null)
        {


            // try to find a single item to craft a equipment
            if (gridObjects.Count == 1 ) {
                if(gridObjects[0] is runic)
                {
                    if (!playermanager.doneTutorial && playermanager.tutorialState == 54 + statusPrefix)
                    {
                        playermanager.narrativeStep();
                    }
                    ((runic)gridObjects[0]).sacrificeToEquipment(resultingGrids.gameObject.transform.position, false);
                    playermanager.craftDone();
                }
            }



            if (gridObjects.Count == 2 &&
                gridObjects[0] is runic
                && gridObjects[1] is runic)
            {
                // The integer Range excludes its upper end, so the library index resultTier - 1 is
                // drawn uniformly between the two ingredient tiers, inclusive; tiers 2 and 4 give
                // index 2, 3 or 4.
                int resultTier = 1 + UnityEngine.Random.Range(Mathf.Min(((runic)gridObjects[0]).tier, ((runic)gridObjects[1]).tier), Mathf.Max(((runic)gridObjects[0]).tier, ((runic)gridObjects[1]).tier) + 1);


                int numOfRunics = theAtlas.runicLibraryByTier[resultTier - 1].Count;
                int indexOfRunics = UnityEngine.Random.Range(0, numOfRunics);
                runicData runicToBuild = theAtlas.runicLibraryByTier[resultTier - 1][indexOfRunics];




                // The runic field's runicID and inShopOrLibrary are set before its GameObject is
                // cloned for the result; the result keeps 80% of each ingredient's XP.
                runic.runicID = runicToBuild.runicID;
                runic.inShopOrLibrary = true;
                GameObject result = GameObject.Instantiate(runic.gameObject, new Vector3(transform.position.x, transform.position.y, -0.2f), Quaternion.identity);
                resultingGrids.acceptObject(result.GetComponent<placeableObject>());
                result.GetComponent<runic>().absorbXP((runic)gridObjects[0], 0.8f, true);
                result.GetComponent<runic>().absorbXP((runic)gridObjects[1], 0.8f, true);

                playermanager.craftDone();








            }
            // try to find a tier 6 item with 3 tier5 items


            if (gridObjects.Count == 3 &&
            gridObjects[0] is runic
            && gridObjects[1] is runic
            && gridObjects[2] is runic)
            {

                List<string> ingredientIDs = new List<string>();
                ingredientIDs.Add(((runic)gridObjects[0]).runicID);
                ingredientIDs.Add(((runic)gridObjects[1]).runicID);
                ingredientIDs.Add(((runic)gridObjects[2]).runicID);

                // IDs are sorted so that the order of the grids doesn't matter, and they are
                // compared position by position with a recipe, so a match needs the recipe to be
                // listed in the same sorted order.
                ingredientIDs.Sort();

                bool canBuild = false;

                int indexOfRunicsTier6 = 0;

                // Only unlocked recipe indices are tested. The break leaves the index on the first
                // match, which is also used as the index in tier list 5; without a match canBuild
                // ends false.
                for (; indexOfRunicsTier6 < runicsAtlas.recipes.Count; indexOfRunicsTier6++)
                {
                    if (playermanager.unlockedTier6.Contains(indexOfRunicsTier6))
                    {
                        List<string> recipe = runicsAtlas.recipes[indexOfRunicsTier6];
                        canBuild = true;
                       
                        for (int k = 0; k < recipe.Count; k++)
                        {

                            if (recipe[k] != ingredientIDs[k])
                            {
                                canBuild = false;

                            }
                        }
                        if (canBuild)
                        {
                           
                            break;
                        }
                        
                    }
                    
                };

                if (canBuild)
                {
 
                    runicData runicToBuild = theAtlas.runicLibraryByTier[5][indexOfRunicsTier6];




                    runic.runicID = runicToBuild.runicID;
                    runic.inShopOrLibrary = true;
                    GameObject result = GameObject.Instantiate(runic.gameObject, new Vector3(transform.position.x, transform.position.y, -0.2f), Quaternion.identity);
                    resultingGrids.acceptObject(result.GetComponent<placeableObject>());
                    result.GetComponent<runic>().absorbXP((runic)gridObjects[0], 0.8f, true);
                    result.GetComponent<runic>().absorbXP((runic)gridObjects[1], 0.8f, true);
                    result.GetComponent<runic>().absorbXP((runic)gridObjects[2], 0.8f, true);

                    playermanager.tryCompleteAchievement(achievementTypes.firstRecipeMade);
                    playermanager.craftDone();






                }
            }
        }
        else
        {
            // enhance a single item in CraftingGrid
            if (playermanager.playerSpecialBonusItems.unlockedEnhanceRunic)
            {
                // Every runic in the crafting grids gives all of its XP plus a flat 10 XP to the
                // runic in the result grid; items that are not runics are skipped.
                if (resultingGrids.placedObject is runic)
                {
                    foreach (placeableObject ingredient in gridObjects)
                    {
                        if (ingredient is runic)
                        {
                            resultingGrids.placedObject.GetComponent<runic>().absorbXP((runic)ingredient, 1.0f, true);
                            resultingGrids.placedObject.GetComponent<runic>().gainXP(10);
                        }
                    }


                }
            }


        }


    }


    public void shiftDifficulty(int amount)
    {
        setDifficulty(difficulty + amount);
    }

    /// <summary>
    /// Both modes clamp to 0 to 5, and any other mode keeps the raw value; the UI gets both the
    /// index and the scaled difficulty.
    /// </summary>
    public void setDifficulty(int amount)
    {
        difficulty = amount;
        if (mode == gameMode.battle)
        {
            if (difficulty < 0) difficulty = 0;
            if (difficulty > 5) difficulty = 5;
        }
        else if (mode == gameMode.endless)
        {
            if (difficulty < 0) difficulty = 0;
            if (difficulty > 5) difficulty = 5;

        }

        ui.onMenuDifficultyModified(difficulty, calcActualDifficulty());


    }
    public Toggle battleModeToggle;
    public Toggle endlessModeToggle;
    /// <summary>
    /// Reads which mode toggle is on, restores that mode's saved difficulty, and saves the mode; if
    /// neither toggle is on, it logs an error but still saves the current mode.
    /// </summary>
    public void setGameMode()
    {
        if (battleModeToggle.isOn)
        {
            mode = gameMode.battle;
            setDifficulty(PlayerPrefs.GetInt("level", 0));
        }
        else if (endlessModeToggle.isOn)
        {
            mode = gameMode.endless;
            setDifficulty(PlayerPrefs.GetInt("difficulty", 0));
        }
        else
        {
            Debug.LogError("Unexpected battle mode");
        }


        ui.checkMapActivation(playermanager);
        PlayerPrefs.SetInt("mode", (int)mode);
    }

    public gameMode mode;

    public void gainSpoil(int amount = 1)
    {
        playermanager.gainSpoil(amount);
    }

    public bool decideIfHasSpoil()
    {
        // spoilsDropRate works as a percentage: a rate of 25 is greater than a uniform roll in 0
        // to 100 about a quarter of the time.
        float roll = Random.Range(0f, 100f);
        if (playermanager.spoilsDropRate > roll)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Builds choices only when none are pending, so an unresolved set is shown again as it is.
    /// Building spends one regular charge, or one enhanced charge for the boss path.
    /// </summary>
    public void initializeBonus(lootType type = lootType.regular)
    {

        if (avaliableBonuses.Count == 0)
        {
            if (!isSTSMode)
            {
                // generate bonuses

                List<Bonus> legalBonuses = new List<Bonus>();
                // Regular mode offers 3 random unowned bonuses whose prerequisites are met, or 4
                // with the Glasses relic, each with its random values decided.
                foreach (Bonus b in theAtlas.bonusPool)
                {
                    if (!playermanager.hasRelic(b.id) && b.hasPrerequisites())
                    {
                        legalBonuses.Add(b);
                    }
                }

                int numOfBonusChoices = 3;
                if (playermanager.hasRelic("Glasses"))
                {
                    numOfBonusChoices = 4;
                }


                List<Bonus> result = utils.GetRandomElements(legalBonuses, numOfBonusChoices);


                foreach (Bonus b in result)
                {
                    b.randomDecide();
                    avaliableBonuses.Add(b);
                }


                playermanager.gainBonusAvaliable(-1);
            }
            else
            {
                // In STS mode, three tier draws are made; boss loot always uses tier 6, and other
                // loot rolls a tier from drawChance.
                bool isBossBonus = type == lootType.boss;


                for (int i = 0; i < 3; i++)
                {
                    int chosenTier;
                    if (isBossBonus)
                    {
                        chosenTier = 6;
                    }
                    else
                    {

                        chosenTier = utils.decideTier(UnityEngine.Random.Range(0, 100), playermanager.drawChance);


                        // A rolled tier above 5 logs an error and returns before any charge is
                        // spent or cards are generated, keeping the choices already added.
                        if (chosenTier > 5)
                        {
                            Debug.LogError("error: has tier > 5");
                            return;
                        }
                    }

                    int numOfBonuses = theAtlas.bonusPoolByTier[chosenTier - 1].Count;
                    int indexOfBonus = 0;
                    Bonus candidate = theAtlas.bonusPoolByTier[chosenTier - 1][indexOfBonus];
                    bool isDuplicate = true;

                    // A tier whose every entry is an owned relic or an offered choice ends the
                    // choices here, so fewer are offered.
                    if (theAtlas.bonusPoolByTier[chosenTier - 1].All(b => playermanager.hasRelic(b.id) || avaliableBonuses.Any(bn => bn.id == b.id && bn.otherCompareable == b.otherCompareable)))
                    {
                        break;
                    }

                    // Draws are repeated until the bonus is not a duplicate of an offered choice
                    // and not an owned relic; the check above leaves at least one such entry.
                    while (isDuplicate)
                    {
                        indexOfBonus = UnityEngine.Random.Range(0, numOfBonuses);
                        candidate = theAtlas.bonusPoolByTier[chosenTier - 1][indexOfBonus];

                        isDuplicate = false;

                        candidate.randomDecide();

                        foreach (Bonus bn in avaliableBonuses)
                        {

                            if (bn.id == candidate.id && bn.otherCompareable == candidate.otherCompareable)
                            {
                                isDuplicate = true;

                            }

                        }
                        if (playermanager.hasRelic(candidate.id))
                        {
                            isDuplicate = true;
                        }



                    }
                    avaliableBonuses.Add(candidate);


                }
                if (isBossBonus)
                {
                    playermanager.gainEnhancedBonusAvaliable(-1);
                }
                else
                {

                    playermanager.gainBonusAvaliable(-1);
                }
            }

        }

        if (avaliableBonuses.Count > 0)
        {

            ui.generateBonusCards();

        }

    }

    public void resetBonus()
    {
        avaliableBonuses = new List<Bonus>();
    }

    /// <summary>
    /// Card packs whose pool index is not yet in cardsBonuses.
    /// </summary>
    public List<CardPackbonus> getAvaliableCardPack()
    {
        List<CardPackbonus> result = new List<CardPackbonus>();

        for (int i = 0; i < theAtlas.cardPackBonusPool.Count; i++)
        {
            if (!playermanager.cardsBonuses.Contains(i))
            {
                result.Add(theAtlas.cardPackBonusPool[i]);
            }

        }
        return result;
    }
    /// <summary>
    /// Draws 3 packs from the available ones only when none are pending, so a pending set stays the
    /// same until resetCardPackBonus clears it.
    /// </summary>
    public void initializeCardPackBonus()
    {
        if(cardPackBonuses.Count == 0)
        {
            foreach(CardPackbonus cpb in utils.GetRandomElements(getAvaliableCardPack(), 3))
            {
                cardPackBonuses.Add(cpb);
            }
        }
    }


    public void resetCardPackBonus()
    {
        cardPackBonuses = new List<CardPackbonus>();
    }


    public List<Bonus> avaliableBonuses = new List<Bonus>();
    public List<CardPackbonus> cardPackBonuses = new List<CardPackbonus>();



    /// <summary>
    /// Starts the scripted tutorial waves. In each waveSpecifier, the three arrays are parallel and
    /// of equal length (14, 17 and 16 entries for the three states), and states 64 and 69 start a
    /// default wave.
    /// </summary>
    public void tutorialStateUpdate(int state)
    {
        if (state == 9 + statusPrefix)
        {
            if (!playermanager.doneTutorial)
            {
                wavemanager.waveStart(new waveSpecifier(5f, 20f, new int[] { 0, 0, 0, 0, 2, 2, 2, 2, 2, 1, 1, 1, 1, 1 },
                    new int[] { 1, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55, 60, 65 }, 
                    new int[] { 2, 3, 1, 4, 0, 2, 3, 1, 4, 0, 2, 3, 1, 4 }, false));
            }

        }
        if (state == 28 + statusPrefix)
        {
            if (!playermanager.doneTutorial)
            {
                wavemanager.waveStart(new waveSpecifier(5f, 20f, new int[] { 2, 2, 2, 2, 2, 2, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1 },
                    new int[] { 1, 2, 3, 4, 10, 11, 12, 13, 14, 15, 16, 20, 25, 30, 35, 40, 45 },
                    new int[] { 1, 3, 0, 4, 1, 3, 0, 4, 2, 1, 4, 1, 4, 2, 3, 2, 3 }, false));

            }

        }

        if (state == 35 + statusPrefix)
        {
            if (!playermanager.doneTutorial)
            {
                wavemanager.waveStart(new waveSpecifier(5f, 20f, new int[] { 2, 2, 2, 2, 0, 0, 0, 0, 4, 4, 4, 4, 1, 1, 1, 1 },
                    new int[] { 1, 2, 3, 4, 10, 11, 12, 13, 30, 35, 40, 45, 50, 55, 60, 65 },
                    new int[] { 1, 3, 0, 4, 1, 3, 0, 4, 2, 2, 1, 3, 0, 1, 2, 3 }, false));

            }

        }

        if (state == 64 + statusPrefix)
        {
            if (!playermanager.doneTutorial)
            {
                wavemanager.waveStart();

            }
        }
        if (state == 69 + statusPrefix)
        {
            if (!playermanager.doneTutorial)
            {
                wavemanager.waveStart();

            }
        }

    }


    public bool deckEditing = false;

    /// <summary>
    /// Flips edit mode and applies it to every deck entry shown; the overload sets it directly, and
    /// onGameStart uses that to turn editing off.
    /// </summary>
    public void deckEditionToggle()
    {
        deckEditing = !deckEditing;
        foreach (minimalRunicsInfo mri in ui.runicDeckDisplaying)
        {
            mri.activeEditButtons(deckEditing);
        }
    }
    public void deckEditionToggle(bool on)
    {
        deckEditing = on;
        foreach (minimalRunicsInfo mri in ui.runicDeckDisplaying)
        {
            mri.activeEditButtons(deckEditing);
        }
    }

    /// <summary>
    /// Stores the volume statically, saves it to preferences, and applies it to this object's
    /// AudioSource.
    /// </summary>
    public void shiftVolume(float vol)
    {
        volume = vol;
        PlayerPrefs.SetFloat("volume", volume);
        gameObject.GetComponent<AudioSource>().volume = volume;
    }
    public void shiftVolume(Slider sl)
    {
        shiftVolume(sl.value);
    }


    /// <summary>
    /// Saves 1 or 0, matching the check in Awake, then resets the atlas sprites to the new icon
    /// style.
    /// </summary>
    public void toggleSimplifiedIcons(Toggle toggle)
    {
        simpleIconMode = toggle.isOn;
        if (toggle.isOn)
        {
            PlayerPrefs.SetInt("simpleIcon", 1);


        }
        else
        {
            PlayerPrefs.SetInt("simpleIcon", 0);

        }
        theAtlas.resetSprite();
    }

    /// <summary>
    /// Dropdown indices not in languageMap are ignored.
    /// </summary>
    public void changeLanguage(Dropdown d)
    {
        if (languageMap.ContainsKey(d.value))
            changeLanguage(languageMap[d.value]);
    }

    /// <summary>
    /// Called from the first-launch picker; the tutorial state is decided only after the language
    /// is applied.
    /// </summary>
    public void finishPickingLanguage(Dropdown d)
    {
        languageSelect.SetActive(false);
        changeLanguage(d);
        playermanager.decideTutorialState();
    }

    /// <summary>
    /// Saves the code and reloads the atlas texts for it, then rebuilds UI texts and each
    /// description-owning object: tech nodes, achievements, abilities and base facilities.
    /// </summary>
    public void changeLanguage(string s)
    {
        selectedLanguage = s;
        PlayerPrefs.SetString("language", s);

        theAtlas.loadTextsAndLibraries(s);

        ui.reloadAllTexts();

        // reload all descriptions
        // tech tree
        foreach (abstractNode an in playermanager.ownedTechTree.allNodes)
        {
            an.resetDescription();
        }

        // achievement
        foreach (achievement a in runicsAtlas.allAchievementsAtlas)
        {
            a.reloadDescription();
        }
        // ability
        foreach (abstractAbility  aa in playermanager.ownedAbilities)
        {
            aa.reloadDescription();
        }
        // base facilites
        foreach (shopFacility sf in playermanager.baseFacilities)
        {
            sf.initDescription();
        }

        // Resyncs every language dropdown, including ones other than the one that triggered this
        // change.
        refreshLanguageDD();
    }

    /// <summary>
    /// An unknown code maps to index 0. Setting Dropdown.value invokes onValueChanged, so each
    /// dropdown's listeners are swapped for an empty event while the value is set and then
    /// restored; without that, changeLanguage would call back into this method.
    /// </summary>
    public void refreshLanguageDD(bool changeCurrVal = true)
    {
        int languageIndex;
        if (languageIndexMap.ContainsKey(selectedLanguage))
        {
            languageIndex = languageIndexMap[selectedLanguage];
        }
        else
        {
            languageIndex = 0;
        }
        // refresh all dropdowns
        foreach (Dropdown d in languageChangingDD)
        {
            Dropdown.DropdownEvent savedListener = d.onValueChanged;
            d.onValueChanged = new Dropdown.DropdownEvent();
            if (changeCurrVal)
            {
                d.value = languageIndex;
            }

            d.onValueChanged = savedListener;
        }

    }

}
