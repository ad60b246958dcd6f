/*
 * Base behaviour of every tech-tree node. Awake finds the node's sprites and its techtreeManager,
 * and Start loads its texts from the runicsAtlas by nodeID. Hover and click toggle selection,
 * which is reported to techtreeManager through selectNode and unSelectNode. Buying goes through
 * upgrade: it pays the player, raises the level via increaseLevel (which scales every price) and
 * then saves. Lit nodes are yellow, or orange at max level, and lighting spreads on to following
 * sub-root nodes. The Node Effects methods are neutral defaults for subclasses to override.
 */
using UnityEngine;
public class abstractNode : MonoBehaviour
{
    public bool selected = false;
    public bool hovered = false;
    public iconHolder nodeIconHolder;
    public GameObject nodeIcon;
    public abstractNode[] Nexts;
    public GameObject[] connects;
    public Vector3 generatePlace = new Vector3(0,0,0);
    public abstractNode[] prevNodes;
    public int level = 0;
    public int maxLevel = 0;
    public float soulPrice = 0;
    /// <summary>
    /// One price per mine type; five entries, indexed 0 to 4 as playerCanAffordMine expects.
    /// </summary>
    public float[] minesPrice = new float[5];
    public float levelUpAdder = 0;
    public float levelUpMult = 1.2f;
    public float timeFlaskPrice = 0;
    public float levelUpFlaskAdder = 0;
    public float levelUpFlaskMult = 1.2f;
    public float enemyShardPrice = 0;
    public techtreeManager techtreemanager;
    public string nodeName;
    public string simple_des;
    public string full_des;
    public string favour_des;
    public SpriteRenderer frameSprite;
    public SpriteRenderer imageSprite;
    public runicsAtlas atlas;
    public bool isHidden = false;
    public bool isPercentage = false;
    public bool isBoolean = false;
    public string nodeID = "";
    public float buffAmount = -1;
    public string buffSign = "+ ";
    /// <summary>
    /// Colour restored on unselect and on mouse exit; lighten sets it.
    /// </summary>
    public Color baseColor = Color.white;

    /// <summary>
    /// A root prerequisite never blocks the nodes that list it. A sub-root prerequisite counts as
    /// met once it is itself unlocked, even at level 0.
    /// </summary>
    public bool isrootNode = true;

    public bool isSubRootNode = false;

    public void Awake()
    {
        // Expects child objects named visible and visible/image; the manager comes from a parent
        // object.
        frameSprite = transform.Find("visible").gameObject.GetComponent<SpriteRenderer>();
        if (frameSprite == null) { print("warning: frame sprite is null on" + name); }
        imageSprite = transform.Find("visible/image").gameObject.GetComponent<SpriteRenderer>();

        techtreemanager = GetComponentInParent<techtreeManager>();




    }

    public void Start()
    {


        unlocked();

        

        // When no atlas was assigned, falls back to the object named atlasManager.
        if (atlas == null) {
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        
        }

        // Needs nodeID already set, so subclasses assign it before calling base.Start.
        resetDescription();
        if (isHidden)
        {
            // Zero alpha makes a hidden node invisible, and its connection lines are switched off
            // too.
            setSpritesColor(new Color(255, 255, 255, 0));
            foreach (GameObject g in connects)
            {
                g.SetActive(false);
            }
        }
        // Only roots and unlocked sub-roots are lit here; other nodes are lit when they gain a
        // level.
        if (isrootNode || (isSubRootNode && unlocked()))
        {
            lighten();
        }
        


    }

    public virtual void resetDescription() {
        if (atlas == null)
        {
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();

        }

        // Each lookup casts the atlas entry to description, so nodeID must be a key of
        // nodeTextAtlas.
        simple_des = ((description)atlas.nodeTextAtlas[nodeID]).simple_description;
        nodeName = ((description)atlas.nodeTextAtlas[nodeID]).name;
        full_des = ((description)atlas.nodeTextAtlas[nodeID]).full_description;
        favour_des = ((description)atlas.nodeTextAtlas[nodeID]).favour_description;
    }

