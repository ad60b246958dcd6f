/*
 * Fills a runic detail panel either from a live runic or from static runicData. For a live runic,
 * the object is remembered and Update redraws its stats and bars every frame; showing runicData or
 * calling loseSelected clears it, which stops the per-frame refresh. Both paths set the frame by
 * star and tier and fill the kind icons, skill icon and bars. The live path also rebuilds the grid
 * specialness icons and the optional stat icons. Speed, the crit texts and the grid and stat icon
 * objects are null-checked, so a panel may leave them unassigned.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;
using System;

public class runicDisplayManager : displayManager
{
    public UnityEngine.UI.Image frame;
    public UnityEngine.UI.Image icon;
    public TextMeshProUGUI attack;
    public TextMeshProUGUI health;
    public TextMeshProUGUI armor;
    public TextMeshProUGUI attackSpeed;
    public TextMeshProUGUI range;
    public TextMeshProUGUI mana;
    public TextMeshProUGUI runicName;
    public TextMeshProUGUI level;
    public TextMeshProUGUI xp;
    
    
    //in gamestat runic
    public TextMeshProUGUI speed;
    public TextMeshProUGUI criticalChance;
    public TextMeshProUGUI criticalFactor;


    public healthBarManager healthBar;
    public healthBarManager Manabar;
    public healthBarManager xpBar;


    /// <summary>
    /// The live runic that Update refreshes each frame; it is null when nothing is selected or when
    /// runicData is shown.
    /// </summary>
    private runic selectedRunic = null;

    public iconHolder skillIconHolder;
    public iconHolder equipmentIconHolder;
    /// <summary>
    /// At most three kind icons are drawn, one per holder, at indices 0 to 2.
    /// </summary>
    public iconHolder[] kindsIconHolder;
    
    public gameManager gamemanager;

    //for gamestartgame
    public GameObject  gridIconsHolder;
    public GameObject attackAsIcon;
    public GameObject defenceAsIcon;
    public GameObject attackSpeedAsIcon;
    public GameObject RangeAsIcon;
    public GameObject CritChanceAsIcon;
    public GameObject CritFactorAsIcon;

    // Start is called before the first frame update
    void Awake()
    {
        // Falls back to the object named "gameManager" when none is assigned, because both display
        // paths read its atlas.
        if (this.gamemanager == null)
        {
            this.gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        }
    }

    void Start()
    {

    }

   

    
    // Update is called once per frame
    void Update()
    {

        
        if (this.selectedRunic != null)
        {
            updateStats(this.selectedRunic);
            updateBars(this.selectedRunic);
        }

       
    }

    public override void updateDisplay(runic r)
    {

        this.updateDisplayByRunic(r);

    }

    public override void updateDisplay(runicData r)
    {

        // Data has no live runic to refresh each frame.
        this.selectedRunic = null;
        this.icon.sprite = r.image;

        // Stats are scaled by star. Attack and armor multiply by runic.starUpMult once per star
        // above one, so star 3 gives base times starUpMult squared. Attack speed adds 0.1 per
        // extra star, so a base of 1.0 at star 3 shows 1.2.
        this.attack.text = (r.baseAttack * Mathf.Pow(runic.starUpMult, r.star - 1)).ToString();
        this.armor.text = (r.baseArmor * Mathf.Pow(runic.starUpMult, r.star - 1)).ToString();
        this.attackSpeed.text = (r.baseAttackSpeed + 0.1f*(r.star-1)).ToString();
        this.range.text = r.range.ToString();

        string stars = utils.generateStarStr(r.star);

        this.runicName.text = ((description)this.gamemanager.theAtlas.runicTextAtlas[r.runicID]).name + stars;
        // Frames are capped at star 4, so a star 6 runic loads "runicFrames/4". The frame colour
        // indexes qualityColors by tier minus one, so tier must be at least 1.
        this.frame.sprite = Resources.Load("runicFrames/" + Mathf.Min(r.star, 4).ToString(), typeof(Sprite)) as Sprite;
        this.frame.color = runic.qualityColors[r.tier - 1];

        updateBars(r);


        foreach(iconHolder ic in this.kindsIconHolder)
        {
            ic.gameObject.SetActive(false);
        }
        // Classes fill the slots first and races follow, sharing one counter. Empty strings are
        // skipped without using a slot, and generateKindIcon drops anything past the third slot,
        // so two classes and two races show both classes and only the first race.
        int count = 0;
        foreach (string kind in r.runicClass)
        {
            if (kind == "")
                continue;
            this.generateKindIcon(count, kind, true);
            count+=1;
        }

        foreach (string kind in r.runicRace)
        {
            if (kind == "")
                continue;
            this.generateKindIcon(count, kind, false);
            count += 1;
        }

        // The skill icon's title joins the skill's name and simple description from the skills
        // text atlas with "--".
        Sprite s = Resources.Load("skillsImages/" + r.skillName, typeof(Sprite)) as Sprite;
        iconManager skillIcon = this.skillIconHolder.generateIcon(s).GetComponent<iconManager>();
        description des = (description)runicsAtlas.skillsTextAtlas[r.skillName];
        skillIcon.enableTitle(des.name+"--"+des.simple_description);

    }

    public void updateDisplayByRunic(runic r)
    {

        this.icon.sprite = r.objectImage.GetComponent<SpriteRenderer>().sprite;
        this.selectedRunic = r;
        updateStats(r);
        this.runicName.text = r.runicName.ToString();

        updateBars(r);


        // Skill and equipment titles put the skill's name and atomic description on two lines; the
        // equipment holder is hidden when equipped1 is empty.
        if (r.inherentSkill != null)
            this.skillIconHolder.generateIcon(r.inherentSkill).GetComponent<iconManager>().enableTitle(r.inherentSkill.skillName + "\n" + r.inherentSkill.skillAtomicDescription);

        if (r.equipped1 != null)
        {
            this.equipmentIconHolder.gameObject.SetActive(true);
            this.equipmentIconHolder.generateIcon(r.equipped1).GetComponent<iconManager>().enableTitle(r.equipped1.appliedSkill.skillName + "\n" + r.equipped1.appliedSkill.skillAtomicDescription);
        }
        else
        {
            this.equipmentIconHolder.gameObject.SetActive(false);
        }


        this.frame.sprite = Resources.Load("runicFrames/" + Mathf.Min(r.star, 4).ToString(), typeof(Sprite)) as Sprite;
        this.frame.color = runic.qualityColors[r.tier - 1];

        int count = 0;
        foreach(iconHolder ic in this.kindsIconHolder)
        {
            ic.gameObject.SetActive(false);
        }
        foreach (abstractKind kind in r.getRunicClass())
        {
            this.generateKindIcon(count, kind);
            count += 1;
        }

        foreach (abstractKind kind in r.getRunicRace())
        {
            this.generateKindIcon(count, kind);
            count += 1;
        }

        if (this.gridIconsHolder != null)
        {
            int childCount = this.gridIconsHolder.transform.childCount;

            // Children are destroyed from last to first because DestroyImmediate removes each one
            // at once; counting upward would shift the remaining children and skip some.
            for (int i = childCount - 1; i >= 0; i--)
            {
                GameObject.DestroyImmediate(this.gridIconsHolder.transform.GetChild(i).gameObject);
            }
            foreach (gridIconInfomation info in r.getGridSpecialness())
            {
                description gridText = ((description)runicsAtlas.gridsTextAtlas[info.id]);
                // The atlas entry is copied before the "mark" substitution, so the replacement
                // changes only this icon's text and not the shared atlas entry.
                description shownText = new description(gridText.key,gridText.name,gridText.simple_description,gridText.full_description,gridText.favour_description);
                //special case "mark"
                if(info.id == "mark")
                {
                    // For "mark", info.info is a kind key. The placeholder, including its
                    // surrounding spaces, is replaced with that kind's name in both the name and
                    // the simple description.
                    description kindText = (description)this.gamemanager.theAtlas.kindsTextAtlas[info.info];
                    shownText.name = shownText.name.Replace(" !KINDNAME! ", kindText.name);
                    shownText.simple_description = shownText.simple_description.Replace(" !KINDNAME! ", kindText.name);
                    
                }


                GameObject gridIcon = shownText.getIcon(new Vector3(0, 0, 0), this.gridIconsHolder.transform);
                shownText.setIconInfo(gridIcon.GetComponent<iconManager>(), info.color, info.iconSprite);
            }
        }

        //update atomic stat display icons
        this.updateIcons(r);

    }

    public void generateKindIcon(int count, abstractKind kind)
    {
        
        // Counts above 2 are ignored, so only the first three holders are ever used; the holder is
        // activated before its icon is generated.
        if (count > 2)
            return;
        this.kindsIconHolder[count].gameObject.SetActive(true);
        this.kindsIconHolder[count].generateIcon(kind);

    }

    public void generateKindIcon(int count, string kindName, bool isClass=true)
    {

        if (count > 2)
            return;
        if (kindName == "")
            return;

        this.kindsIconHolder[count].gameObject.SetActive(true);
        GameObject kindIcon;
        // The sprite is loaded by name from kinds/Classes or kinds/Races, and the title shows the
        // kind's name from the gameManager's kinds atlas.
        if (isClass) {
            kindIcon = this.kindsIconHolder[count].generateIcon(Resources.Load("kinds/Classes/" + kindName, typeof(Sprite)) as Sprite);
        }
        else
        {
            kindIcon = this.kindsIconHolder[count].generateIcon(Resources.Load("kinds/Races/" + kindName, typeof(Sprite)) as Sprite);
        }

        iconManager manager = kindIcon.GetComponent<iconManager>();
        manager.title.gameObject.SetActive(true);
        manager.title.text = ((description)this.gamemanager.theAtlas.kindsTextAtlas[kindName]).name;


    }

    public void loseSelected()
    {
        this.selectedRunic = null;
    }

    public void updateBars(runic r)
    {
        // The bars take fractions: mana and health divide the current value by the maximum, and
        // the health bar also receives r.powers.
        this.Manabar.setHealthBar(r.currentMana / r.maxMana);
        this.healthBar.setHealthBar(r.currentHealth / r.health, r.powers, true); 
        this.mana.text = utils.floatToStr(r.currentMana, true,true,false,2) + "/" + r.maxMana.ToString();
        this.health.text = utils.floatToStr(r.currentHealth,true,true,false,2) + "/" + utils.floatToStr(r.health,true,true,false,2);
        // The XP bar shows progress within the current level: with baseXP 100, requiredXP 200 and
        // currentXP 150, it is set to 0.5.
        this.xpBar.setHealthBar((r.currentXP - r.baseXP)/ (r.requiredXP - r.baseXP));
        this.xp.text = utils.floatToStr(r.currentXP, true, true, false, 2) + "/" + utils.floatToStr(r.requiredXP,true,true,false,2);
        this.level.text = "LV: "+utils.floatToStr(r.level,true,true,false,2);
    }

    public void updateBars(runicData r)
    {
        // Static data has no live state, so mana shows as empty and health as full. The health
        // text is scaled by starUpMult per star above one, like attack and armor.
        this.Manabar.setHealthBar(0f / r.maxMana);
        this.healthBar.setHealthBar(r.baseHealth / r.baseHealth);
        this.mana.text = utils.floatToStr(0f, true, true, false, 2) + "/" + r.maxMana.ToString();
        this.health.text = utils.floatToStr(r.baseHealth*Mathf.Pow(runic.starUpMult,r.star-1), true, true, false, 2) + "/" + utils.floatToStr(r.baseHealth * Mathf.Pow(runic.starUpMult, r.star - 1), true, true, false, 2);
    }

    public void updateStats(runic r)
    {
        this.attack.text = utils.floatToStr(r.attack, true, true, false, 2);
        this.armor.text = utils.floatToStr(r.armor, true, true, false, 2);
        this.attackSpeed.text = utils.floatToStr(r.attackSpeed, true, false, false, 2);
        this.range.text = utils.floatToStr(r.postRange, true, false, false, 2);
        // Only panels that assign the speed and critical fields show them. Critical chance and
        // factor read index 0 of their arrays and get a percent sign.
        if(this.speed != null)
            speed.text = "+ "+utils.floatToStr(r.haste, true, false, false, 2)+"%";
        if (this.criticalChance != null)
            criticalChance.text = utils.floatToStr(r.specialAttackChance[0], true, true, false, 2)+"%";
        if (this.criticalFactor != null)
            this.criticalFactor.text = utils.floatToStr(r.specialAttackFactor[0], true, true, false, 2)+"%";
    }

    /// <summary>
    /// Each optional stat icon gets a new description with an empty key, a title from the UI text
    /// atlas and a body from the runic's descriptions. Attack speed takes statsDescriptions[4] and
    /// range takes statsDescriptions[3].
    /// </summary>
    public void updateIcons(runic r)
    {
        if (this.attackAsIcon != null)
        {
            this.attackAsIcon.GetComponent<iconManager>().setIconInfo(new description("", runicsAtlas.UITextAtlas[80], r.statsDescriptions[0], "", ""), Color.red, null, false);
        }

        if (this.defenceAsIcon != null)
        {
            this.defenceAsIcon.GetComponent<iconManager>().setIconInfo(new description("", runicsAtlas.UITextAtlas[82], r.statsDescriptions[1], "", ""), new Color(0, 1, 1), null, false);
        }

        if (this.attackSpeedAsIcon != null)
        {
            this.attackSpeedAsIcon.GetComponent<iconManager>().setIconInfo(new description("", runicsAtlas.UITextAtlas[84], r.statsDescriptions[4], "", ""), new Color(1, 1, 0), null, false);
        }

        if (this.RangeAsIcon != null)
        {
            this.RangeAsIcon.GetComponent<iconManager>().setIconInfo(new description("", runicsAtlas.UITextAtlas[86], r.statsDescriptions[3], "", ""), new Color(0, 1, 0), null, false);
        }

        if (this.CritChanceAsIcon != null)
        {
            this.CritChanceAsIcon.GetComponent<iconManager>().setIconInfo(new description("", runicsAtlas.UITextAtlas[88], r.specialAttacksDescriptions[0], "", ""), new Color(1, 0.5f, 0), null, false);
        }

        if (this.CritFactorAsIcon != null)
        {
            this.CritFactorAsIcon.GetComponent<iconManager>().setIconInfo(new description("", runicsAtlas.UITextAtlas[90], r.specialAttacksDescriptions[1], "", ""), new Color(1, 0.5f, 0), null, false);
        }
    }


}
