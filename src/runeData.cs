using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A rune as the player owns and saves it. Each entry is a runePageBuffs index and gives
/// entryAmounts[entry] per level; equipped is the rune page slot, counted from 1, 0 in the bag.
/// </summary>
[System.Serializable]
public class runeData : visible {
    // By runePageBuffs index; nothing reads 5, 9 and 10, so no rune has them.
    public static float[] entryAmounts = { 2, 2, 1, 5, 1, 0, 3, 3, 1, 0, 0, 2, 2, 1, 1, 3, 2 };

    public float score;
    public int upgrades;
    public int level;
    public int equipped;
    public string runeSpoilID;
    public int[] entries;
    [System.NonSerialized]
    public runeItem ownerItem;

    /// <summary>
    /// One to five different entries; their count is the rune's quality, which names it
    /// ("rune1" to "rune5") and colours it.
    /// </summary>
    public runeData(float score) {
        this.score = score;
        List<int> pool = new List<int>();
        for (int i = 0; i < entryAmounts.Length; i++) {
            if (entryAmounts[i] > 0) {
                pool.Add(i);
            }
        }
        entries = new int[Random.Range(1, 6)];
        for (int i = 0; i < entries.Length; i++) {
            int j = Random.Range(0, pool.Count);
            entries[i] = pool[j];
            pool.RemoveAt(j);
        }
        runeSpoilID = "rune" + entries.Length.ToString();
        calcLevel();
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent) {
        GameObject iconImage = gameManager.authorizeInstantiate(Resources.Load("UIResources/icon") as GameObject, targetPosition, Quaternion.identity, parent);
        iconImage.GetComponent<iconManager>().setIconInfo(this);
        return iconImage;
    }

    public Sprite getRuneSprite() {
        return Resources.Load("spoilImages/" + runeSpoilID, typeof(Sprite)) as Sprite;
    }

    public Color getRuneColor() {
        return runic.qualityColors[entries.Length - 1];
    }

    /// <summary>
    /// The level at the given font size, then a line for each entry as the rune page lists buffs.
    /// </summary>
    public string parseRuneDescription(int size) {
        string ret = "<size=" + size.ToString() + ">LV " + level.ToString() + "</size>";
        foreach (int e in entries) {
            description d = runicsAtlas.runeEntriesTextAtlas[e.ToString()];
            ret += "\n" + d.name + "+ " + utils.floatToStr(calcEntryValue(e), true, true, false, 2) + d.simple_description;
        }
        return ret;
    }

    public float calcEntryValue(int entry) {
        return entryAmounts[entry] * level;
    }

    /// <summary>
    /// A level for each power of playerManager.runeLevelBase in the score (3 for 1000 at base 10),
    /// plus the upgrades.
    /// </summary>
    public void calcLevel() {
        level = upgrades;
        for (float s = score; s >= playerManager.runeLevelBase; s /= playerManager.runeLevelBase) {
            level++;
        }
    }

    /// <summary>
    /// Doubles with each level: 800 at level 3.
    /// </summary>
    public float calcUpgradeCost() {
        return 100 * Mathf.Pow(2, level);
    }

    /// <summary>
    /// A share of the next upgrade's cost, which is about what all the levels so far would cost.
    /// </summary>
    public float calcShatterGain(float factor) {
        return factor * calcUpgradeCost();
    }

    public void upgrade() {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        float cost = calcUpgradeCost();
        if (!player.canAffordRuneEnergy(cost)) {
            return;
        }
        player.getRuneEnergy(-cost);
        upgrades++;
        calcLevel();
        if (ownerItem != null) {
            ownerItem.resetItemInfo();
        }
        player.ownedRunePage.updateBuff();
    }

    public void shatter(float factor) {
        playerManager player = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        player.getRuneEnergy(calcShatterGain(factor));
        if (ownerItem != null) {
            Object.Destroy(ownerItem.gameObject);
        }
        player.ui.unselectRuneData(this);
        player.loseRune(this);
    }
}
