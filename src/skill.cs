/*
 * Base class for runic skills. Init runs the base Start, which loads name, description and image
 * from runicsAtlas by skillID and finds the player and game managers, and then any non-public
 * Start on the subclass. Per-level values live in four-entry arrays indexed by level − 1, and
 * setLevel scales the bonuses and rebuilds the description text through parseDescription and
 * parseArray. mine accumulates progress on the owner's grid and pays whole units to playerManager.
 * The remaining virtual methods are hooks with neutral defaults for subclasses to override.
 */
using System.Collections.Generic;
using UnityEngine;

public class skill : MonoBehaviour, visible
{
    public runic Owner;
    public SkillTriggerType type;
    public GameObject implicitplayer;
    protected playerManager playermanager;
    protected gameManager gamemanager;
    public int level = 1;

    /// <summary>
    /// Four entries, one per skill level 1 to 4, matching setLevel's range; parseArray highlights
    /// the current one.
    /// </summary>
    protected float[] damageAmount = new float[4];
    protected float[] damageBonus = new float[4];
    protected float[] healAmount = new float[4];
    protected float[] healBonus = new float[4];
    protected float[] xAmount = new float[4];
    protected float[] yAmount = new float[4];

    /// <summary>
    /// Indices 0 to 4 are attack, armor, health, range and attack speed, as read by the getters
    /// below; bonuses add, while multipliers start at 1.
    /// </summary>
    protected float[] statsBonus = new float[6];
    protected float[] statsMult = new float[] { 1,1,1,1,1,1};

    public bool hasStatsBonus = false;
    public bool hasAttackGrantees = false;
    protected float[] specialAttackGrantee = new float[6];
    protected float specialBulletSpeed = 10;

    /// <summary>
    /// Zero disables mining; mineProgress carries the leftover below mineReq from one call to the
    /// next.
    /// </summary>
    protected float minePower = 0;
    protected float mineProgress = 0;
    public float mineReq = 100;

    public string skillID = "";
    public string skillName = "";
    public string skillDescription = "";
    public string skillSimpleDescription = "";
    public string skillAtomicDescription = "";

    public GameObject Icon;
    public Sprite skillImage;

    /// <summary>
    /// Rows of offset pairs read by applyGridEffects; column 0 is also passed on to
    /// applyStatsBonusToGrid as x.
    /// </summary>
    public int[,] gridEffects = new int[0,0];

    public float manaReq = -1;

    public bool isEnchanting = false;

    public Sprite bulletSprite;

    /// <summary>
    /// Start is public and not virtual, so this first call runs the base one. Reflection then
    /// invokes a non-public Start on the runtime type if one is found, so subclass setup runs after
    /// base setup; if none is found, nothing more happens.
    /// </summary>
    public virtual void Init()
    {
        Start();
        if (GetType() != typeof(skill))
        {
            GetType().GetMethod("Start", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.Invoke(this, null);
        }
    }

    // Start is called before the first frame update
    public void Start()
    {
        // Unknown IDs fall back to the ID as the name and an empty description.
        if (runicsAtlas.skillsTextAtlas.ContainsKey(skillID))
        {
            skillName = ((description)runicsAtlas.skillsTextAtlas[skillID]).name;

            parseDescription();
        }
        else
        {
            skillName = skillID;
            skillDescription = "";
        }

        implicitplayer = GameObject.Find("implicitPlayer");
        playermanager = implicitplayer.GetComponent<playerManager>();
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();

        // An empty name skips loading the image from skillsImages in Resources.
        if (skillName != "")
        {
            skillImage = Resources.Load("skillsImages/" + skillID, typeof(Sprite)) as Sprite;
        }

    }


    // Update is called once per frame
    void Update()
    {

    }

    public virtual void triggerEndOfSec() { }

    public virtual void triggerEndOfWave() { }

    public virtual void triggerStatsBonus(float[] runicStats)
    {
    }

    public virtual void activate()
    {
        // Elemental owners add 20 element vitality, scaled by the Elemental kind's xAmount for its
        // current level; for example, at kind level 2 with xAmount[1] = 1.5 they add 30.
        if (Owner.hasKind("Elemental"))
        {
            float amount = 20;
            abstractKind kind = (abstractKind)playermanager.kindsList["Elemental"];
            if (kind != null && kind.kindLevel != 0)
            {
                amount *= kind.xAmount[kind.kindLevel - 1];
            }
            playermanager.setElementVitality(amount + playermanager.elementVitality);
        }
    }

    public virtual bool getAvalibility()
    {
        return true;
    }

    public virtual float getAttackBonus()
    {
        return statsBonus[0];
    }

    public virtual float getAttackMult()
    {
        return statsMult[0];
    }

    public virtual float getArmorBonus()
    {
        return statsBonus[1];
    }

    public virtual float getArmorMult()
    {
        return statsMult[1];
    }

    public virtual float getHealthBonus()
    {
        return statsBonus[2];
    }

    public virtual float getHealthMult()
    {
        return statsMult[2];
    }

    public virtual float getRangeBonus()
    {
        return statsBonus[3];
    }

    public virtual float getRangeMult()
    {
        return statsMult[3];
    }

    public virtual float getAttackSpeedBonus()
    {
        return statsBonus[4];
    }

    public virtual float getAttackSpeedMult()
    {
        return statsMult[4];
    }

    public virtual float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }

