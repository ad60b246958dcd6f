/*
 * Shows a selected rune in a detail panel and forwards the panel's put-back, shatter and upgrade
 * buttons to it. A rune can be shown either as a live rune object or as bare runeData, and each
 * overload stores its argument in the matching field. The action methods check the rune field
 * before the data field. Put-back is enabled only when a live rune is shown.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;
using System;

public class runeDisplayManager : displayManager
{
    public rune selectedRune = null;
    public runeData selectedRuneData = null;

    public UnityEngine.UI.Image runeSprite;
    public TextMeshProUGUI title;
    public TextMeshProUGUI statsDisplay;
    public Button putbackButton;
    
    public TextMeshProUGUI shatterGainDisplay;
    public Button upgradeButton;
    public TextMeshProUGUI upgradeCostDisplay;
    public itemPanel runeDisplayPanel;

    public uiManager uimanager;
    public playerManager player;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateDisplay(rune r)
    {
        this.selectedRune = r;
        this.runeSprite.sprite = r.runedata.getRuneSprite();
        this.runeSprite.color = r.runedata.getRuneColor();
        title.text = ((description)runicsAtlas.spoilsTextAtlas[r.runedata.runeSpoilID]).name;
        statsDisplay.text = r.runedata.parseRuneDescription(8);
        putbackButton.interactable = true;
        // Affordability sets both the button state and the cost colour: with enough rune energy
        // the cost is white; otherwise the sprite tag and the text both turn red.
        Boolean canUpgrade = player.canAffordRuneEnergy(r.calcUpgradeCost());
        upgradeButton.interactable = canUpgrade;
        if (canUpgrade) 
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0> " + utils.floatToStr(r.calcUpgradeCost(),true,true,true,2);
            upgradeCostDisplay.color = Color.white;
        }
        else
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> "+utils.floatToStr(r.calcUpgradeCost(), true, true, true, 2);
            upgradeCostDisplay.color = Color.red;
        }
        // The shatter preview uses the same 0.8 factor that shatterSelectedRune passes to shatter,
        // so the preview and the action use one factor.
        shatterGainDisplay.text = "<sprite=\"runeEnergy\" index=0> + "+utils.floatToStr(r.calcShatterGain(0.8f),true,true,false,2);
    }

    public void updateDisplay(runeData r)
    {
        this.selectedRuneData = r;
        this.runeSprite.sprite = r.getRuneSprite();
        this.runeSprite.color = r.getRuneColor();
        title.text = ((description)runicsAtlas.spoilsTextAtlas[r.runeSpoilID]).name;
        statsDisplay.text = r.parseRuneDescription(8);
        // This path is for rune data with no live rune object, so putting it back is not offered.
        putbackButton.interactable = false;
        Boolean canUpgrade = player.canAffordRuneEnergy(r.calcUpgradeCost());
        upgradeButton.interactable = canUpgrade;
        if (canUpgrade)
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true, 2);
            upgradeCostDisplay.color = Color.white;
        }
        else
        {
            upgradeCostDisplay.text = "<sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> " + utils.floatToStr(r.calcUpgradeCost(), true, true, true, 2);
            upgradeCostDisplay.color = Color.red;
        }
        shatterGainDisplay.text = "<sprite=\"runeEnergy\" index=0> + " + utils.floatToStr(r.calcShatterGain(0.8f), true, true, false, 2);

    }

    /// <summary>
    /// Clears both selections, so putBack, shatterSelectedRune and upgradeSelectedRune do nothing
    /// until another rune is shown.
    /// </summary>
    public void loseSelected()
    {
        this.selectedRune = null;
        this.selectedRuneData = null;
    }

    public void putBack()
    {
        if (this.selectedRune != null)
            this.selectedRune.putBack();  
    }

    public void shatterSelectedRune()
    {
        if(this.selectedRune != null)
        {
            this.selectedRune.shatter(0.8f);
        }else if(this.selectedRuneData != null)
        {
            this.selectedRuneData.shatter(0.8f);
        }
    }

    /// <summary>
    /// After upgrading, the matching updateDisplay is called again so the stats, next cost and
    /// affordability reflect the new state.
    /// </summary>
    public void upgradeSelectedRune()
    {
        if(this.selectedRune != null)
        {
            this.selectedRune.upgrade();
            this.updateDisplay(this.selectedRune);
        }
        if (this.selectedRuneData != null)
        {
            this.selectedRuneData.upgrade();
            this.updateDisplay(this.selectedRuneData);
        }
    }
}
