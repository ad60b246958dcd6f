/*
 * Base class for abilities. It holds per-level tables (xAmount, yAmount, cooldown), a countdown
 * fed once per second, and automatic activation. A subclass Awake sets its tables and abilityID,
 * then calls Awake here, which snapshots the tables, loads the image, finds the gameManager and
 * loads the text. setAbilityData recomputes the live tables from the snapshots. endOfSecond calls
 * doCoolDown, which calls setCoolDown. When the countdown drops below zero and casttype is
 * UNPAUSED, activate runs, and base activate resets the countdown to the level's cooldown.
 */
using System;
using UnityEngine;
using TMPro;

/// <summary>
/// Bundles the arguments for the setAbilityData overload. hasSpecialBuff is not set by the
/// constructor and stays false unless assigned.
/// </summary>
public class AbilityBonusData
{
    public string abilityKey;
    public int abilityLevel;
    public float coolDownBonus;
    public float effectBonus = 1;
    public int extraBonus;
    public bool hasSpecialBuff;

    public AbilityBonusData(string abilityKey = "", int abilityLevel = 0, float coolDownBonus = 0, float effectBonus = 1, int extraBonus = 0)
    {
        this.abilityKey = abilityKey;
        this.abilityLevel = abilityLevel;
        this.coolDownBonus = coolDownBonus;
        this.effectBonus = effectBonus;
        this.extraBonus = extraBonus;
    }
}

public class abstractAbility : ScriptableObject, visible
{

    public float[] xAmount = new float[3];

    public float[] yAmount = new float[3];

    public float[] cooldown = new float[4]{10, 10, 10, 10}; 

    public string abilityID = "";

    public float[] baseXAmount;

    public float[] baseYAmount;

    public float[] baseCoolDown;

    /// <summary>
    /// -1001 is a sentinel: doCoolDown treats any value at or below -1000 as "not started" and
    /// loads the level's cooldown instead of subtracting. reset restores it.
    /// </summary>
    public float currentCooldown = -1001f;

    public TextMeshProUGUI coolDownText;

    public iconManager abilityIcon;

    public castType casttype;

    public string abilityName = "";

    public string abilityDescription = "";

    public Sprite abilityImage;

    public int skillLevel = 0;

    public gameManager gamemanager;

    public bool hasSpecialBuff = false;

    protected void Awake()
    {
        // Cloning keeps the base values apart from the live arrays, so repeated setAbilityData
        // calls do not compound bonuses.
        baseXAmount = (float[])xAmount.Clone();
        baseYAmount = (float[])yAmount.Clone();
        baseCoolDown = (float[])cooldown.Clone();

        casttype = castType.UNPAUSED;
        currentCooldown = cooldown[0];
        if (abilityID != null) {
            abilityImage = Resources.Load("abilityImages/" + abilityID, typeof(Sprite)) as Sprite;
        }
    
        // Requires a scene object named gameManager. If GameObject.Find returns null, the
        // GetComponent call throws.
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();

        reloadDescription();
    }

    public void reloadDescription()
    {
        abilityName = ((description)runicsAtlas.abilityTextAtlas[abilityID]).name;
        abilityDescription = ((description)runicsAtlas.abilityTextAtlas[abilityID]).simple_description;
    }

    void Update()
    {

    }

    public void doCoolDown(float time)
    {
        // For example, right after reset at level 2, the first tick sets the countdown to
        // cooldown[1] without activating.
        if (currentCooldown <= -1000f)
        {
            setCoolDown(cooldown[skillLevel-1]);
            return;
        }
        setCoolDown(currentCooldown - time);
    }
    
    public virtual void endOfSecond()
    {
        doCoolDown(1f);
    }

