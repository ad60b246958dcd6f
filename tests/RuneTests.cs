/*
 * Each test drives the rune page through scripted Game.Do commands and checks the player's rune
 * state after every step, then asserts that Host.errors is empty. The first test unlocks runes in
 * the tech tree and wins a battle to get a rune. It then shatters that rune, equips, upgrades,
 * puts back and re-equips a second one, and restarts to check that the save restores it to its
 * slot and that its buffs act in battle. The second test builds runes directly, saves and reloads
 * them, and checks which slots are open and what happens on a drop.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rune page: runes won in battle, equipped, upgraded, put back, shattered, saved.
public class RuneTests {
    /// <summary>
    /// Bag entries are addressed by this path; a "#n" suffix picks the n-th clone.
    /// </summary>
    const string items = "Canvas/runeUI/ownedRunes/Viewport/Content/runeItem(Clone)";

    /// <summary>
    /// Counts only the runes shown in the bag: an equipped rune leaves it, so the count drops to 0
    /// after a drag into a slot.
    /// </summary>
    static int bagCount() => Game.Get<itemPanel>("ownedRunes").contents.GetComponentsInChildren<runeItem>().Length;

    [Fact]
    public void RunePageEquipsUpgradesPutsBackShattersAndBuffsApplyInBattle() {
        Game.Fresh();
        playerManager p = Game.Get<playerManager>("implicitPlayer");
        // Soul and the three mine kinds fund the tech tree's runeUnlock.
        p.getSoul(3000, false);
        p.getMines(0, 300, false);
        p.getMines(1, 200, false);
        p.getMines(2, 100, false);
        // Unlocks runes, then plays a difficulty-1 battle ended with a score of 5000, which yields
        // the one level-4 rune checked below.
        Game.Do("call gameManager gameManager.enableTechTree", "click techTree/runeUnlock", "click UpgradeButton", "call gameManager gameManager.disableTechTree",
            "call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart", "wait 1",
            "call implicitPlayer playerManager.setScore 5000", "call gameManager gameManager.onGameEnd 2", "wait 3", "call gameManager gameManager.backToMenu");
        Assert.True(p.unlockedRunes);
        runeData won = Assert.Single(p.ownedRunes);
        Assert.Equal(4, won.level);
        // Starts at level 5: its buff reads 5 × entryAmount before the upgrade and 6 × after it.
        runeData kept = new runeData(100000);
        p.receiveRune(kept);

        string page = Game.Do("call gameManager gameManager.enableRunePage", "show");
        Assert.Equal(2, bagCount());
        // Nothing is equipped yet, so the attack buff reads 0%.
        Assert.Contains("runeBuffDisplayPanel/generalText(Clone)#0: Attack + 0%", page);
        Assert.Contains("statsDisplay: <size=8>LV 4</size>", Game.Do($"rclick {items}#0", "show"));
        // Shatters the right-clicked level-4 rune: it gives 0.8 × 1600 = 1280 energy and leaves
        // only kept in the bag.
        Game.Do("call runeDisplayPanel runeDisplayManager.shatterSelectedRune");
        Assert.Equal(0.8f * 1600, p.runeEnergy);
        Assert.Equal(new[] { kept }, p.ownedRunes);

        // equipped holds the slot index plus one (slot0 gives 1, slot1 gives 2); 0 means the rune
        // is in the bag.
        Game.Do($"drag {items} runePage/slot0");
        Assert.Equal(1, kept.equipped);
        Assert.Equal(0, bagCount());
        int e = kept.entries[0];
        description d = runicsAtlas.runeEntriesTextAtlas[e.ToString()];
        Assert.Contains(d.name + "+ " + 5 * runeData.entryAmounts[e] + d.simple_description, Game.Do("show"));
        Assert.Equal(5 * runeData.entryAmounts[e], p.ownedRunePage.allRuneBuff.buffs[e]);

        // Sets energy to exactly 3200, which one upgrade spends wholly, taking the rune from level
        // 5 to 6.
        p.getRuneEnergy(3200 - p.runeEnergy);
        Game.Do("rclick runePage/slot0/rune", "click Canvas/runeUI/runeDisplayPanel/upgradeButton");
        Assert.Equal(6, kept.level);
        Assert.Equal(0, p.runeEnergy);
        Assert.Equal(6 * runeData.entryAmounts[e], p.ownedRunePage.allRuneBuff.buffs[e]);
        // Putting the rune back empties the slot and zeroes every buff.
        Game.Do("click Canvas/runeUI/runeDisplayPanel/putbackButton");
        Assert.Equal(0, kept.equipped);
        Assert.Equal(1, bagCount());
        Assert.All(p.ownedRunePage.allRuneBuff.buffs, b => Assert.Equal(0, b));

        // After the page closes and the game restarts, the data shows slot index 2, level 6 and no
        // energy.
        Game.Do($"drag {items} runePage/slot1", "call gameManager gameManager.disableRunePage", "wait 1.1");
        Game.Restart();
        p = Game.Get<playerManager>("implicitPlayer");
        runeData loaded = Assert.Single(p.ownedRunes);
        Assert.Equal((2, 6, 0f), (loaded.equipped, loaded.level, p.runeEnergy));
        Game.Do("call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart", "wait 1");
        Assert.Same(loaded, p.ownedRunePage.allRuneSlots[1].placedRune.runedata);
        // Each buff equals calcEntryValue, and buff 1 is read as a percentage: the attack-speed
        // multiplier is 1 + buffs[1] / 100.
        foreach (int x in loaded.entries) Assert.Equal(loaded.calcEntryValue(x), p.ownedRunePage.allRuneBuff.buffs[x]);
        Assert.Equal(1 + p.ownedRunePage.allRuneBuff.buffs[1] / 100f, p.calcAttackSpeedMult(1, new string[0]).Item1, 3);
        Assert.Empty(Host.errors);
    }

    // Runes as saved and loaded, slots open and taken, energy short.
    [Fact]
    public void SavedRunesReturnToTheirSlotsAndSlotsFollowTheRules() {
        Game.Fresh();
        playerManager p = Game.Get<playerManager>("implicitPlayer");
        runeData a = new runeData(1000), b = new runeData(1000), c = new runeData(10);
        // A value of 1000 gives level 3, an upgrade cost of 800 and a shatter gain of 0.8 × 800 =
        // 640.
        Assert.Equal((3, 800f, 640f), (a.level, a.calcUpgradeCost(), a.calcShatterGain(0.8f)));
        a.equipped = 1;
        // Slot index 8 is shut, so after the reload c comes back in the bag with 0.
        c.equipped = 9;
        foreach (runeData r in new[] { a, b, c }) p.receiveRune(r);
        p.getRuneEnergy(700);
        p.savePlayerData();
        Game.Restart();
        p = Game.Get<playerManager>("implicitPlayer");
        Assert.Equal(new[] { 1, 0, 0 }, p.ownedRunes.Select(r => r.equipped));
        // Only the first three slots are open.
        Assert.Equal(new[] { true, true, true, false }, p.ownedRunePage.allRuneSlots.Take(4).Select(s => s.gameObject.activeSelf));
        // The reload makes new objects, so a is fetched again from slot 0.
        a = p.ownedRunePage.allRuneSlots[0].placedRune.runedata;
        Assert.Equal(a.level * runeData.entryAmounts[a.entries[0]], p.ownedRunePage.allRuneBuff.buffs[a.entries[0]]);

        // Selected in a session with no battle yet (at tutorial step 41, which asks for a runic);
        // too little energy to upgrade.
        string shown = Game.Do("call gameManager gameManager.enableRunePage", "call implicitPlayer playerManager.setTutorialState 41", "rclick runePage/slot0/rune(Clone)", "click Canvas/runeUI/runeDisplayPanel/upgradeButton", "show");
        // With 700 energy the 800 cost shows in red, and the level and energy stay unchanged.
        Assert.Contains("upgradeCostDisplay: <sprite=\"runeEnergy\" index=0 color=\"#FF0000\"> 800", shown);
        Assert.Equal((3, 700f), (a.level, p.runeEnergy));
        // Dropped by a shut slot: into the nearest open one; on a taken one: the rune there goes back.
        Game.Do($"drag {items}#0 runePage/slot5");
        // Slot5 is shut, so the rune lands in the nearest open slot, index 2 (equipped 3).
        Assert.Equal(3, p.ownedRunes[1].equipped);
        Game.Do($"drag {items}#0 runePage/slot0");
        // A drop onto a taken slot swaps: a goes back to the bag and the dropped rune takes slot
        // 0.
        Assert.Equal((0, 1), (a.equipped, p.ownedRunes[2].equipped));
        Assert.Equal(1, bagCount());
        Assert.Empty(Host.errors);
    }
}