    protected void Update()
    {
        if (hovered)
        {
            if (Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(0)) {

                selectOrUnselect();


            }
            
        }

    }


    /// <summary>
    /// Checks only affordability; the level cap and prerequisites are checked by canBeUpgraded.
    /// After paying, select repaints the node red and notifies the manager again, and then the
    /// player data is saved.
    /// </summary>
    public virtual void upgrade() {
        if (techtreemanager.player.canAfford(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice)) {
            techtreemanager.player.purchase(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice);
            increaseLevel();
            select();
            techtreemanager.player.savePlayerData(false);
            
        }
        
    }

    public virtual void increaseLevel()
    {
        this.level++;
        // Prices grow as (price + adder) × mult: with soulPrice 100, adder 10 and mult 1.2, the
        // next price is 132.
        this.soulPrice += this.levelUpAdder;
        this.soulPrice *= this.levelUpMult;

        this.timeFlaskPrice += this.levelUpFlaskAdder;
        this.timeFlaskPrice *= this.levelUpFlaskMult;

        // The +10 is skipped at zero, so a node with no shard cost stays at zero. Mine prices are
        // only multiplied, so zero mine prices also stay zero.
        if (this.enemyShardPrice != 0) { this.enemyShardPrice += 10; }
        this.enemyShardPrice *= this.levelUpMult;
        
        for (int i = 0; i < minesPrice.Length; i++)
        {
            this.minesPrice[i] *= this.levelUpMult;
        }

        // Any node that gains a level is lit, which also unhides it and turns it orange once it
        // reaches maxLevel.
        lighten();

    }

    public virtual void increaseLevelTo(int level)
    {
        // Replays increaseLevel one step at a time, so prices end where buying would leave them.
        // Negative targets count as 0, targets at or below the current level change nothing, and
        // maxLevel is not applied.
        if (level < 0) { level = 0; }
        while (this.level < level) {
            increaseLevel();
        }

    }

    public virtual void selectOrUnselect() {

        // Read before the loop, which unselects every selected node including this one; the result
        // is a toggle that leaves at most one node selected.
        bool wasSelected = selected;

        foreach (abstractNode node in techtreemanager.allNodes) {

            if (node.selected) { node.unselect(); }
        }

        if (wasSelected == false) { 
            select();
        } else
        {
            unselect();
        }

    }

    public void setSpritesColor(Color color) {

        frameSprite.GetComponent<SpriteRenderer>().color = color;
        imageSprite.GetComponent<SpriteRenderer>().color = color;
        
        // GetComponentsInChildren also returns the image renderer itself, plus any deeper sprites.
        foreach (SpriteRenderer sprite in imageSprite.GetComponentsInChildren<SpriteRenderer>())
        {

            sprite.color = color;

        }
    }

    public virtual void unselect()
    {
        // Does nothing when the node is not selected, so the manager is told only once.
        if (selected)
        {
            selected = false;
            techtreemanager.unSelectNode(this);
            setSpritesColor(baseColor);




        }

    }

    /// <summary>
    /// Only the flag and the connection lines change; sprite colours are set by lighten or select.
    /// </summary>
    public void unhidden() {
        isHidden = false;


        foreach (GameObject g in connects)
        {
            g.SetActive(true);

        }
        

    }
    public void lighten() {

        unhidden();
        Color c = Color.yellow;
        // Orange marks a maxed node, and yellow marks any other lit node.
        if (level >= maxLevel)
        {
             c = new Color(255 / 255f, 127 / 255f, 0 / 255f);

        }

        baseColor = c;

        setSpritesColor(c);


        foreach (GameObject g in connects)
        {
            g.GetComponentInChildren<SpriteRenderer>().color = c;

        }

        // Lighting cascades only into following sub-root nodes, and does so recursively.
        foreach (abstractNode next in Nexts)
        {
            if (next.isSubRootNode)
            {
                next.lighten();
            }
        }
    }