    public void setCoolDown(float time)
    {  
        currentCooldown = time;
        // Only a negative value triggers activation. A cooldown of 10 reaches 0 after ten
        // one-second ticks and fires on the eleventh.
        if (currentCooldown < 0f)
        {
            currentCooldown = 0;
            if (casttype == castType.UNPAUSED)
            {
                // Base activate sets currentCooldown back to the full cooldown, so the label below
                // shows the restarted countdown rather than 0.
                activate();
            }
        }
        if (coolDownText != null)
        {
            coolDownText.text = utils.floatToStr(currentCooldown, true, true, false, 2) + " S";
        }
        updateIcon();
    }

    public virtual void activate()
    {
        // Subclasses call this last in their activate, which restarts the countdown only after a
        // successful cast.
        currentCooldown = cooldown[skillLevel-1];
    }

    public virtual void onGainedAbility()
    {
        
    }

    public virtual void onDisactivate()
    {

    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject iconToUse = Resources.Load("UIResources/icon") as GameObject;
        GameObject returnIcon = Instantiate(iconToUse, targetPosition, Quaternion.identity, parent);
        abilityIcon = returnIcon.GetComponent<iconManager>();
        abilityIcon.setIconInfo(this);
        // The icon's title becomes the cooldown label that setCoolDown writes to.
        coolDownText = abilityIcon.title;
        return returnIcon;
    }

    public void updateIcon()
    {
        if (abilityIcon != null)
        {

        }
    }

    public virtual float getRewardMultiplier(float ret)
    {
        return ret;
    }

    public virtual string parseDescription()
    {
        // Each token match includes its surrounding spaces, so a token written without spaces is
        // left unreplaced.
        return (abilityDescription.Replace(" !X! ", parseArray(xAmount, skillLevel))).Replace(" !Y! ", parseArray(yAmount, skillLevel)).Replace(" !CD! ", parseArray(cooldown, skillLevel));
    }

    /// <summary>
    /// Joins every value with '/' and wraps the entry for the given level in red color tags. For
    /// example, level 2 of four values highlights the second one, and level 0 highlights none.
    /// </summary>
    public string parseArray(float[] arr, int level=0, float mult=1)
    {
        string ret = "";
        for (int i = 0; i < arr.Length; i++)
        {
            if (i != 0)
            {
                ret += "/";
            }
            if (i == level-1)
            {
                ret += "<color=#ff0000>";
            }
            ret += utils.floatToStr(arr[i] * mult, true, true, false, 2);
            if (i == level-1)
            {
                ret += "</color>";
            }
        }
        return ret;
    }

    public virtual void setAbilityData(int level, float coolDownBonus = 0, float effectBonus = 1, int extraBonus = 0, bool hasSpecialBuff = false)
    {
        skillLevel = level;
        
        this.hasSpecialBuff = hasSpecialBuff;
        if (this.hasSpecialBuff) {
            abilityName = ((description)runicsAtlas.abilityTextAtlas[abilityID]).name + "+";
        }
        
        // effectBonus multiplies each value and coolDownBonus subtracts. For example, a base
        // cooldown of 100 with a bonus of 10 becomes 90.
        for (int counter = 0; counter < baseXAmount.Length; counter++) {
            xAmount[counter] = baseXAmount[counter] * effectBonus;
        }

        for (int counter = 0; counter < baseCoolDown.Length; counter ++) {
            cooldown[counter] = baseCoolDown[counter] - coolDownBonus;
        }

        // Clamps the running countdown so a reduced cooldown applies immediately.
        if (currentCooldown > cooldown[skillLevel-1]) {
            currentCooldown = cooldown[skillLevel - 1];
        }
    }

    public void setAbilityData(AbilityBonusData abd)
    {
        setAbilityData(abd.abilityLevel, abd.coolDownBonus, abd.effectBonus, abd.extraBonus, abd.hasSpecialBuff);
    }

    public virtual void reset()
    {
        // Level 0 makes subclass activate calls return early. The sentinel makes the next tick
        // start a fresh countdown.
        skillLevel = 0;
        currentCooldown = -1001f;
    }

    public virtual void onTakeDown()
    {
        
    }
}
