/*
 * Holds one runic unit's stats, classes, races, skill and sprite as a Unity ScriptableObject.
 * setRunicByInfo fills it from a seven-value stats array, and getRunicStatsInfo returns those
 * values in the same order for saving. The sprite path depends on gameManager.simpleIconMode in
 * both setRunicByInfo and resetSprite. Sorting orders runics by tier, then by runicID.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class runicData : ScriptableObject, visible, IComparable<runicData> {
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }

    // set member based on runic info
    // runicStats arrary: [attack, armor, health, range, attackSpeed, maxMana, tier]
    public void setRunicByInfo(string runicID, float[] runicStats, string[] classes, string[] races, string skillName) {
        // stats
        Icon = Resources.Load("UIResources/icon") as GameObject;
        this.runicID = runicID;

        // Reading index 6 needs at least seven entries; with fewer, runicID and Icon are set but
        // the stats keep their defaults.
        if (runicStats.Length <= 6) {
            Debug.Log("error: stats length not enough.");
            return;
        }

        baseAttack = runicStats[0];
        baseArmor = runicStats[1];
        baseHealth = runicStats[2];
        // The int cast drops the fraction, so 2.9 is stored as 2; tier is handled the same way.
        range = (int) runicStats[3];
        baseAttackSpeed = runicStats[4];
        maxMana = runicStats[5];
        tier = (int) runicStats[6];

        // sprite
        if (gameManager.simpleIconMode) {
            image = Resources.Load("runicResources/" + runicID + "_old", typeof(Sprite)) as Sprite;
        } else {
            image = Resources.Load("runicResources/" + runicID, typeof(Sprite)) as Sprite;
        }

        // runic classes
        if (classes.Length == 2) {
            runicClass = classes;
        } else {
            // Any length other than two keeps only the first entry and adds an empty second slot,
            // so an empty array throws here.
            runicClass = new string[] {classes[0], ""};
        }

        // runic race
        if (races.Length == 2) {
            runicRace = races;
        } else {
            runicRace = new string[] {races[0], ""};
        }

        // skill
        this.skillName = skillName;
    }

    // return all the stats info for saving
    public float[] getRunicStatsInfo() {
        // The order matches setRunicByInfo's indexes, so saved data can be passed back in
        // unchanged.
        return new float[7] { baseAttack, baseArmor, baseHealth, range, baseAttackSpeed, maxMana, tier };
    }

    // return the icon
    public GameObject getIcon(Vector3 targetPosition, Transform parent) {
        // Icon is unset until setRunicByInfo loads it, or if that load finds nothing.
        if (Icon == null) {
            return null;
        }

        GameObject icon = Instantiate(Icon, targetPosition, Quaternion.identity, parent);

        // initialize the icon
        icon.GetComponent<iconManager>().setIconInfo(this);

        return icon;
    }

    public int CompareTo(runicData other) {
        if (tier != other.tier) {
            return tier.CompareTo(other.tier);
        } else {
            // Equal tiers fall back to string order, so tier 1 runics always come before tier 2
            // runics.
            return runicID.CompareTo(other.runicID);
        }
    }

    /// <summary>
    /// Call this after simpleIconMode changes so that image follows the new mode.
    /// </summary>
    public void resetSprite() {
        if (gameManager.simpleIconMode) {
            image = Resources.Load("runicResources/" + runicID + "_old", typeof(Sprite)) as Sprite;
        } else {
            image = Resources.Load("runicResources/" + runicID, typeof(Sprite)) as Sprite;
        }
    }

    public string runicID;

    // basic stats
    public float baseAttack = 1;
    public float baseArmor;
    public float baseHealth = 10;
    public float baseAttackSpeed = 0.5f;
    public float maxMana = -1;
    public float range = 1;

    public int tier = 1;
    public int star = 1;

    public Sprite image;

    public string skillName;

    public bool autoPurchase;

    public string[] runicRace = new string[0];
    public string[] runicClass = new string[0];
    public GameObject Icon;
}