    /// <summary>
    /// No cap here, unlike setLevel, and nothing is rescaled.
    /// </summary>
    public void upgrade() {
        level += 1;
    }

    public virtual void setLevel(int level)
    {
        // Out-of-range levels are clamped and return early, so they skip both scaling and the
        // description refresh; only levels 1 to 4 reach the code below.
        if (level > 4)
        {
            this.level = 4;
            return;
        }
        else if (level <= 0)
        {
            this.level = 1;
            return;
        }
        else
        {
            this.level = level;
        }

        // Scales the values currently stored. Attack, armor and health double per level above 1,
        // while the last three grow linearly, so at level 3 an attack bonus of 5 becomes 20 and a
        // range bonus of 2 becomes 6.
        if (hasStatsBonus)
        {
            float[] newstatsBonus = new float[6] { statsBonus[0] * Mathf.Pow(2, this.level - 1), statsBonus[1] * Mathf.Pow(2, this.level - 1), statsBonus[2] * Mathf.Pow(2, this.level - 1),
                statsBonus[3] *  this.level, statsBonus[4] * this.level, statsBonus[5] *  this.level};
            statsBonus = newstatsBonus;
        }

        if (hasAttackGrantees)
        {
            // Entries 2 and 3 gain level − 1 only when non-zero, so a zero entry stays zero.
            float[] newspecialAttackGrantee = new float[6] { specialAttackGrantee[0], specialAttackGrantee[1], specialAttackGrantee[2] != 0 ? specialAttackGrantee[2] + this.level - 1 : 0, specialAttackGrantee[3] != 0 ? specialAttackGrantee[3] + this.level - 1 : 0, specialAttackGrantee[4], specialAttackGrantee[5]};
            specialAttackGrantee = newspecialAttackGrantee;

            
        }

        if (runicsAtlas.skillsTextAtlas.ContainsKey(skillID))
        {
            parseDescription();
        }
    }

