/*
 * Exercises kinds, abilities, bonuses, relics, card packs and the backpack in a fresh battle
 * driven by the example's commands. Battle starts each scenario at difficulty 1 and raises the
 * player to level 6. Place buys runics and drags each from its bench cell onto the board's second
 * row, and Pick pushes a bonus into the offered list and clicks a card. Assertions read either the
 * printed "show" output or component state fetched through Game.Get and Play.Find. Every test ends
 * by requiring that Host recorded no errors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Kinds and their abilities, bonuses and relics, card packs, the backpack.
public class KindsTests {
    /// <summary>
    /// Starts a fresh game at difficulty 1 and waits half a second of game time; the level is then
    /// set directly on the player, not through a command.
    /// </summary>
    static playerManager Battle() {
        Game.Fresh();
        Game.Do("call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart", "wait 0.5");
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        pm.setLevel(6);
        return pm;
    }

    // Runics bought onto the bench, then each dragged onto the board's second row, from column x.
    static void Place(playerManager pm, int x, params string[] ids) {
        // acquireRunic appends the new runic to ownedRunics, so the last entry is the one just
        // bought. Its bench cell's handle is dragged to x = -15.75 + 3.5 * column, and the
        // post-increment moves each later id one column right. For example, Place(pm, 2,
        // "Berserker", "Vanguard") drops them at -8.75 and -5.25.
        foreach (string id in ids) {
            pm.acquireRunic(id, 1);
            runic r = (runic)pm.ownedRunics[pm.ownedRunics.Count - 1];
            Game.Do($"drag {Play.Handles()[r.placedgrid.gameObject]} {-15.75f + 3.5f * x++},-3.5");
        }
    }

    /// <summary>
    /// Returns null for an empty cell; the cast throws if the placed object is not a runic.
    /// </summary>
    static runic At(string cell) => (runic)Play.Find(cell).GetComponent<baseGrid>().placedObject;

    /// <summary>
    /// The bonus is added to gameManager's offered list before the cards are generated. The card
    /// handle is clicked without an index, and the output is printed after 0.2 seconds of game
    /// time.
    /// </summary>
    static string Pick(Bonus b) {
        Game.Get<gameManager>("gameManager").avaliableBonuses.Add(b);
        return Game.Do("call gameManager uiManager.generateBonusCards", "click bonusCard(Clone)", "wait 0.2", "show");
    }

    /// <summary>
    /// First throws when no bonus in the atlas pool has that id, which fails the test at once.
    /// </summary>
    static Bonus Relic(string id) => Game.Get<runicsAtlas>("atlasManager").bonusPool.First(b => b.id == id);

    [Fact]
    public void KindsCountPlacedRunicsAndApplyAtThresholds() {
        playerManager pm = Battle();
        // Moves the runic in cell #45 to the first column of the second row, which the lookups
        // below read as cell #9. Its armor is the value the Warrior effect is later checked
        // against.
        Game.Do("drag grids/grid(Clone)#45 -15.75,-3.5");
        runic vanguard = At("grids/grid(Clone)#9");
        Place(pm, 1, "Kraken Hunter");
        float armor = vanguard.armor;
        // Two Warriors are counted here, short of the first threshold of 3, so the title is not
        // yet coloured.
        Assert.Contains("title#0: Warrior[2]<color=#0000ff><size=12>3/5/7", Game.Do("show"));
        // Berserker and Vanguard bring the count to 3, which reaches the first threshold; the
        // coloured title and count level 1 follow.
        Place(pm, 2, "Berserker", "Vanguard");
        string s = Game.Do("key k", "show");
        Assert.Contains("title#0: <color=#0000ff>Warrior[3]<size=12>3/5/7", s);
        Assert.Contains("kindsBubble/bubbleText: ", s);
        Assert.Equal(1, pm.getCountLevel("Warrior"));
        // The level-1 Warrior effect is expected to add 3 armor and then scale by 1.3: armor 10
        // becomes (10 + 3) * 1.3 = 16.9. The comparison uses three decimals to allow for float
        // rounding.
        Assert.Equal((armor + 3) * 1.3f, vanguard.armor, 3);

        // The Elemental's vitality (raised by its relic each second) shows under its kind and boosts its skills.
        Place(pm, 4, "FrostElemental");
        Pick(Relic("ElementalAtlas"));
        s = Game.Do("wait 3", "show");
        Assert.True(pm.elementVitality > 8);
        // The FrostElemental in column 4 reads as cell #13, and its skill boost must match the
        // vitality at that same moment.
        Assert.Equal(pm.elementVitality, At("grids/grid(Clone)#13").getSkillBoost());
        Assert.Matches(@"icon\(Clone\)/subtext#\d: \d+", s);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void OceanGrantsTidalCallThatActsOnItsCooldown() {
        playerManager pm = Battle();
        Place(pm, 0, "TidalCaller", "Serpant");
        abstractAbility tide = pm.getAbility("Tidal Call");
        Assert.Equal(1, tide.skillLevel);
        // Cutting the cooldown to 1 second puts the ability's next use inside the 3.1-second wait
        // that follows.
        tide.currentCooldown = 1;
        string s = Game.Do("key a", "wait 3.1", "show");
        Assert.NotNull(Play.Find("tide(Clone)"));
        Assert.Contains("abilityDisplayer/holder/iconHolder(Clone)/icon(Clone)/title: 74 S", s);
        // Serpant went to column 1, cell #10; dragging it off the second row takes the Ocean count
        // down, and the ability's level falls to 0 with its icon gone.
        Game.Do("drag grids/grid(Clone)#10 -1.75,-13.5");
        Assert.Equal(0, tide.skillLevel);
        Assert.DoesNotContain("abilityDisplayer/holder/iconHolder", Game.Do("show"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void LevelUpLootOffersBonusesAndPickingAppliesThem() {
        playerManager pm = Battle();
        // upgradePlayer grants one bonus loot; clicking the loot button spends it, so
        // bonusAvaliable is 0 while three cards are offered.
        Assert.Contains("lootText: Bonus(1)", Game.Do("call implicitPlayer playerManager.upgradePlayer", "show"));
        string s = Game.Do("click bonusSelect", "click lootButton(Clone)", "show");
        Assert.Equal(3, s.Split('\n').Count(l => l.Contains("bonusCard(Clone)/cardName")));
        Assert.Equal(0, pm.bonusAvaliable);
        Assert.DoesNotContain("lootButton", Game.Do("click bonusCard(Clone)#1", "show"));
        Assert.Empty(Game.Get<gameManager>("gameManager").avaliableBonuses);

        var vanguard = new RunicDataKey("Vanguard", 1);
        // Counts the Vanguard star-1 copies before the runic bonus, which must add exactly one.
        int copies = pm.playerDeck.deckPile[vanguard];
        Pick(Game.Get<runicsAtlas>("atlasManager").bonusPool.OfType<runicBonus>().First(b => b.runicGiven?.runicID == "Vanguard"));
        Assert.Equal(copies + 1, pm.playerDeck.deckPile[vanguard]);
        int runics = pm.ownedRunics.Count;
        Pick(Relic("SummonScroll"));
        Assert.Equal(runics + 1, pm.ownedRunics.Count);
        Assert.Contains("attack/levelText: x 0 + 1", Pick(Relic("AttackManual")));
        Pick(Relic("Armory"));
        Assert.NotNull(Play.Find("equipment(Clone)"));
        Assert.True(pm.hasRelic("Armory"));

        // The boss loot of the tiered mode offers tier-6 bonuses.
        gameManager.isSTSMode = true;
        // An enhanced bonus makes the loot button offer tier-6 bonuses only, and the click
        // consumes the enhanced count.
        pm.gainEnhancedBonusAvaliable(1);
        Game.Do("click lootButton(Clone)");
        Assert.All(Game.Get<gameManager>("gameManager").avaliableBonuses, b => Assert.Equal(6, b.tier));
        Assert.Equal(0, pm.enhancedBonusAvaliable);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CardPackRaisesItsAbilityInTheNextBattle() {
        Game.Fresh();
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        var packs = Game.Get<runicsAtlas>("atlasManager").cardPackBonusPool;
        // FindIndex returns -1 when no pack has this id.
        int tidal = packs.FindIndex(p => p.id == "TidalCallLevel");
        // Every pack is owned but three: those are offered.
        pm.cardsBonuses = Enumerable.Range(0, packs.Count).Where(i => i < tidal - 2 || i > tidal).ToArray();
        string s = Game.Do("call gameManager uiManager.enableShopPanel", "call cardPack cardPackShopGood.onPurchased 0", "show");
        Assert.Contains("bonusCard(Clone)/cardName#1:", s);
        // The printed names are searched for the Tidal card rather than assuming its position.
        // First throws if none of the three matches.
        Game.Do("click bonusCard(Clone)#" + Enumerable.Range(0, 3).First(i => s.Contains($"cardName#{i}: Tidal")));
        Assert.Contains(tidal, pm.cardsBonuses);
        // The battle starts only once the pack is owned, which should lift Tidal Call to level 2
        // instead of the level 1 seen without it.
        Game.Do("call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart", "wait 0.5");
        pm.setLevel(6);
        Place(pm, 0, "TidalCaller", "Serpant");
        Assert.Equal(2, pm.getAbility("Tidal Call").skillLevel);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void RelicsFillTheBackpackAndItsItemsGoOnTheBoard() {
        playerManager pm = Battle();
        Pick(Relic("RunicPouch"));
        Pick(Relic("Toolbox"));
        Game.Do("click Canvas/battleCanvas/backpack/GameObject/BG/Switch");
        Assert.True(Game.Get<uiManager>("gameManager").bpSwitch.isOn);
        string id = Play.Find("runicItem(Clone)").GetComponent<runicItem>().itemInfo.runicID;
        // Over the bag its copy is dropped; let go elsewhere after that, the item stays in the bag.
        EventTrigger item = Game.Get<EventTrigger>("runicItem(Clone)");
        // The bag's EventTriggers sit three parents above the item. One Host.Step runs with the
        // pointer inside the bag before it leaves.
        EventTrigger[] bag = item.transform.parent.parent.parent.GetComponents<EventTrigger>();
        item.OnBeginDrag(null);
        foreach (EventTrigger t in bag) t.OnPointerEnter(null);
        Host.Step();
        foreach (EventTrigger t in bag) t.OnPointerExit(null);
        item.OnEndDrag(null);
        Host.Step();
        // Both relics' items are still in the bag after the drop.
        Assert.Equal(2, pm.knapsackpanel.contentPanel.contents.transform.childCount);
        // The runic item lands in cell #9 and the equipment item at -15.75,-13.5, read back as
        // cell #44. The placed runic takes the item's id and the name from the text atlas, and the
        // bag is left empty.
        Game.Do("drag runicItem(Clone) -15.75,-3.5", "drag equipmentItem(Clone) -15.75,-13.5");
        Assert.Equal((id, ((description)Game.Get<runicsAtlas>("atlasManager").runicTextAtlas[id]).name), (At("grids/grid(Clone)#9").runicID, At("grids/grid(Clone)#9").objectName));
        Assert.NotNull(At("grids/grid(Clone)#44").equipped1);
        Assert.Equal(0, pm.knapsackpanel.contentPanel.contents.transform.childCount);
        // Each click on page0 toggles the content panel: the first hides it, the second shows it
        // again.
        Game.Do("click Canvas/battleCanvas/backpack/GameObject/Pages/page0");
        Assert.False(pm.knapsackpanel.contentPanel.gameObject.activeSelf);
        Game.Do("click Canvas/battleCanvas/backpack/GameObject/Pages/page0");
        Assert.True(pm.knapsackpanel.contentPanel.gameObject.activeSelf);
        Assert.Empty(Host.errors);
    }
}
