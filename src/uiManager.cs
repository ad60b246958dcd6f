/*
 * Drives the game's interface. It swaps the menu and battle canvases, slides side panels in and
 * out, and writes player, wave, deck and reward numbers into text widgets. Other components call
 * its public methods with a playerManager or waveManager, and each method reads those and pushes
 * formatted values, mostly through utils.floatToStr, into the linked widgets. Nothing is polled
 * each frame, since Update is empty. Awake and Start must run first: they resolve the gameManager,
 * register the toggle listeners, look up child holders and hide the popup panels. Objects built
 * from prefabs are kept in lists so the next refresh can destroy them before rebuilding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Linq;
using DG.Tweening;


/// <summary>
/// Expects a gameManager on the same GameObject, because both Awake and Start fetch it with
/// gameObject.GetComponent.
/// </summary>
public class uiManager : MonoBehaviour
{
    //Forth tab:
    public GameObject gm;
    /// <summary>
    /// Filled in Awake from this GameObject when left empty, and assigned again in Start by the
    /// same lookup. Most methods reach player state through its playermanager.
    /// </summary>
    public gameManager gamemanager;
    //Game Objs:
    //Panels:
    /*
     * MenuCanvas: Canvas only displayed when at menu stage
     * BattleCanvas: Canvas only activated when at battle stage.
     * runPage: RunePage showing operated runes, rune effects, discard runes, etc.
     */
    public GameObject menuCanvas;
    public GameObject battleCanvas;

    /// <summary>
    /// Four slots, filled by reloadAllTexts from atlas entries 0, 1, 2 and 13.
    /// </summary>
    public Text[] menuTexts;
    /// <summary>
    /// Slots 0 and 1 are set by reloadAllTexts, and slots 2 to 5 by toggleAchievementPanel, so the
    /// array needs at least six entries.
    /// </summary>
    public TextMeshProUGUI[] textGUIs;
    private bool inBattle; //true when in battle, false otherwise.


    //Displayors:
    /*
     * starText: UI displayor of currently obtained star's num
     * cashText: UI displayor of current player's "cash"
     * waveText: UI displayor of current wave time's num
     * waveAttack: UI displayor of current wave's attack
     * waveHealth: UI displayor of current wave's health
     * soulText: UI displayor of current player's soul resources
     * scoreText: UI displayor of current player's score
     * MDPSText: Enemy's DPS.   
     * spoilCount: a text wrote down with how many spoils the player collected
     * boardMult: UI displayor of the multiplier 
     * mineTexts[n]: Different mines's stats.
    */
    public GameObject starTotalDisplay;
    public TextMeshProUGUI starText;

    public TextMeshProUGUI cashText;
    public TextMeshProUGUI waveText;
    public TextMeshProUGUI waveAttack;
    public TextMeshProUGUI waveHealth;
    public TextMeshProUGUI soulText;
    public TextMeshProUGUI scoreText;
    public TextMeshProUGUI MDPSText;
    public TextMeshProUGUI spoilCount;
    public TextMeshProUGUI boardMult;
    public TextMeshProUGUI[] mineTexts; //0,1,3 atk hp def

    public Image waveProgressBar;

    //TechTree: 
    /*
     * techTree: SpecialMenu activator: Main display game object of technology tree
     */
    public GameObject techTree;
    public GameObject techTreeUI;

    //Shop
    /*
     * shopUI: the shop panel: Main display game object of the shop
     */
    public GameObject shopUI;

    //runePage:
    /* 
     * runePage: RunePage activator: Main display game object of the rune page
     * runeUI: Actual UI of the game object.
     * runeBuffDisplayPanel: displays rune buffs... maybe confusing
     * ownedRunesDisplayPanel: an item panel for displaying owned and unequipped runes of the player
     */
    public GameObject runePage;
    public GameObject runeUI;
    public GameObject runeBuffDisplayPanel;
    public itemPanel ownedRunesDisplayPanel;

    //General:
    /*
     * generalText: maybe confusing might not use forever..
     */
    public GameObject generalText;

    //InGameRightPanels:
    /*
     * ingameworkshops: the ingame workshop activator: panel that displays all avaliable runics and allow you to sell them.
     *      * IGWSActivated: bool for the ingame workshop activation 
     * runicDisplayer: Displayor for the runic itself, including basic properties and functional displays.
     * selectedRunic: ( during battle) referrence clicked runic (only called at the moment of clicking.                                                                                                                                                                                                    )
     *      * RunicDisplayor: controling class for the runicDisplayer game object.
     * backpack: Backpack panel: Main display game object of the backpack
     *      *  bpActivated: bool for the backpack activation
     * theShop: ... to realize.
     *      * theShopActivated bool for the shop activation.
     */
    public GameObject ingameworkshop;
    public bool IGWSActivated = false; //is workshop actually opened.
    /// <summary>
    /// Set by selectRunic. It is cleared only when unSelectRunic receives this same runic, so a
    /// deselect for a different runic leaves the current one shown.
    /// </summary>
    public runic selectedRunic = null;
    public GameObject runicDisplayer;
    private runicDisplayManager runicdisplaymanager;
    public GameObject backpack;
    public bool bpActivated = false; //is backpack actually opened.
    public GameObject theShop;
    public bool theShopActivated = false; //is the shop opened or not.


    //endBattle:
    /*
     * endBattle: main display game object of the end battle panel: this panel pops up after the game ended with win or die.
     * endGameSituation: variable that stores whether is win or die.
     * endBattleWaveCount: wave counter that records how many waves did player survived (lose) / complete (win).
     * endBattleScoreIndicate: end score indicator
     */
    public GameObject endBattle;
    public TextMeshProUGUI endGameSituation;
    public TextMeshProUGUI endBattleWaveCount;
    public TextMeshProUGUI endBattleScoreIndicate;
    public TextMeshProUGUI endgameSpoilCount;
    public Button endGameContinue;


    //IndicatorDisplayor:
    /*
     * kindDisplayer: Main display game object of the Kind Displayor
     * abilityDisplayer: Main display game object of the AbilityDisplayor
     * kindholder: holder of kind's iconHolders
     * abilityholder: holder of ability's iconHolders
     * mineDisplay: Main display game object of the mines.
     * waveInfoDisplay: Main display game object of the wave info display
     */
    public GameObject kindDisplayer;
    public GameObject abilityDisplayer;
    public GameObject kindholder;
    public GameObject abilityholder;
    public GameObject mineDisplay;
    public GameObject waveInfoDisplay;

    //SwitchManager:
    /* 
     * kindSwitch: switch button of the kind displayor
     * abilitySwitch: switch button of the ability displayor
     * bpSwitch: switch button of the backpack
     * wsSwitch: switch button of the inGameWorkshop
     * mineSwitch: switch button of the mineDisplay
     * waveInfoSwitch: switch button of the wave info display
     * leftGroup: UIframebarLeft
     * rightGroup: UIframebarRight
     */

    public Toggle kindSwitch;
    public Toggle abilitySwitch;
    public Toggle bpSwitch;
    public Toggle wsSwitch;
    public Toggle mineSwitch;
    public Toggle waveInfoSwitch;
    public ToggleGroup leftGroup;
    public ToggleGroup rightGroup;

    //arrows for base buildings upgrade:
    /*
     * leftArrow:
     * rightArrow:
     * upArrow:
     * downArrow:all sprites for bar manipulation
     * iconHolder: gameobject as switch signals.
     */
    public Sprite leftArrow;
    public Sprite rightArrow;
    public Sprite upArrow;
    public Sprite downArrow;
    public GameObject iconHolder;

    //PlayerInfoIndicator:
    /*
     * playerXP: Indicators of player's playerxp and level
     * playerLevel: Indicators of player's playerxp and level
     * playerXPBar: indicators of player's xp and level.
     * drawChanceIndicators: drawchance indicators
     * populationIndicator: population indicators
     * longHoldRing: a indicator that indicates the progress of long holding the power button.
     */
    public Text playerXP;
    public Text playerLevel;
    public healthBarManager playerXPBar;
    public GameObject OnMapDrawChance;
    public Text[] drawChanceIndicators;
    public GameObject BonusPageDrawChance;
    public Text[] drawChanceIndicatorsBonus;

    public Text populationIndicator;
    public GameObject longHoldRing;

    //Somthings not belonging to anything...
    /*
     * refreshPriceText: textUI of refreshprice.
     * craftAvaliableText: textUI of craft avaliable.
     */
    public TextMeshProUGUI refreshPriceText;
    public TextMeshProUGUI craftAvaliableText;

    //EnemyInfoPanel:
    /*
     * enemyInfoPanelActivated bool is panel on.
     * enemyInfoPanelInitialized bool is panel initialized.
     * enemyInfoPanel main display gameObject of this panel.
     * difficultyIndicator: Difficulty level indicator.
     * spoilLevelIndicator: spoil level indicator.
     * rewardMultIndicator: reward level indicator.
     * numericalDifficultyIndicator: shows the actual numercial difficulty.
     */
    public bool enemyInfoPanelActivated;
    public bool enemyInfoPanelInitialized;
    public GameObject enemyInfoPanel;
    public GameObject enemyInfo;



    //RunicsInfoPanel:
    /*
     * ruinicsInfoPanelInitialized bool is panel initialized.
     * runicQueryPanel gameobject panel for runic
     * runicsInfo: gameObject that displays runic's info for the panel.
     * runicsInfoHolder: holder of the runicsInfo.
     * allRunicsInfoHolders: holders of every holders.
     * minimalRunicsInfo: gameObject that displays runic's info but in minimal version...
     * runicHolderTierDisplaying: recordes which tier of runic is displaying.
     * runicTierDisplayingText: which tier of runic is displaying.
     */
    public bool runicsInfoPanelInitialized;
    public GameObject runicsInfo;
    public GameObject runicsInfoHolder;
    /// <summary>
    /// Pages of the runic query panel. After initializeRunicQueryPanel, index 0 is the scene's
    /// original holder and the rest are clones of it.
    /// </summary>
    public List<GameObject> allRunicsInfoHolders;
    public GameObject minimalRunicsInfo; 
    /// <summary>
    /// One-based page number: page n shows allRunicsInfoHolders[n - 1]. Start sets it to 0, which
    /// setRunicHolderTierDisplaying lifts to at least 1.
    /// </summary>
    public int runicHolderTierDisplaying;
    public TextMeshProUGUI runicTierDisplayingText;

    //ItemPanelEnemy:
    public List<enemyInfo> enemyInfoItems;

    public Text difficultyIndicator;
    public Text spoilLevelIndicator;
    public Text rewardMultIndicator;
    public Text numericalDifficultyIndicator;

    //RunePageButton:
    /*
     * RunePageButton: onclick: activates runePage
     */
    public Button RunePageButton;
    public GameObject runeDisplayPanel;


    //readLImit:
    /*
     * readLimitText readlimit text displayer
     */
    public TextMeshProUGUI readLimitText;


    //timeFlask:
    /*
     * timeFlask: timeflask main display gameobject
     * enemyFragment: enemyFragment main display gameobject
     * runeEnergy: runeEnergy main display gameobject
     * timeFlaskText: number of timeflask the player owned
     * timeFlaskProgressText: number of timeflask the player gonna save
     * enemyFragmentText: number of enemyFragment the player owned
     * runeEnergyText: number of runeEneCrystal the player owned
     */
    public GameObject timeFlask;
    public GameObject enemyFragment;
    public GameObject runeEnergy;

    public TextMeshProUGUI timeFlaskText;
    public TextMeshProUGUI timeFlaskProgressText;

    public TextMeshProUGUI enemyFragmentText;

    public TextMeshProUGUI runeEnergyText;

    //uneditGameObjects:
    /*
     * some text titles text gui s
     */
    public TextMeshProUGUI backpackTitle;
    public TextMeshProUGUI paletteTitle;
    public TextMeshProUGUI kindsTitle;
    public TextMeshProUGUI abilitiesTitle;

    //CardMechs UIIndicators:
    /*
     * callPanel: main display gameobject
     * callSituation: string either "Enable" or "Disable"
     * runicDeckPanel: main display gameobject
     * runicQueryPanel: mian display gameobject
     * runicDeckDisplaying: deck displaying entities
     * theAtlas: atlas
     * drawPileCounter: main display gameobject
     * DiscardPileCouner: main display gameobject
     * drawPileCounts: drawPileCount
     * DiscardPileCounts: DiscardPileCount
     */
    public GameObject callPanel;
    public TextMeshProUGUI callSituation;

    public GameObject runicQueryPanel;
    public GameObject runicDeckPanel;
    public runicsAtlas theAtlas;
    /// <summary>
    /// Replaced with a fresh list on each updateRunicDeck, with one entry per distinct key in the
    /// deck pile.
    /// </summary>
    public List<minimalRunicsInfo> runicDeckDisplaying = new List<minimalRunicsInfo>(); 

    public GameObject drawPileCounter;
    public GameObject DiscardPileCounter;
    public TextMeshProUGUI drawPileCounts;
    public TextMeshProUGUI DiscardPileCounts;

    //uiVariableLegend:
    /*
     * pauseButtonImage: pause image
     * speedIndicate: speed indicate
     * resume, pause : image of the pause and resume of the game.
     */
    public Image pauseButtonImage;
    public TextMeshProUGUI speedIndicate;
    public Sprite resume;
    public Sprite pause;

    //StarsDisplayers
    /*
     * inBattleStarDisplay 
     * menuStarsPanel
     * starsReqs[] texts
     */
    public starPanelManager inBattleStarDisplay;

    public starPanelManager menuStarsPanel;
    public TextMeshProUGUI[] starReqs;

    //Narrator panel (temp):
    /*
     * narrator: main display script of the narrator
     * tutorialImage
     */
    public narratorManager narrator;
    public Image[] tutorialImages; 
    public Image prevAvtiveTutorialImage;

    public GameObject bonusSelect;
    public TextMeshProUGUI bonusSelectText;
    /// <summary>
    /// Loaded from atlas entry 19 by reloadAllTexts, and copied into bonusSelectText whenever the
    /// bonus button is shown.
    /// </summary>
    public string baseBonusSelectText;
    public GameObject bonusSelectPanel;
    /// <summary>
    /// Cards appended by generateBonusCards, which never clears this list. onPickedBonus is where
    /// the cards are destroyed and the list emptied.
    /// </summary>
    public List<GameObject> bonusCardEntities = new List<GameObject>();

    public GameObject shopCardPackSelectPanel;
    public List<GameObject> shopCardPackEntities = new List<GameObject>();


    public cardQueryManager cardQuery;

    public GameObject mapSelectPanel;
    public Image mapSelectDisplay;

    //editing
    /*
     * editButton
     */
    public Button editButton;
    public TextMeshProUGUI editPointText;

    public TextMeshProUGUI enhancePointText;

    //priceDisplay
    /*
     * priceDisplayed
     */
    public GameObject lootHolder;
    public GameObject lootButton;
    /// <summary>
    /// Slot 0 holds the regular loot button and slot 1 the boss loot button. updateLootDisplays
    /// creates and removes them.
    /// </summary>
    public GameObject[] lootsDisplaying = new GameObject[2];


    //Since Patch 35
    public TextMeshProUGUI starDesText;
    public TextMeshProUGUI facilityDesText;
    public Text[] uiTextsSince35;
    public Slider volumeSlider;
    public Toggle simpleIconToggle;

    public bubble kindsBubble;
    public bubble abilityBubble;

    //Since Patch 48
    public GameObject pickedBonusPanel;
    public GameObject achievementPanel;

    // Since Patch 57
    public GameObject achievementCollectionPanel;
    public GameObject statsCollectionPanel;

    public Text patchVersionDisplay;
    public GameObject craftQueryPanel;

    public Text enemyPopulation;

    /// <summary>
    /// Resolving gamemanager here matters because Start calls reloadAllTexts, which reads
    /// gamemanager.difficulty before Start's own lookup of gamemanager runs.
    /// </summary>
    private void Awake()
    {
        if (gamemanager == null) { gamemanager = gameObject.GetComponent<gameManager>(); };
    }
    // Start is called before the first frame update
    void Start()
    {
        // Texts are loaded first. This also redraws the difficulty panel through
        // onMenuDifficultyModified.
        reloadAllTexts();
        patchVersionDisplay.text = gameManager.patch;

        // The pile counters are visible only in card mode, and updateCardGroupsCounts fills them.
        drawPileCounter.SetActive(gameManager.isCardMode);
        DiscardPileCounter.SetActive(gameManager.isCardMode);

        // Found by scene object name, so a GameObject called atlasManager carrying a runicsAtlas
        // must exist or this call throws.
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();

        gamemanager = gameObject.GetComponent<gameManager>();

        // The kind toggle is taken from the displayer's child named Toggle, replacing any
        // inspector value, before listeners are attached to it.
        kindSwitch = kindDisplayer.transform.Find("Toggle").GetComponent<Toggle>();
        // Listeners are added before the isOn assignments below, so a toggle that starts off runs
        // its slide when switched on. A Unity Toggle raises onValueChanged only when its value
        // actually changes.
        addToggleListeners();
        kindSwitch.isOn = true;
        mineSwitch.isOn = true;

        kindholder = kindDisplayer.transform.Find("holder").gameObject;
        abilityholder = abilityDisplayer.transform.Find("holder").gameObject;

        runicdisplaymanager = runicDisplayer.GetComponent<runicDisplayManager>();

        // Only the runic displayer is registered as a right panel, so closeAllRightPanels hides
        // just that one.
        rightPanels.Add(runicDisplayer.gameObject);

        // Battle-only and popup panels start hidden so the menu is the first screen shown.
        endBattle.SetActive(false);
        battleCanvas.SetActive(false);
        enemyInfoPanel.SetActive(false);   // set to false by default

        runicQueryPanel.SetActive(false);
        runicDeckPanel.SetActive(false);
        shopUI.SetActive(false);
        achievementPanel.SetActive(false);
        achievementCollectionPanel.SetActive(false);
        // Zero lies below the valid one-based range; the first setRunicHolderTierDisplaying call
        // raises it to 1.
        runicHolderTierDisplaying = 0;
    }

    //Fields and managements:
    private List<GameObject> rightPanels = new List<GameObject>(); // closeAllRightPanels()
    /// <summary>
    /// Icon holders spawned by updateKindsDisplayer, destroyed at the start of its next call.
    /// </summary>
    private List<GameObject> kindsIcons = new List<GameObject>();
    /// <summary>
    /// Icon holders spawned by updateAbilityDisplayer, destroyed at the start of its next call.
    /// </summary>
    private List<GameObject> abilityIcons = new List<GameObject>();

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows press progress as a radial fill. Example: 0.5 s held of a 2 s hold sets fillAmount to
    /// 0.25. A time of 0 or beyond the total hides the ring. A total of 0 with any positive time
    /// also takes the hide branch, so that case never divides.
    /// </summary>
    public void onFLongHold(float longHoldTime, float totalTime)
    {
        if (longHoldRing == null)
        {
            // The ring is found lazily, through the instantiated upgrade grid's Canvas child and
            // then that child's Image child, and cached in longHoldRing for later calls.
            GameObject upgradeGrid = GameObject.Find("upgradeGrid(Clone)");
            print(upgradeGrid);
            GameObject powerButton = upgradeGrid.transform.Find("Canvas").gameObject;
            longHoldRing = powerButton.transform.Find("Image").gameObject;
        }
        

        if (longHoldTime > totalTime || longHoldTime == 0)//out or stopped
        {
            longHoldRing.gameObject.SetActive(false);
        }
        else
        {
            longHoldRing.gameObject.SetActive(true);
            longHoldRing.GetComponent<Image>().fillAmount = longHoldTime / totalTime;
        }
    }

    /// <summary>
    /// Each listener slides its panel by the panel's own width and moves the partner toggle the
    /// same distance. Moves are relative to the current localPosition, so positions stay correct
    /// only while on and off events alternate, which Toggle's change-only callbacks provide. The
    /// tweens last 0.01 s and use SetUpdate(true), so they complete even when the timescale is
    /// zero.
    /// </summary>
    public void addToggleListeners()
    {
        RectTransform kindRect = kindDisplayer.transform.GetComponent<RectTransform>();
        kindSwitch.onValueChanged.AddListener((arg) =>
        {
            if (arg == true)  
            {
                kindDisplayer.transform.DOLocalMoveX(kindDisplayer.transform.localPosition.x + kindRect.rect.width, .01f).SetUpdate(true);
                abilitySwitch.transform.DOLocalMoveX(abilitySwitch.transform.localPosition.x + kindRect.rect.width, .01f).SetUpdate(true);
                // Turning the ability toggle off fires its own listener, which slides the ability
                // panel back, so opening one side panel closes the other.
                abilitySwitch.isOn = false;
                // While the tutorial sits at this state and is not finished, opening the kinds
                // panel advances the narrative.
                if (gamemanager.playermanager.tutorialState == 48 && !gamemanager.playermanager.doneTutorial)
                {
                    gamemanager.playermanager.narrativeStep();
                }
            }
            else
            {
                kindDisplayer.transform.DOLocalMoveX(kindDisplayer.transform.localPosition.x - kindRect.rect.width, .01f).SetUpdate(true);
                abilitySwitch.transform.DOLocalMoveX(abilitySwitch.transform.localPosition.x - kindRect.rect.width, .01f).SetUpdate(true);
            }
        });


        RectTransform abilityRect = abilityDisplayer.transform.GetComponent<RectTransform>();
        abilitySwitch.onValueChanged.AddListener((arg) =>
        {
            if (arg == true) 
            {
                abilityDisplayer.transform.DOLocalMoveX(abilityDisplayer.transform.localPosition.x + abilityRect.rect.width, .01f).SetUpdate(true);
                kindSwitch.transform.DOLocalMoveX(kindSwitch.transform.localPosition.x + abilityRect.rect.width, .01f).SetUpdate(true);
                kindSwitch.isOn = false;
                // Works the same way as the kinds toggle, at a tutorial state offset by
                // gameManager.statusPrefix.
                if (gamemanager.playermanager.tutorialState == 62 + gameManager.statusPrefix && !gamemanager.playermanager.doneTutorial)
                {
                    gamemanager.playermanager.narrativeStep();
                }
            }
            else
            {
                abilityDisplayer.transform.DOLocalMoveX(abilityDisplayer.transform.localPosition.x - abilityRect.rect.width, .01f).SetUpdate(true);
                kindSwitch.transform.DOLocalMoveX(kindSwitch.transform.localPosition.x - abilityRect.rect.width, .01f).SetUpdate(true);
            }
        });

        // The backpack's inner child named GameObject is what moves. Its width is read once here,
        // while its position is looked up again in every event.
        RectTransform bptf = backpack.transform.Find("GameObject").GetComponent<RectTransform>();
        bpSwitch.onValueChanged.AddListener((arg) =>
        {
            if (arg == true)
            {
                backpack.transform.Find("GameObject").transform.DOLocalMoveX(backpack.transform.Find("GameObject").transform.localPosition.x - bptf.rect.width, .01f).SetUpdate(true);
                wsSwitch.transform.DOLocalMoveX(wsSwitch.transform.localPosition.x - bptf.rect.width, .01f).SetUpdate(true);
                // Opening the backpack hides the runic displayer and turns the workshop toggle
                // off, which slides the workshop away through its own listener.
                closeAllRightPanels();
                wsSwitch.isOn = false;
            }
            else
            {
                backpack.transform.Find("GameObject").transform.DOLocalMoveX(backpack.transform.Find("GameObject").transform.localPosition.x + bptf.rect.width, .01f).SetUpdate(true);
                wsSwitch.transform.DOLocalMoveX(wsSwitch.transform.localPosition.x + bptf.rect.width, .01f).SetUpdate(true);
                
            }
        });

        RectTransform wstf = ingameworkshop.GetComponent<RectTransform>();
        wsSwitch.onValueChanged.AddListener((arg) =>
        {
            if (arg == true)
            {
                ingameworkshop.transform.DOLocalMoveX(ingameworkshop.transform.localPosition.x - wstf.rect.width, .01f).SetUpdate(true);
                bpSwitch.transform.DOLocalMoveX(bpSwitch.transform.localPosition.x - wstf.rect.width, .01f).SetUpdate(true);
                // Mirrors the backpack branch: the backpack toggle going off slides the backpack
                // back through its listener.
                closeAllRightPanels();
                bpSwitch.isOn = false;
            }
            else
            {
                ingameworkshop.transform.DOLocalMoveX(ingameworkshop.transform.localPosition.x + wstf.rect.width, .01f).SetUpdate(true);
                bpSwitch.transform.DOLocalMoveX(bpSwitch.transform.localPosition.x + wstf.rect.width, .01f).SetUpdate(true);
            }
        });

        RectTransform minetf = mineDisplay.GetComponent<RectTransform>();
        // Moves the panel vertically by its own height and swaps the arrow sprite: on shows the up
        // arrow, off shows the down arrow. Start sets this toggle on.
        mineSwitch.onValueChanged.AddListener((arg) =>
        {
            if (arg == true)
            {
                mineDisplay.transform.DOLocalMoveY(mineDisplay.transform.localPosition.y - minetf.rect.height, .01f).SetUpdate(true);
                mineSwitch.transform.Find("arrowImage").GetComponent<Image>().sprite = upArrow;
            }
            else
            {
                mineDisplay.transform.DOLocalMoveY(mineDisplay.transform.localPosition.y + minetf.rect.height, .01f).SetUpdate(true);
                mineSwitch.transform.Find("arrowImage").GetComponent<Image>().sprite = downArrow;
            }
        });
    }

    /// <summary>
    /// The tech tree, shop and rune page share one pattern: show the page, hide the menu canvas,
    /// then call onSpecialPanelEnabled. Their disable methods undo this and call
    /// onSpecialPanelDisabled.
    /// </summary>
    public void enableTechTree()
    {
        techTree.gameObject.SetActive(true);
        techTreeUI.gameObject.SetActive(true);
        menuCanvas.SetActive(false);
        onSpecialPanelEnabled();
    }

    public void disableTechTree()
    {
        techTree.gameObject.SetActive(false);
        techTreeUI.gameObject.SetActive(false);
        menuCanvas.SetActive(true);
        onSpecialPanelDisabled();
    }

    /// <summary>
    /// Shows the three resource counters and recenters the camera. onGameEnd also calls it, so the
    /// end screen shows these counters.
    /// </summary>
    public void onSpecialPanelEnabled()
    {
        timeFlask.SetActive(true);
        runeEnergy.SetActive(true);
        enemyFragment.SetActive(true);
        gameManager.gameCamera.GetComponent<cameraManager>().resetPosition();
    }

    /// <summary>
    /// Besides hiding the counters, it recomputes the difficulty, reward and star readouts from the
    /// current gameManager values on every return to the menu.
    /// </summary>
    public void onSpecialPanelDisabled()
    {
        timeFlask.SetActive(false);
        runeEnergy.SetActive(false);
        enemyFragment.SetActive(false);
        onMenuDifficultyModified(gamemanager.difficulty, gamemanager.calcActualDifficulty());
        gameManager.gameCamera.GetComponent<cameraManager>().resetPosition();
    }

    /// <summary>
    /// The two description texts are reloaded from atlas entries 30 and 33 each time the shop
    /// opens, before playerManager's onShopEnabled runs.
    /// </summary>
    public void enableShopPanel()
    {
        shopUI.gameObject.SetActive(true);
        starDesText.text = runicsAtlas.UITextAtlas[30];
        facilityDesText.text = runicsAtlas.UITextAtlas[33];
        menuCanvas.SetActive(false);
        gamemanager.playermanager.onShopEnabled();
        onSpecialPanelEnabled();
    }

    public void disableShopPanel()
    {
        shopUI.gameObject.SetActive(false);
        menuCanvas.SetActive(true);
        onSpecialPanelDisabled();
    }

    /// <summary>
    /// The owned-runes panel is emptied and refilled on every open, and lists only runes whose
    /// equipped value is 0.
    /// </summary>
    public void enableRunePage(playerManager p)
    {
        runePage.gameObject.SetActive(true);
        runeUI.SetActive(true);
        menuCanvas.SetActive(false);
        ownedRunesDisplayPanel.removeAllItems();
        foreach (runeData r in p.ownedRunes)
        {
            if (r.equipped == 0)
            {
                ownedRunesDisplayPanel.getItem(r, true);
            }
        }
        onSpecialPanelEnabled();
    }

    public void disableRunePage()
    {

        runePage.gameObject.SetActive(false);
        runeUI.SetActive(false);
        menuCanvas.SetActive(true);
        onSpecialPanelDisabled();
    }

    /// <summary>
    /// Sorts the caller's list in place, so the caller sees the new order; List.Sort throws if
    /// abstractKind has no default comparison. Kinds with a zero count get no icon, and at most 10
    /// icons are made. Icons stack downward 40 units apart from 16 above the holder: the 1st at
    /// +16, the 2nd at -24, the 10th at -344. The bubble counts activated kinds among those shown
    /// only.
    /// </summary>
    public void updateKindsDisplayer(List<abstractKind> kinds)
    {
        kinds.Sort();
        foreach (GameObject go in kindsIcons)
        {
            Destroy(go.gameObject);
        }
        kindsIcons = new List<GameObject>();


        int count = 0;
        int countActivated = 0;
        foreach (abstractKind k in kinds)
        {
            if (k.getCount() != 0)
            {
                // The position is a world-space point, with the holder as parent. The scale is
                // then tripled in x and doubled in y.
                GameObject g = Instantiate(
                    iconHolder,
                kindholder.transform.position + new Vector3(0, 16 - count * 40),
                Quaternion.identity, kindholder.transform);
                g.transform.localScale = new Vector3(g.transform.localScale.x * 3, g.transform.localScale.y * 2, g.transform.localScale.z);
                kindsIcons.Add(g);
                g.GetComponent<iconHolder>().generateIcon(k);

                count += 1;

                if (k.activated())
                {
                    countActivated++;
                }

                // Checked after counting, so the tenth icon is kept and the loop stops before an
                // eleventh.
                if (count >= 10)
                {
                    break;
                }
            }
        }
        if (countActivated > 0)
        {
            kindsBubble.gameObject.SetActive(true);
            kindsBubble.setBubbleText(countActivated.ToString());
        }
        else
        {
            kindsBubble.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Uses the same layout as the kinds list, but with no sort and no cap. Every ability with a
    /// nonzero skillLevel gets an icon, and the bubble shows how many were drawn.
    /// </summary>
    public void updateAbilityDisplayer(List<abstractAbility> abilities)
    {
        foreach (GameObject go in abilityIcons)
        {
            Destroy(go.gameObject);
        }
        abilityIcons = new List<GameObject>();

        int count = 0;
        foreach (abstractAbility a in abilities)
        {
            if (a.skillLevel != 0)
            {
                GameObject g = Instantiate(
                    iconHolder,
                    abilityholder.transform.position + new Vector3(0, 16 - count * 40),
                    Quaternion.identity, abilityholder.transform);
                g.transform.localScale = new Vector3(g.transform.localScale.x * 3, g.transform.localScale.y * 2, g.transform.localScale.z);
                abilityIcons.Add(g);
                g.GetComponent<iconHolder>().generateIcon(a);

                count += 1;
            }
        }

        if (count > 0)
        {
            abilityBubble.gameObject.SetActive(true);
            abilityBubble.setBubbleText(count.ToString());
        }
        else
        {
            abilityBubble.gameObject.SetActive(false);
        }
    }

    //Selects and unselects
    /*
     * void selectRunic(runic runic): Selects runic... 
     * void unSelectRunic(runic runic)
     * 
     * runicDisplayManager runicDisplayer(with runicdisplaymanager that controls the displayed modules in it.
     * 
    */
    public void selectRunic(runic runic)
    {
        // Turning both toggles off slides the backpack and workshop away through their listeners.
        // The displayer is hidden by closeAllRightPanels first and then shown, because it is
        // itself in rightPanels.
        selectedRunic = runic;
        closeAllRightPanels();
        bpSwitch.isOn = false;
        wsSwitch.isOn = false;

        runicDisplayer.SetActive(true);
        updateRunicDisplay(runic);
    }

    public void updateRunicDisplay(runic runic)
    {
        runicdisplaymanager.updateDisplay(runic);
    }

    /// <summary>
    /// Ignores any runic other than the selected one, so a late deselect from an earlier click does
    /// not hide the current display.
    /// </summary>
    public void unSelectRunic(runic runic)
    {
        if (selectedRunic != null && selectedRunic.Equals(runic))
        {
            selectedRunic = null;
            closeAllRightPanels();
            runicDisplayer.SetActive(false);
            runicdisplaymanager.loseSelected();
        }
    }

    /// <summary>
    /// loseSelected clears the previous rune before updateDisplay fills the panel. selectRuneData
    /// does the same for stored rune data.
    /// </summary>
    public void selectRune(rune r)
    {
        runeDisplayPanel.GetComponent<runeDisplayManager>().loseSelected();
        runeDisplayPanel.SetActive(true);
        runeDisplayPanel.GetComponent<runeDisplayManager>().updateDisplay(r);
    }

    public void selectRuneData(runeData r)
    {
        runeDisplayPanel.GetComponent<runeDisplayManager>().loseSelected();
        runeDisplayPanel.SetActive(true);
        runeDisplayPanel.GetComponent<runeDisplayManager>().updateDisplay(r);
    }

    /// <summary>
    /// Hides the panel only when the displayed rune equals r. unselectRuneData checks
    /// selectedRuneData the same way.
    /// </summary>
    public void unselectRune(rune r)
    {
        if (runeDisplayPanel.GetComponent<runeDisplayManager>().selectedRune != null
            && runeDisplayPanel.GetComponent<runeDisplayManager>().selectedRune.Equals(r))
        {
            runeDisplayPanel.SetActive(false);
            runeDisplayPanel.GetComponent<runeDisplayManager>().loseSelected();
        }
    }

    public void unselectRuneData(runeData r)
    {
        if (runeDisplayPanel.GetComponent<runeDisplayManager>().selectedRuneData != null
            && runeDisplayPanel.GetComponent<runeDisplayManager>().selectedRuneData.Equals(r))
        {
            runeDisplayPanel.SetActive(false);
            runeDisplayPanel.GetComponent<runeDisplayManager>().loseSelected();
        }
    }


    //Besically the multiple code about what should happend when game starts/ends.
    /*
    * void onGameStart(playerManager playermanager)
    * void onGameEnd(playerManager playermanager, int endType)
    * void keepUpdateSpoils
    * void backToMenu(playerManager playermanager)
    * 
    * void updateAllInfo(playerManager playermanager)
    */

    //onGameStart: 
    /*
     * 1. switches off all alive menu panels: menuCanvas & etc.
     * 2. switchs on all alive battle used panels: battleCanvas & etc.
     * 3. Disable runicqueryPanel and deckpanel
     * 4. updatesAllInformation with playerManager.
     */
    public void onGameStart(playerManager playermanager)
    {

        menuCanvas.SetActive(false);
        battleCanvas.SetActive(true);

        enemyInfoPanel.SetActive(false);
        inBattle = true;

        inBattleStarDisplay.gameObject.SetActive(false);

        //Reset the call panel activation
        activateCall(false);

        updateAllInfo(playermanager);
        toggleBonusSelect(false);

        // Exactly one draw-chance group is shown, and it is the group that updataPlayerXPandLevel
        // writes to in this mode.
        OnMapDrawChance.SetActive(!gameManager.isSTSMode);
        BonusPageDrawChance.SetActive(gameManager.isSTSMode);

        runicDeckPanel.SetActive(false);
        runicQueryPanel.SetActive(false);
        craftQueryPanel.SetActive(false);

        kindsBubble.gameObject.SetActive(false);
        abilityBubble.gameObject.SetActive(false);

        // Removes relic icons left from an earlier run; resetPickedBonusPanel fills the panel
        // again.
        clearPickedBonusPanel();
    }

    //onGameStop 
    /*
     * 1. switches on all alive menu panels: menuCanvas & etc.
     * 2. switchs off all alive battle used panels: battleCanvas & etc.
     *      2.1 sets the endBattle panel with win or not
     * 3. updatesAllInformation with playerManager.
     */
    public void onGameEnd(playerManager playermanager, int endType = 0)
    {
        // endType selects the outcome text: entry 14 followed by entry 15 + endType, so endType 1
        // uses entry 16. In battle mode, endType 2 uses entry 26 instead.
        inBattle = false;
        onSpecialPanelEnabled();
        updateAllInfo(playermanager);
        endBattle.SetActive(true);
        if (gamemanager.mode == gameMode.battle && endType == 2)
        {
            endGameSituation.text = runicsAtlas.UITextAtlas[14] + runicsAtlas.UITextAtlas[26];
        }
        else 
        {
        endGameSituation.text = runicsAtlas.UITextAtlas[14] + runicsAtlas.UITextAtlas[15 + endType];
        }
        endBattleWaveCount.text = waveManager.waveNumber.ToString();
        endBattleScoreIndicate.text = playermanager.score.ToString();
        endgameSpoilCount.text = playermanager.numSpoils.ToString();


        //gameobjects:
        runicDisplayer.SetActive(false);
        theShop.SetActive(false);
        battleCanvas.SetActive(false);
        
        // Continue stays disabled while spoils remain; keepUpdateSpoils enables it once numSpoils
        // reaches 0.
        endGameContinue.interactable = playermanager.numSpoils == 0;
    }

    /// <summary>
    /// Called with no widgets, it updates the end-battle counter and continue button. Callers can
    /// pass another text and button to apply the same zero-spoils rule elsewhere.
    /// </summary>
    public void keepUpdateSpoils(playerManager playermanager, TextMeshProUGUI spoilCount = null, Button continueButton = null)
    {
        if (spoilCount == null) {  spoilCount = endgameSpoilCount; }
        if (continueButton == null) { continueButton = endGameContinue; }
        spoilCount.text = playermanager.numSpoils.ToString();
        continueButton.interactable = playermanager.numSpoils == 0;
    }

    //activates when continue button in the end battle panel been clicked.
    public void backToMenu(playerManager playermanager)
    {
        // onSpecialPanelDisabled hides the counters that onGameEnd showed and refreshes the menu
        // difficulty panel.
        endBattle.SetActive(false);
        menuCanvas.SetActive(true);
        onSpecialPanelDisabled();
        updateAllInfo(playermanager);
    }

    //General:
    /*
     * updateAllInfo(playerManager playermanager)
     */
    //updateAllInfo(playerManager playermanager): Sames as its name...
    public void updateAllInfo(playerManager playermanager)
    {
        // Covers cash, mines, soul and the three special resources. Wave, score, XP, population
        // and deck counters have their own update calls.
        updateCashInfo(playermanager);
        updateMinesInfo(playermanager);
        updateSoulInfo(playermanager);
        updateEnemyFragmentInfo(playermanager.enemyShards);
        updateRuneEnergyInfo(playermanager.runeEnergy);
        updateTimeFlaskInfo(playermanager.timeFlask);
    }

    public void updateWaveInfo(waveManager w)
    {
        // The enemy list is built once. While enemyInfoPanelInitialized is false, a call
        // instantiates one entry per regular enemy and then one for the boss, and sets the flag.
        // Later calls pass the new wave to each existing entry's initialize instead of rebuilding.
        waveText.text = waveManager.waveNumber.ToString();
        waveAttack.text = utils.floatToStr(w.getWaveAttack(), true, true, false, 2);
        waveHealth.text = utils.floatToStr(w.getWaveHealth(), true, true, false, 2);

        if (!enemyInfoPanelInitialized) {
            Transform holderTransform = enemyInfoPanel.transform.Find("holder").transform;
            foreach (GameObject eg in w.enemy)
            {
                Enemy e = eg.GetComponent<Enemy>();
                GameObject g = Instantiate(
                    enemyInfo,
                    holderTransform
                );
                g.GetComponent<enemyInfo>().initialize(e, w);
                enemyInfoItems.Add(g.GetComponent<enemyInfo>());
                enemyInfoPanelInitialized = true;
            }
            Enemy bossenemy = w.bossEnemy.GetComponent<Enemy>();
            GameObject bossgo = Instantiate(
                enemyInfo,
                holderTransform
            );
            bossgo.GetComponent<enemyInfo>().initialize(bossenemy, w);
            enemyInfoItems.Add(bossgo.GetComponent<enemyInfo>());
            enemyInfoPanelInitialized = true;
        }
        else
        {
            foreach (enemyInfo ei in enemyInfoItems)
            {
                ei.initialize(w);
            }
        }
        updateEnemyPopulation(w);
    }

    //all game info modifiers:

    public void updateCashInfo(float cashNum)
    {
        cashText.text = utils.floatToStr(cashNum, true, true, false, 2);
    }
    public void updateCashInfo(playerManager playermanager)
    {
        cashText.text = utils.floatToStr(playermanager.cash, true, true, false, 2);
    }

    public void updateMinesInfo(float[] minesNum)
    {
        // Writes only as many entries as both arrays hold, so a mine array longer than mineTexts
        // is cut off at the text count.
        for (int i = 0; i < Mathf.Min(minesNum.Length, mineTexts.Length); i++)
        {
            mineTexts[i].text = utils.floatToStr(minesNum[i], true, true, false, 2);
        }
    }
    public void updateMinesInfo(playerManager playermanager)
    {
        for (int i = 0; i < playermanager.mines.Length; i++)
        {
            mineTexts[i].text = utils.floatToStr(playermanager.mines[i], true, true, false, 2);
        }

    }

    public void updateScoreInfo(float scoreNum)
    {
        scoreText.text = utils.floatToStr(scoreNum, true, true, false, 2);
    }

    public void updateMDPSInfo(float MDPS)
    {
        MDPSText.text = utils.floatToStr(MDPS, true, true, false, 2);
    }

    public void updateSoulInfo(float soulNum)
    {
        soulText.text = utils.floatToStr(soulNum, true, true, false, 2);
    }

    public void updateSoulInfo(playerManager playermanager)
    {
        soulText.text = utils.floatToStr(playermanager.soul, true, true, false, 2);
    }

    /// <summary>
    /// Deactivates every registered right panel; Start is where panels are registered.
    /// </summary>
    public void closeAllRightPanels()
    {
        foreach (GameObject panel in rightPanels)
        {
            panel.SetActive(false);
        }
    }

    //turn on and off the ingameworkshop panel
    public void inGameWSActivate()
    {
        // The new state is the opposite of the toggle's current isOn, not of IGWSActivated, so the
        // flag follows the toggle even after the toggle was changed directly. Setting isOn then
        // runs the slide listener.
        IGWSActivated = !wsSwitch.isOn;
        if (IGWSActivated)
        {
            closeAllRightPanels();
        }
        wsSwitch.isOn = IGWSActivated;
    }

    /// <summary>
    /// Uses the same scheme as the workshop button, driven by bpSwitch and bpActivated.
    /// </summary>
    public void backpackActivate()
    {
        bpActivated = !bpSwitch.isOn;
        if (bpActivated)
        {
            closeAllRightPanels();
        }
        bpSwitch.isOn = bpActivated;
    }

    /// <summary>
    /// Flips its own flag with no toggle involved.
    /// </summary>
    public void theShopActivate()
    {
        theShopActivated = !theShopActivated;
        theShop.SetActive(theShopActivated);
    }

    public void enemyPanelActivate()
    {
        // The second pause argument is the panel's new visibility, read after the flip. The first
        // argument is whether gameManager.pauseSpeed is 0.
        enemyInfoPanel.SetActive(!enemyInfoPanel.activeSelf);
        gamemanager.pause(gameManager.pauseSpeed == 0, enemyInfoPanel.activeSelf);
    }

    public void runicDeckActivate()
    {
        // Opening rebuilds the deck list, and closing re-applies the current page clamp through a
        // shift of 0. Deck editing is switched off in both cases.
        runicDeckPanel.SetActive(!runicDeckPanel.activeSelf);
        if (runicDeckPanel.activeSelf)
        {
            updateRunicDeck();
        }
        else
        {
            shiftRunicHolderTierDisplaying(0);
        }
        gamemanager.pause(gameManager.pauseSpeed == 0, runicDeckPanel.activeSelf);
        gamemanager.deckEditionToggle(false);
    }

    /// <summary>
    /// Defaults to the gameManager's player. Each deckPile key pairs a runic ID with a star level,
    /// and its value is the copy count, so one runic at two star levels gets two entries.
    /// </summary>
    public void updateRunicDeck(playerManager p = null)
    {
        if (p == null)
        {
            p = gamemanager.playermanager;
        }

        GameObject holder = runicDeckPanel.transform.Find("holder").gameObject;

        // Children are removed with DestroyImmediate, walking backwards so indices stay valid as
        // childCount drops. Destroy would leave them in place until the frame ends, beside the new
        // ones.
        for (int i = holder.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(holder.transform.GetChild(i).gameObject);
        }

        runicDeckDisplaying = new List<minimalRunicsInfo>();
        foreach (KeyValuePair<RunicDataKey, int> entry in p.playerDeck.deckPile)
        {
            GameObject infoObject = Instantiate(minimalRunicsInfo, holder.transform);
            // The star is written onto the DeepCopy result, not onto the object the atlas
            // returned.
            runicData r = utils.DeepCopy(theAtlas.getRunicDataByID(entry.Key.runicID));
            r.star = entry.Key.runicStar;
            infoObject.GetComponent<minimalRunicsInfo>().initializeByRunicData(r, entry.Value, gamemanager.playermanager.playerSpecialBonusItems.unlockedQueryPurchase);
            runicDeckDisplaying.Add(infoObject.GetComponent<minimalRunicsInfo>());
        }
    }

    public void craftQueryToggle(bool isOn)
    {
        
        craftQueryPanel.SetActive(isOn);
    }

    /// <summary>
    /// The first open builds the pages. Any later open, and every close, takes the else branch,
    /// which re-clamps the current page with a shift of 0.
    /// </summary>
    public void runicPanelActivate()
    {
        runicQueryPanel.SetActive(!runicQueryPanel.activeSelf);
        if (runicQueryPanel.activeSelf && !runicsInfoPanelInitialized)
        {
            initializeRunicQueryPanel();
        }
        else
        {
            shiftRunicHolderTierDisplaying(0);
        }
        gamemanager.pause(gameManager.pauseSpeed == 0, runicQueryPanel.activeSelf);
    }

    /// <summary>
    /// Tears down the old pages and rebuilds them. Tier mode makes one page per tier from
    /// runicLibraryByTier; kind mode makes one page per entry of runicLibraryByKind, in dictionary
    /// order. Clones are told apart from the original by name: Instantiate names them
    /// holder(Clone), so only the original passes the name check, and it is kept and emptied.
    /// </summary>
    public void initializeRunicQueryPanel(bool kindBase = false)
    {
        foreach (GameObject holder in allRunicsInfoHolders)
        {
            if (holder.name != "holder")
            {
                // Destroy takes effect at frame end, but the list is cleared right away so the
                // removed clones are not reused.
                Destroy(holder);
            }
            else
            {
                for (int i = holder.transform.childCount - 1; i >= 0; i--)
                {
                    DestroyImmediate(holder.transform.GetChild(i).gameObject);
                }
            }
        }

        allRunicsInfoHolders.Clear();

        // Tier mode builds 6 holders and kind mode 19; the loops below index holders 0..holderCount-1, so
        // the atlas must not have more tiers or kinds than this count.
        int holderCount = 6;
         if (kindBase)
        {
            holderCount = 19;
        }
        // Find returns the original rather than a clone, because clones carry the (Clone) suffix
        // in their names.
        GameObject runicsInfoHolder = runicQueryPanel.transform.Find("holder").gameObject;
        allRunicsInfoHolders.Add(runicsInfoHolder);
        // One holder already exists, so holderCount - 1 clones bring the total to holderCount.
        for (int i = 0; i < holderCount - 1; i++)
        {
            GameObject g = Instantiate(runicsInfoHolder, runicQueryPanel.transform);
            allRunicsInfoHolders.Add(g);
        }

        if (!kindBase)
        {
            // Page index and tier index are the same: page 0 lists runicLibraryByTier[0].
            for (int count = 0; count < holderCount; count++)
            {
                foreach (runicData ra in theAtlas.runicLibraryByTier[count])
                {
                    Transform holderTransform = allRunicsInfoHolders[count].transform;
                    GameObject g = Instantiate(
                        runicsInfo,
                        holderTransform
                    );
                    g.GetComponent<runicsInfo>().initializeByRunicData(ra, gamemanager.playermanager.playerSpecialBonusItems.unlockedQueryPurchase);
                }
            }
        }
        else
        {
            int count = 0;
            // count moves to the next page after each kind, so page k holds the k-th kind list in
            // the order the dictionary enumerates them.
            foreach (List<runicData> rs in runicsAtlas.runicLibraryByKind.Values)
            {
                foreach (runicData ra in rs)
                {
                    Transform holderTransform = allRunicsInfoHolders[count].transform;
                    GameObject g = Instantiate(
                        runicsInfo,
                        holderTransform
                    );

                    g.GetComponent<runicsInfo>().initializeByRunicData(ra, gamemanager.playermanager.playerSpecialBonusItems.unlockedQueryPurchase);
                }

                count++;
            }
        }
        runicsInfoPanelInitialized = true;
        // Opens on page 1 and hides the other pages.
        setRunicHolderTierDisplaying(1);
    }




    /// <summary>
    /// A shift of 0 re-applies the clamp and visibility for the current page.
    /// </summary>
    public void shiftRunicHolderTierDisplaying(int amount)
    {
        setRunicHolderTierDisplaying(amount + runicHolderTierDisplaying);
    }


    /// <summary>
    /// Clamps to the range from 1 to the page count, then activates only page tier - 1. Example:
    /// with 6 pages, 8 becomes 6 and the text reads 6/6, while 0 becomes 1. If the list is empty,
    /// the page becomes 1 and the text reads 1/0.
    /// </summary>
    public void setRunicHolderTierDisplaying(int tier)
    {
        
        if (tier < 1)
        {
            runicHolderTierDisplaying = 1;
        }
        else if (tier > allRunicsInfoHolders.Count)
        {
            runicHolderTierDisplaying = allRunicsInfoHolders.Count;
        }
        else
        {
            runicHolderTierDisplaying = tier;
        }


        for (int i = 0; i < allRunicsInfoHolders.Count; i++)
        {
            allRunicsInfoHolders[i].SetActive(i == (runicHolderTierDisplaying - 1));
        }
        runicTierDisplayingText.text = runicHolderTierDisplaying.ToString() + "/" + allRunicsInfoHolders.Count.ToString();
    }

    // progress bar code, percentage is clipped onto 0-1, so that if the wave is going on there'll still be the shooting
    // bar shows if there's a buffer count that's been waiting... bufferCount
    public void setProgressBar(float percentage, bool isbuffer)
    {
        if (isbuffer)
        {
            waveProgressBar.color = Color.yellow;
        }
        else
        {
            // Non-buffer progress uses this cyan; buffer progress uses yellow.
            waveProgressBar.color = new Color32(0, 240, 255, 255);
        }

        // Values above 1 are capped, so 1.4 fills the bar completely.
        if (percentage <= 1)
        {
            waveProgressBar.fillAmount = percentage;
        }
        else
        {
            waveProgressBar.fillAmount = 1f;
        }
    }

    /// <summary>
    /// Example of the XP bar ratio: 30 XP of 120 needed gives 0.25. Only the draw-chance group for
    /// the current mode is written, and each loop stops at the shorter of its text array and the
    /// player's drawChance array.
    /// </summary>
    public void updataPlayerXPandLevel(playerManager playermanager)
    {
        playerXPBar.setHealthBar(playermanager.playerXP / playermanager.xpUntilUpgrade);
        playerXP.text = utils.floatToStr(playermanager.playerXP, true, true, false, 2) + " / " + utils.floatToStr(playermanager.xpUntilUpgrade, true, true, false, 2);
        playerLevel.text = "L " + playermanager.playerLevel.ToString();
        if (!gameManager.isSTSMode)
        {
            for (int i = 0; i < Mathf.Min(drawChanceIndicators.Length, playermanager.drawChance.Length); i++)
            {
                drawChanceIndicators[i].text = playermanager.drawChance[i].ToString();
            }
        }
        else
        {
            for (int i = 0; i < Mathf.Min(drawChanceIndicatorsBonus.Length, playermanager.drawChance.Length); i++)
            {
                drawChanceIndicatorsBonus[i].text = playermanager.drawChance[i].ToString();
            }
        }
    }

    public void updatePopulationInfo(playerManager playermanager) {
        populationIndicator.text = playermanager.currentPopulation.ToString() + " / " + playermanager.getMaxPopulation().ToString();
    }

    /// <summary>
    /// The price text is found lazily in the first TextMeshProUGUI under specialGrids[1] and cached
    /// for later calls.
    /// </summary>
    public void updateRefreshPriceInfo(playerManager playermanager)
    {
        if (refreshPriceText == null)
        {
            refreshPriceText = playermanager.gm.specialGrids[1].GetComponentInChildren<TextMeshProUGUI>();
        }
        refreshPriceText.text = "$ " + playermanager.refreshCost.ToString();
    }

    public void flickerPriceText()
    {
        flickerText(refreshPriceText, Color.red);
    }

    public void flickerText(TextMeshProUGUI toFlicker, Color color)
    {
        StartCoroutine(flickerRoutine(toFlicker, color, 5));
    }

    /// <summary>
    /// Five flashes of 0.1 s on and 0.1 s off take one second of scaled time. The color read at the
    /// start is restored after each flash.
    /// </summary>
    public IEnumerator flickerRoutine(TextMeshProUGUI toFlicker, Color color, int times)
    {
        Color originalColor = toFlicker.color;
        for (int i = 0; i < times; i++) {
            toFlicker.color = color;
            yield return new WaitForSeconds(.1f);
            toFlicker.color = originalColor;
            yield return new WaitForSeconds(.1f);
        }
    }

    /// <summary>
    /// Loads Resources/maps/&lt;mapNum&gt;. If no sprite exists at that path, the cast yields null
    /// and the display has no sprite.
    /// </summary>
    public void reDisplayMap(int mapNum)
    {
        mapSelectDisplay.sprite = Resources.Load("maps/" + mapNum.ToString(), typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Falls back to the same-object gameManager if the field is empty. In endless mode the label
    /// is amount plus atlas entry 3 + amount (amount 2 reads entry 5), and the map follows the
    /// player's chosen map. In battle mode the label is entry 22 plus the level number, and the map
    /// image is the one with that number. Other modes leave the label, map and star thresholds as
    /// they were.
    /// </summary>
    public void onMenuDifficultyModified(int amount, float actualDifficulty)
    {
        if (gamemanager == null) { gamemanager = gameObject.GetComponent<gameManager>();}

        if (gamemanager.mode == gameMode.endless)
        {
            difficultyIndicator.text = amount.ToString() + ": " + runicsAtlas.UITextAtlas[3 + amount];
            reDisplayMap(gamemanager.playermanager.mapSelected);
        }
        else if (gamemanager.mode == gameMode.battle)
        {
            difficultyIndicator.text = runicsAtlas.UITextAtlas[22] + " " + amount.ToString();
            reDisplayMap(amount);
        }

        
        // The value from utils.calcNumericalDifficulty is multiplied by 100 and shown with a %
        // sign, so 0.35 reads as 35 %.
        numericalDifficultyIndicator.text = utils.floatToStr(utils.calcNumericalDifficulty(actualDifficulty) * 100, true, true, false, 2) + " %";
        spoilLevelIndicator.text = "LV: " + gamemanager.calcSpoilByDifficulty().ToString();

        string rewardText = utils.floatToStr(gamemanager.calcRewardByDifficulty(false), true, false, false, 2);
        // Once the rune page has computed buffs, the reward text switches to
        // getRewardMultiplier(1, false), replacing the plain difficulty reward.
        if (gamemanager.playermanager.ownedRunePage.allRuneBuff != null)
        {
            rewardText = utils.floatToStr(gamemanager.getRewardMultiplier(1,false), true, false, false, 2);
        }

        // Stars are computed from the stored gameManager.difficulty, not from the amount argument.
        menuStarsPanel.updateStars(gamemanager.playermanager.getStarFromDiff(gamemanager.difficulty, gamemanager.mode == gameMode.battle));
        if (gamemanager.mode == gameMode.endless)
        {
            // These are fixed labels; they are not read from the star calculation above.
            starReqs[0].text = "20";
            starReqs[1].text = "50";
            starReqs[2].text = "100";
        }
        else if (gamemanager.mode == gameMode.battle)
        {
            starReqs[0].text = "20";
            starReqs[1].text = "30";
            starReqs[2].text = "50";
        }

        rewardMultIndicator.text = "x " + rewardText;
    }

    public void updateSpoilsInfo(playerManager player)
    {
        spoilCount.text = player.numSpoils.ToString();
    }

    /// <summary>
    /// Old lines are removed with Destroy, so they remain until the frame ends while new lines are
    /// added after them. Only buff indexes with a matching string key in runeEntriesTextAtlas get a
    /// line. Example: index 3 with value 5 reads name + "+ 5" + simple_description.
    /// </summary>
    public void updateRuneBuffDisplay(runePageBuffs buffs)
    {
        Transform children = runeBuffDisplayPanel.transform;
        for (int i = 0; i < children.childCount; i++)
        {
            Destroy(children.GetChild(i).gameObject);
        }

        for (int i = 0; i < buffs.buffs.Length; i++)
        {
            if (runicsAtlas.runeEntriesTextAtlas.ContainsKey(i.ToString()))
            {
                description d = runicsAtlas.runeEntriesTextAtlas[i.ToString()];
                TextMeshProUGUI buffText = Instantiate(generalText, runeBuffDisplayPanel.transform).GetComponent<TextMeshProUGUI>();
                buffText.text = d.name + "+ " + buffs.buffs[i].ToString() + d.simple_description;
            }
        }
    }

    public void updateRunePageButton(bool on)
    {
        RunePageButton.gameObject.SetActive(on);
    }

    /// <summary>
    /// Refreshes the parts tied to unlocks: the rune page button, the read limit and the map
    /// selector.
    /// </summary>
    public void onPlayerReinitialized(playerManager player)
    {
        updateRunePageButton(player.unlockedRunes);
        readLimitText.text = utils.floatToStr(player.readLimit, true, true, false, 2);
        checkMapActivation(player);
    }

    public void checkMapActivation(playerManager player)
    {
        // The map selector shows in battle mode regardless of unlocks. In other modes it needs
        // unlockedMapSelect, and missing bonus items count as locked.
        bool isActivated = (player.playerSpecialBonusItems != null && player.playerSpecialBonusItems.unlockedMapSelect) || gamemanager.mode == gameMode.battle;
        mapSelectPanel.SetActive(isActivated);
    }

    //specialBonusDisplay
    /*
     * updateTimeFlaskInfo, playerManager; updateEnemyFragmentInfo, playerManager; updateRuneEnergyInfo, playerManager;
     * updateAllSpecialInfo, playerManager
     */
    public void updateRuneEnergyInfo(float amount)
    {
        runeEnergyText.text = utils.floatToStr(amount, true, true, false, 2);
    }

    public void updateEnemyFragmentInfo(float amount)
    {
        enemyFragmentText.text = utils.floatToStr(amount, true, true, false, 2);
    }

    public void updateTimeFlaskInfo(float amount)
    {
        timeFlaskText.text = utils.floatToStr(amount, true, true, false, 2);
    }

    /// <summary>
    /// The question text is rebuilt from entries 17 and 18 on every call, whether the panel is
    /// being shown or hidden.
    /// </summary>
    public void activateCall(bool toActivate)
    {
        callPanel.gameObject.SetActive(toActivate);
        callSituation.text = runicsAtlas.UITextAtlas[17] + "? " + runicsAtlas.UITextAtlas[18];
    }

    /// <summary>
    /// Progress is the time since the last collection over the tick count: currTime 130, collected
    /// at 100 with 60 ticks reads 30 / 60. A locked flask shows --. The float overload sets only
    /// the count text.
    /// </summary>
    public void updateTimeFlaskInfo(playerManager player)
    {
        if (player.unlockedTimeFlask)
        {
            timeFlaskProgressText.text = (player.currTime - player.timeFlaskCollectedTime).ToString() + " / " + player.timeFlaskTicks.ToString();
        }
        else
        {
            timeFlaskProgressText.text = "--";
        }
        timeFlaskText.text = utils.floatToStr(player.timeFlask, true, true, false, 2);
    }

    //CardUpdates
    /*
     * updateCardGroupsCounts(playerManager)
     */
    public void updateCardGroupsCounts(playerManager player)
    {
        drawPileCounts.text = player.drawPile.Count.ToString();
        DiscardPileCounts.text = player.discardpile.Count.ToString();
    }

    //TimeManipulations:
    /*
     * updateGameSpeedDisplay(gameSpeed)
     * updateStar(int from, int to): coroutine
     */


    public void updateGameSpeedDisplay(float gameSpeed)
    {
        // A speed of 0 means stopped, so the button offers resume. Any other speed shows the pause
        // sprite, and a speed of 2 reads x2.
        if (gameSpeed == 0)
        {
            pauseButtonImage.sprite = resume;
        }
        else
        {
            pauseButtonImage.sprite = pause;
        }

        speedIndicate.text = "x" + gameSpeed.ToString();
    }



    /// <summary>
    /// Updates the Stars everytime based on the current battle's wavenumber.
    /// </summary>
    /// <param name="from">Previous wave number</param>
    /// <param name="to">Current wave number</param>

    public void updateStars(int from, int to)
    {
        StartCoroutine(updateStarsAnimation(from, to));
    }

    /// <summary>
    /// Shows the old star state, switches to the new one after 1 s, and hides the display 5 s
    /// later. Both waits use scaled time.
    /// </summary>
    private IEnumerator updateStarsAnimation(int from, int to)
    {
        inBattleStarDisplay.gameObject.SetActive(true);
        inBattleStarDisplay.updateStars(from);
        yield return new WaitForSeconds(1f);
        inBattleStarDisplay.updateStars(to);
        yield return new WaitForSeconds(5f);
        inBattleStarDisplay.gameObject.SetActive(false);
    }


    //Achievement updates
    public void onCompletedAchievements(int index)
    {
        // StartCoroutine runs the routine up to its first yield at once, so the panel is already
        // active on the next line. That order matters because GetComponentInChildren skips
        // inactive objects by default.
        StartCoroutine(achievementsPanelDisplay());
        achievementPanel.GetComponentInChildren<iconHolder>().generateIcon(runicsAtlas.allAchievementsAtlas[index]);
    }

    //Achievement animation
    private IEnumerator achievementsPanelDisplay()
    {
        achievementPanel.gameObject.SetActive(true);

        // A realtime wait, so the panel hides after 10 s even when the timescale is zero.
        yield return new WaitForSecondsRealtime(10f);

        achievementPanel.gameObject.SetActive(false);
    }


    /// <summary>
    /// The text is found lazily under specialGrids[9] and cached. flickerCraftText does the same
    /// lookup, so either method can run first.
    /// </summary>
    public void updateCraftAvaliable(playerManager player)
    {
        if (craftAvaliableText == null)
        {
            craftAvaliableText = player.gm.specialGrids[9].GetComponentInChildren<TextMeshProUGUI>();
        }
        craftAvaliableText.text = player.craftingAvaliable.ToString();
    }

    public void flickerCraftText(playerManager player)
    {
        if (craftAvaliableText == null)
        {
            craftAvaliableText = player.gm.specialGrids[9].GetComponentInChildren<TextMeshProUGUI>();
        }
        flickerText(craftAvaliableText, Color.yellow);
    }

    public void setNarrative(string text, float waitTime, bool canClick = true)
    {
        narrator.updateText(text,waitTime, canClick);
    }

    /// <summary>
    /// Adds one card per currently available bonus to the panel and records it for later
    /// destruction.
    /// </summary>
    public void generateBonusCards()
    {
        foreach (Bonus b in gamemanager.avaliableBonuses)
        {
            bonusCardEntities.Add(bonusSelectPanel.GetComponent<cardPanelManager>().generateCard(b, hoverScale: 2));
        }

    }

    public void toggleBonusSelect(bool isOn)
    {
        bonusSelectPanel.SetActive(isOn);
        gamemanager.pause(gameManager.pauseSpeed == 0, isOn);
    }

    /// <summary>
    /// Destroys every shown card, then reopens the selection if any regular or enhanced bonus
    /// remains; otherwise it closes the selection and hides the button. Both paths go through
    /// toggleBonusSelect, which also passes the state to gamemanager.pause.
    /// </summary>
    public void onPickedBonus(playerManager player)
    {
        foreach (GameObject g in bonusCardEntities)
        {
            Destroy(g.gameObject);
        }
        bonusCardEntities.Clear();

        //reactive bonusselect panel
        if (player.bonusAvaliable != 0 || player.enhancedBonusAvaliable != 0)
        {
            toggleBonusSelect(true);
            bonusSelect.SetActive(true);
        }
        else
        {
            toggleBonusSelect(false);
            bonusSelect.SetActive(false);
        }
    }

    /// <summary>
    /// The button stays visible while any bonus count or generated bonus option remains, and its
    /// text is reset to the base text each time.
    /// </summary>
    public void onBonusAvaliableModified(playerManager player)
    {
        if (player.bonusAvaliable == 0 && player.enhancedBonusAvaliable == 0 && gamemanager.avaliableBonuses.Count == 0)
        {
            bonusSelect.SetActive(false);
        }
        else
        {
            bonusSelect.SetActive(true);
            bonusSelectText.text = baseBonusSelectText;
        }

        updateLootDisplays(player);

    }

    /// <summary>
    /// Each slot is created on demand and removed when its count reaches 0. After DestroyImmediate,
    /// the slot compares equal to null through Unity's object equality, so a later nonzero count
    /// instantiates a fresh button.
    /// </summary>
    public void updateLootDisplays(playerManager player)
    {
        if (player.bonusAvaliable != 0)
        {
            if (lootsDisplaying[0] == null)
            {
                lootsDisplaying[0] = Instantiate(lootButton, lootHolder.transform);
            }
            lootsDisplaying[0].GetComponent<bonusLoot>().updateInfo(player.bonusAvaliable, lootType.regular);
        }
        else
        {
            DestroyImmediate(lootsDisplaying[0]);
        }

        if (player.enhancedBonusAvaliable != 0)
        {
            if (lootsDisplaying[1] == null)
            {
                lootsDisplaying[1] = Instantiate(lootButton, lootHolder.transform);
            }
            lootsDisplaying[1].GetComponent<bonusLoot>().updateInfo(player.enhancedBonusAvaliable, lootType.boss);
        }
        else
        {
            DestroyImmediate(lootsDisplaying[1]);
        }
    }

    /// <summary>
    /// At most one tutorial image is shown at a time: the previous one is hidden before the image
    /// for this state is shown. States beyond the array, or with an empty slot, show nothing but
    /// still hide the previous image.
    /// </summary>
    public void tutorialStateUpdate(int state)
    {

        
        if (prevAvtiveTutorialImage != null)
        {
            prevAvtiveTutorialImage.gameObject.SetActive(false);
        }

        if (state < tutorialImages.Length && tutorialImages[state] != null)
        {
            tutorialImages[state].gameObject.SetActive(true);
            prevAvtiveTutorialImage = tutorialImages[state];
            //position setter
            if(state == 36)
            {
                // For state 36 the image moves onto a friendly grid with mineType 0. With several
                // matches the last one in the list wins, and z is set to -0.2.
                foreach (baseGrid b in gamemanager.friendlyGrids)
                {
                    if (b.mineType == 0)
                    {
                        tutorialImages[36].gameObject.transform.position = new Vector3(b.gameObject.transform.position.x, b.gameObject.transform.position.y, -.2f);
                    }
                }
            }
        }
    }

    public void updateStarTotalDisplay(playerManager player, bool activation)
    {
        starTotalDisplay.SetActive(activation);
        starText.text = player.getCurrentStars() + "/" + player.getTotalStars();
    }


    /// <summary>
    /// Cards are built only when gameManager's card pack list is empty, so reopening the panel
    /// keeps the existing cards.
    /// </summary>
    public void toggleCardPackSelect(bool isOn)
    {
        shopCardPackSelectPanel.SetActive(isOn);
        if (isOn && gamemanager.cardPackBonuses.Count == 0)
        {
            gamemanager.initializeCardPackBonus();
            foreach (CardPackbonus b in gamemanager.cardPackBonuses)
            {
                shopCardPackEntities.Add(shopCardPackSelectPanel.GetComponent<cardPanelManager>().generateCard(b, hoverScale: 2));
            }
        }
    }

    /// <summary>
    /// Destroys the cards, resets the pack bonuses, closes the panel, and then opens the card query
    /// with true.
    /// </summary>
    public void onPickedCardPack(playerManager player)
    {
        foreach (GameObject g in shopCardPackEntities)
        {
            Destroy(g.gameObject);
        }
        shopCardPackEntities.Clear();

        gamemanager.resetCardPackBonus();
        toggleCardPackSelect(false);

        cardQuery.initCardQuery(true);
    }

    public void toggleCardQueryManager(bool isOn)
    {
        cardQuery.gameObject.SetActive(isOn);
        if(isOn)
        {
            cardQuery.initCardQuery();
        }
    }


    public void onEditPointModified(playerManager p)
    {
        editPointText.text = p.editPoint.ToString();

        // The edit button is usable only with at least one edit point.
        editButton.interactable = p.editPoint > 0;
    }

    /// <summary>
    /// Moves the slider to a volume set elsewhere. A Slider raises onValueChanged when the new
    /// value differs from the old one.
    /// </summary>
    public void onVolumeValueChanged(float vol)
    {
        volumeSlider.value = vol;
    }

    /// <summary>
    /// Backward DestroyImmediate empties the panel at once, so a refill in the same frame starts
    /// empty.
    /// </summary>
    public void clearPickedBonusPanel()
    {
        for (int i = pickedBonusPanel.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(pickedBonusPanel.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Relic icons are shrunk to 0.3 scale and their hover frame is scaled by 3.33. Height assumes
    /// 16 icons per row: rows = (count - 1) / 16 with integer division, so 49 relics give 3 rows
    /// and keep the 120 minimum, while 80 relics give 4 rows and a height of 160. With 0 relics, -1
    /// / 16 truncates to 0.
    /// </summary>
    public void resetPickedBonusPanel(playerManager player)
    {
        clearPickedBonusPanel();

        foreach (relicBonus r in player.collectedRelics)
        {
            GameObject g = r.getIcon(new Vector3(0, 0), pickedBonusPanel.transform);
            g.transform.localScale =  new Vector3(g.transform.localScale.x * 0.3f, g.transform.localScale.y * 0.3f, 1);
            g.GetComponent<iconManager>().scaleHoveredFrame(3.33f);
        }

        int rows = (player.collectedRelics.Count - 1) / 16;
        if (rows <= 3)
        {
            pickedBonusPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(544, 120);
        }
        else
        {
            pickedBonusPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(544, 40 * rows);
        }
    }

    /// <summary>
    /// The total shown is lastAchievement + 1. The percent uses integer division, so 7 done out of
    /// 20 gives 700 / 20 = 35%, and any fraction is dropped. The icon loop stops once it has shown
    /// lastAchievement + 1 entries, even if the atlas lists more.
    /// </summary>
    public void toggleAchievementPanel(bool isOn)
    {
        achievementCollectionPanel.SetActive(isOn);
        if (isOn)
        {
            textGUIs[2].text = runicsAtlas.UITextAtlas[62];
            textGUIs[3].text = runicsAtlas.UITextAtlas[63];
            textGUIs[4].text = runicsAtlas.UITextAtlas[64] + " " + gamemanager.playermanager.calcCompletedAchievements().ToString() + " / " + (playerManager.lastAchievement + 1).ToString();
            textGUIs[5].text = runicsAtlas.UITextAtlas[65] + " " + (gamemanager.playermanager.calcCompletedAchievements() * 100 / (playerManager.lastAchievement + 1)).ToString() + "%";
            Transform holder = achievementCollectionPanel.transform.Find("holder").transform;
            for (int i = holder.transform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject);
            }

            int shown = 0;
            foreach (achievement a in runicsAtlas.allAchievementsAtlas)
            {
                Instantiate(iconHolder, holder).GetComponent<iconHolder>().generateIcon(a).GetComponent<iconManager>().setIconInfo(a, gamemanager.playermanager.hasAchievement(a.getNumericalID()), false);
                shown++;
                if (shown > playerManager.lastAchievement)
                {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Slot i of uiTextsSince35 takes atlas entry i + 35, and empty slots are skipped. The
    /// difficulty panel is redrawn at the end, which needs gamemanager to be set.
    /// </summary>
    public void reloadAllTexts()
    {
        baseBonusSelectText = runicsAtlas.UITextAtlas[19];

        menuTexts[0].text = runicsAtlas.UITextAtlas[0];
        menuTexts[1].text = runicsAtlas.UITextAtlas[1];
        menuTexts[2].text = runicsAtlas.UITextAtlas[2];
        menuTexts[3].text = runicsAtlas.UITextAtlas[13];
        textGUIs[0].text = runicsAtlas.UITextAtlas[23];
        textGUIs[1].text = runicsAtlas.UITextAtlas[24];

        abilitiesTitle.text = runicsAtlas.UITextAtlas[9];
        kindsTitle.text = runicsAtlas.UITextAtlas[10];
        paletteTitle.text = runicsAtlas.UITextAtlas[11];
        backpackTitle.text = runicsAtlas.UITextAtlas[12];

        for (int i = 0; i < uiTextsSince35.Length; i++)
        {
            if (uiTextsSince35[i] != null)
            {
                uiTextsSince35[i].text = runicsAtlas.UITextAtlas[i + 35];
            }
        }

        onMenuDifficultyModified(gamemanager.difficulty, gamemanager.calcActualDifficulty());
    }

    /// <summary>
    /// Shows spawnrate rounded up, so 3.2 reads as 4, over actualSpawnRate.
    /// </summary>
    public void updateEnemyPopulation(waveManager w)
    {
        // Max keeps a negative value from showing, e.g. spawnrate -1 shows as 0.
        enemyPopulation.text = Mathf.Max(0, Mathf.Ceil(w.spawnrate)).ToString() + "/" + w.actualSpawnRate.ToString();
    }
}