    /// <summary>
    /// Loads the shared icon prefab, instantiates it under parent and lets iconManager fill it from
    /// this skill.
    /// </summary>
    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        Icon = Resources.Load("UIResources/icon") as GameObject;
        GameObject iconImage = Instantiate(Icon, targetPosition, Quaternion.identity, parent);
        iconManager im = iconImage.GetComponent<iconManager>();
        im.setIconInfo(this);
        return iconImage;
    }

    public void mine()
    {
        // Nothing happens without power or a placed grid, and grids with a mineType below -2 yield
        // nothing.
        if (minePower == 0) { return; }
        if (Owner.placedgrid != null)
        {
            if (Owner.placedgrid.mineType >= -2)
            {
                // Progress per call is minePower × 10 × miningEfficiency, raised further by the
                // Pickaxe relic's xAmount when the player has it.
                float power = minePower * 10 * playermanager.miningEfficiency;

                
                relicBonus pickaxe = playermanager.getRelic("Pickaxe");
                if (pickaxe != null) { 

                    power *= 1 + pickaxe.xAmount;
                }

                mineProgress += power;
                // Whole units are paid out and the remainder is kept: with power 30 and mineReq
                // 100, the fourth call pays 1 unit and keeps 20.
                float amount = Mathf.Floor(mineProgress / mineReq);
                mineProgress %= mineReq;
                if (amount > 0)
                {
                    // Non-negative types are mine indices, shown with the sprites mine1 to mine5
                    // and their quality colours; -1 pays souls and -2 pays cash, each at half the
                    // mined amount.
                    if (Owner.placedgrid.mineType >= 0)
                    {
                        playermanager.getMines(Owner.placedgrid.mineType, amount, true);

                        generateText("+", utils.floatToStr(amount,true,true,false,2), "<sprite=\"mine" + (Owner.placedgrid.mineType + 1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[Owner.placedgrid.mineType] +  "\">", Color.white, 1f);

                    }
                    else if (Owner.placedgrid.mineType == -1 )
                    {
                        //half soul point
                        playermanager.getMines(Owner.placedgrid.mineType, amount / 2, true);
                        generateText("+", utils.floatToStr(amount/2,true,true,false,2), "<sprite=\"soul\" index=0>", Color.white, 1f);

                    }
                    else if (Owner.placedgrid.mineType == -2)
                    {
                        //half cash
                        playermanager.getMines(Owner.placedgrid.mineType, amount / 2, true);
                        generateText("+", utils.floatToStr(amount / 2, true, true, false, 2), "$", Color.white, 1f);
                    }
                }


            }
        }
    }

    public float getSpecialBulletSpeed()
    {
        return specialBulletSpeed;
    }

    public virtual void generateText(string prefix, string content, string postfix, Color color, float stayTime)
    {
        Owner.generateAnimatedText(prefix, content, postfix, color, stayTime);
       
    }

    public virtual void onTakeDown() { 

    }

    public virtual float calculateDamageTaken(float damage) { 
        return damage;
    }

    public virtual void onEnemySpawn(Enemy e) { 
    }

    public virtual List<power> getPowerInAttack()
    {
        return new List<power>();
    }

    public virtual attackmodifier editModifier(attackmodifier modifier) {

        foreach (power p in getPowerInAttack())
        {
            modifier.powerApplied.Add(p);
        }
        return modifier;
    }

    public virtual void applyGridEffects(int magnitude) { 
        // Each row is an offset that is converted into a map cell relative to the owner's grid; a
        // -1 in either resulting coordinate skips that row.
        for (int i = 0; i < gridEffects.GetLength(0); i++) {
            int[] currentCoord = new int[2] { gridEffects[i, 0], gridEffects[i, 1]};
            int[] playerCoord = new int[] {Owner.placedgrid.x, Owner.placedgrid.y };
            int[] effectCoord = utils.calculateEffectGrid(currentCoord, playerCoord);
            if (effectCoord[0] != -1 && effectCoord[1] != -1) {
                applyStatsBonusToGrid(gamemanager.mapGrids[effectCoord[0]][effectCoord[1]],magnitude,currentCoord[0]);
                applyTerrainEffectToGrid(gamemanager.mapGrids[effectCoord[0]][effectCoord[1]], magnitude);

                // Only magnitude 1 flashes the cell blue.
                if (magnitude == 1)
                {
                    gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].tempSetGridColor(Color.blue, 1.0f);
                }

                // Runs after both the stats bonus and the terrain effect have been applied to the
                // cell.
                if (gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject != null)
                {
                    
                    gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject.resetBaseStats();
                }
            }
        
        }

    
    }

    public virtual void applyStatsBonusToGrid(baseGrid g, int magnitude, int x) { }

    public virtual void applyTerrainEffectToGrid(baseGrid g, int magnitude) 
    { 
    }

    public virtual bulletEffect getBulletEffect()
    {
        // Default bullet: white, speed 10, moving towards its target, using this skill's
        // bulletSprite.
        return new bulletEffect(Color.white, 10, bulletSprite, bulletMoveType.moveTowards, true);
    }

    #region Helper Functions

    /// <summary>
    /// Joins the values with slashes, scales each by mult and colours the entry at index level − 1
    /// red. For [1, 2, 3] at level 2 this gives 1/2/3 with the 2 in red; level 0 highlights
    /// nothing.
    /// </summary>
    public string parseArray(float[] arr, int level = 0, float mult = 1)
    {

        string res = "";
        for (int i = 0; i < arr.Length; i++)
        {
            if (i != 0)
            {
                res += "/";
            }

            if (i == level - 1)
            {
                res += "<color=#ff0000>";
            }

            res += (arr[i] * mult).ToString();
            if (i == level - 1)
            {
                res += "</color>";
            }
            
        }
        return res;
    }
    
    #endregion

    public void parseDescription()
    {
        // Requires skillID to be a key of skillsTextAtlas; the callers in this class check
        // ContainsKey first.
        skillDescription = ((description)runicsAtlas.skillsTextAtlas[skillID]).full_description;
        if (skillDescription.Contains("!X!"))
        {
            string x = parseArray(xAmount, level);
            skillDescription = skillDescription.Replace("!X!", x);
        }
        if (skillDescription.Contains("!Y!"))
        {
            string y = parseArray(yAmount, level);
            skillDescription = skillDescription.Replace("!Y!", y);
        }

        if (skillDescription.Contains("!D!"))
        {
            // Damage and heal bonuses are shown × 100, so 0.25 reads as 25.
            string d = parseArray(damageBonus, level, 100);
            skillDescription = skillDescription.Replace("!D!", d);
        }

        if (skillDescription.Contains("!H!"))
        {
            string h = parseArray(healBonus, level, 100);
            skillDescription = skillDescription.Replace("!H!", h);
        }

        // The atomic description is the text before the first " !PS! ", or all of it when the
        // marker is absent. Afterwards only the marker is removed; the spaces around it stay.
        int index = skillDescription.IndexOf(" !PS! ");
        if (index == -1)
        {
            skillAtomicDescription = skillDescription;
        }
        else
        {
            skillAtomicDescription = skillDescription.Substring(0, index);
        }
        skillDescription = skillDescription.Replace("!PS!", "");




        // Read directly from the atlas, without placeholder substitution.
        skillSimpleDescription = ((description)runicsAtlas.skillsTextAtlas[skillID]).simple_description;
    }

    public virtual float calculateElementVitalityDecayAmount(float amount) {
        return amount;
    }

        public virtual bool getAccessability() {
        return true;
    }

    public virtual void furtherEnchant(float amount) { 
    
    
    }

    public virtual void startEnchant(float time)
    {
        isEnchanting = true;
        // The coroutine clears isEnchanting through endEnchant after the given number of seconds.
        StartCoroutine(enchant(time));
    }

    System.Collections.IEnumerator enchant(float time)
    {
        yield return new WaitForSeconds(time);
        endEnchant();
    }

    public virtual void endEnchant()
    {
        isEnchanting = false;
    }

    public virtual float calculateDamageDealt(float damage)
    {
        return damage;
    }


    public virtual void onDamageDealt(float amount, Enemy taker = null, bool isCritical = false)
    {
    }

    public virtual void onHealed(float amount)
    {
    }

    public virtual void onApplyedToRunic()
    {
    }

    public virtual bool canAttack(attackmodifier modifier)
    {
        return true;
    }


    public virtual void onAppliedPowerTo(power p, creature c)
    { 
    }
}