    public virtual void select()
    {
        if (isHidden) { unhidden(); }

        selected = true;
        techtreemanager.selectNode(this);
        setSpritesColor(Color.red);

        

    }

    public void OnMouseEnter()
    {

        hovered = true;
    }

    public void OnMouseOver()
    {
        hovered = true;
        // Hover tints the frame only; selected and hidden nodes keep their colours.
        if (!selected && !isHidden) { 
            frameSprite.GetComponent<SpriteRenderer>().color = Color.grey;

        }
    }

    public void OnMouseExit()
    {
        hovered = false;
        if (!selected && !isHidden)
        {
            frameSprite.GetComponent<SpriteRenderer>().color = baseColor;

        }
        
    }

    /// <summary>
    /// Checks run in this order: affordability, level cap, prerequisites.
    /// </summary>
    public bool canBeUpgraded() {

        if (!techtreemanager.player.canAfford(soulPrice, minesPrice, timeFlaskPrice, enemyShardPrice))
        {
            return false;

        }else if (level >= maxLevel) {
            return false;
        }
        else if (!unlocked()) { return false; }
        else { return true; }

    }

    public bool playerCanAffordSoul() {
        return techtreemanager.player.canAffordSoul(soulPrice);
    }

    public bool playerCanAffordMine(int mineType)
    {
        // There are five mine types, 0 to 4; any other index returns false instead of reading past
        // the array.
        if (mineType > 4 || mineType < 0) { return false; }
        return techtreemanager.player.canAffordMine(minesPrice[mineType], mineType);
    }

    public bool playerCanAffordFlask()
    {
        return techtreemanager.player.canAffordTimeFlask(timeFlaskPrice);
    }

    public bool playerCanAffordShard()
    {
        return techtreemanager.player.canAffordEnemyShard(enemyShardPrice);
    }

    /// <summary>
    /// Returns true when prevNodes is empty. A non-root prerequisite blocks only if its level is
    /// below 1 and it is not an unlocked sub-root; checking a sub-root recurses into its own
    /// prerequisites.
    /// </summary>
    public bool unlocked(bool doubleCall = false)
    {

        bool result = true;
        foreach (abstractNode prevNode in prevNodes)
        {
            if (!prevNode.isrootNode)
            { 
                if (prevNode.isSubRootNode && prevNode.unlocked())
                {

                    continue; 
                
                }

                if (prevNode.level < 1)
                {
                    result = false;
                }
            }
        }

        return result;
    }

    #region Node Effects
    /// <summary>
    /// Neutral defaults: each returns its input unchanged or 0, for subclasses to override.
    /// </summary>
    public virtual float calculateStartingCash(float startingCash) { 
        return startingCash;
    }

    public virtual float[] calcBonusStats(float[] bonusStats) {
        return bonusStats;
    }

    public virtual float[] calcStatsMult(float[] statsMult)
    {
        return statsMult;
    }

    public virtual int getBonusWSLevel() {
        return 0; 
    }

    public virtual int getMiningAbility()
    {
        return 0;
    }

    public virtual float calculateMiningEfficiency(float efficiency) { 
        return efficiency;
    }

    public virtual float calculateSpoilsRate(float rate)
    {
        return rate;
    }
    public virtual int calculateSpoilsLevel(int level)
    {
        return level;
    }
    public virtual float calculateRunicUpgradeHaste(float haste)
    {
        return haste;
    }

    public virtual float calcReadAbility(float readAbility)
    {
        return readAbility;
    }

    public virtual int getExtraSlots() { 
        return 0;
    }

    public virtual int getSpecRowsBonus() { 
        return 0;
    }

    public virtual int calcRuneLevelBase(int runeLevelBase) {
        return runeLevelBase; 
    }

    public virtual float calcTickSpeed(float speed) { return speed; }

    public virtual int getLevel(bool accountForDec = false) {
        return level;
    }

    public virtual float calcSoulMult(float mult) { return mult; } 

    #endregion
}
