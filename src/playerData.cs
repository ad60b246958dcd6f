/*
 * A serializable save record of the player's currencies, mines, runes, progress, cards, facilities
 * and achievements.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class playerData
{
    public float souls;
    public float[] mines;
    public int[] techtree;
    public int miningAbility;
    public List<runeData> ownedRunes;
    public float runeEnergy;
    public float timeFlask;
    public float enemyShards;
    public long lastTimeFlaskCollection;
    public int[] maxWaves;
    public int[] stars;
    public int[] crystals;
    public int level;
    public float currentXP;
    public int[] cardBonuses;
    public int[] facilityCharges;
    public int[] facilityLevels;
    public long lastBaseCollectTime;
    public string playerStats;
    public int[] playerAchievements;
}
