using System.Linq;
using UnityEngine;
using Xunit;

// Battle jobs as a player does them: the shop, placing, selling, merging, XP, crafting, equipment.
public class ShopTests {
    static playerManager P => Game.Get<playerManager>("implicitPlayer");
    static baseGrid Cell(string handle) => Game.Get<baseGrid>("grids/" + handle);
    static runic On(string handle) => (runic)Cell(handle).placedObject;
    static abstractEquipment[] Loose => Play.Objects().Select(g => g.GetComponent<abstractEquipment>()).Where(e => e != null && !e.equippedToRunic).ToArray();

    // A battle at difficulty 1 (no tutorial): Hunter on bench cell #44, Vanguard on #45.
    static void Battle(int difficulty = 1) {
        Game.Fresh();
        Game.Do($"call gameManager gameManager.setDifficulty {difficulty}", "call gameManager gameManager.onGameStart");
    }

    [Fact]
    public void ShopRestocksForCashADragBuysAndAMarkedRunicIsBoughtWhenItShows() {
        Game.Fresh();
        Game.Do("call implicitPlayer playerManager.unlockBonusCard 20", "call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart");
        Game.Do("key d");
        Assert.Equal(18, P.cash);
        Assert.Contains("refreshGrid(Clone)/Canvas/Text: $ 4", Game.Do("click grids/refreshGrid(Clone)", "show"));
        Assert.Equal(15, P.cash);
        shopGrid slot = Game.Get<shopGrid>("grids/shopGrid(Clone)#0");
        runic bought = slot.inSlotItem;
        Assert.Contains("priceText#0: --", Game.Do("drag grids/shopGrid(Clone)#0 grids/grid(Clone)#46", "show"));
        Assert.Equal(15 - slot.price, P.cash);
        Assert.Same(bought, On("grid(Clone)#46"));
        Assert.Contains(bought, P.ownedRunics.Cast<runic>());
        // Too poor: the drag buys nothing and the restock does not happen.
        Game.Do("call implicitPlayer playerManager.setCash 1", "drag grids/shopGrid(Clone)#1 grids/grid(Clone)#47", "key d");
        Assert.Null(Cell("grid(Clone)#47").placedObject);
        Assert.NotNull(Cell("shopGrid(Clone)#1").placedObject);
        Assert.Equal(1, P.cash);
        // Vanguard marked in the runic panel (Q): restocks buy it as soon as it shows.
        Game.Do("call implicitPlayer playerManager.setCash 100", "key q", "click Canvas/battleCanvas/runicQueryPanel/holder/runicsInfo(Clone)/autoPurchase#0", "key q");
        for (int i = 0; i < 10 && P.ownedRunics.Cast<runic>().Count(r => r.runicID == "Vanguard") < 2; i++) Game.Do("key d");
        Assert.Equal(2, P.ownedRunics.Cast<runic>().Count(r => r.runicID == "Vanguard" && r.placedgrid != null && !r.placedgrid.isShopGrid));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TutorialRestockShowsItsRunicsAndSellsOnlyTheOneAskedFor() {
        Battle(0);
        float cash = P.cash;
        string shown = Game.Do("call implicitPlayer playerManager.setTutorialState 19", "key d", "show");
        Assert.Equal(cash - 2, P.cash);
        Assert.Contains("shopGrid(Clone)#0 (-8.75, 13): Hunter", shown);
        Assert.Contains("shopGrid(Clone)#1 (-5.25, 13): Vanguard", shown);
        Assert.Contains("shopGrid(Clone)#2 (-1.75, 13): Apprentice", shown);
        Game.Do("drag grids/shopGrid(Clone)#1 grids/grid(Clone)#9", "drag grids/shopGrid(Clone)#0 grids/grid(Clone)#10");
        Assert.Null(Cell("grid(Clone)#9").placedObject);
        Assert.Equal("Hunter", On("grid(Clone)#10").runicID);
        Assert.True(P.tutorialState > 20);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void PlacingSwappingSellingAndThePopulationLimit() {
        Battle();
        runic hunter = On("grid(Clone)#44"), vanguard = On("grid(Clone)#45");
        Assert.Contains("populationIndicator: 1 / 4", Game.Do("drag grids/grid(Clone)#44 grids/grid(Clone)#9", "show"));
        Assert.Same(hunter, On("grid(Clone)#9"));
        // Onto an occupied cell: they swap, the one there is taken up and a click puts it down.
        Game.Do("drag grids/grid(Clone)#9 grids/grid(Clone)#45");
        Assert.Same(hunter, On("grid(Clone)#45"));
        Assert.True(vanguard.isdragging);
        Game.Do("click grids/grid(Clone)#10");
        Assert.Same(vanguard, On("grid(Clone)#10"));
        Assert.Equal(1, P.currentPopulation);
        // The sell cell pays tier 1's price, less one.
        string shown = Game.Do("drag grids/grid(Clone)#10 grids/sellGrid(Clone)", "show");
        Assert.Equal(23, P.cash);
        Assert.Contains("sellGrid(Clone)/damageText(Clone)/amountText: $ 3", shown);
        Assert.DoesNotContain(vanguard, P.ownedRunics.Cast<runic>());
        Assert.Equal(0, P.currentPopulation);
        // Four on the map fill level 1's population; a fifth dragged onto a free cell stays on the bench.
        foreach (string id in new[] { "Squire", "Cultist", "Serpant", "Apprentice" }) Game.Do("call implicitPlayer playerManager.acquireRunic " + id + " 1");
        Game.Do("drag grids/grid(Clone)#44 grids/grid(Clone)#9", "drag grids/grid(Clone)#45 grids/grid(Clone)#10",
            "drag grids/grid(Clone)#46 grids/grid(Clone)#11", "drag grids/grid(Clone)#47 grids/grid(Clone)#12", "drag grids/grid(Clone)#48 grids/grid(Clone)#13");
        Assert.Equal(4, P.currentPopulation);
        Assert.Null(Cell("grid(Clone)#13").placedObject);
        Assert.Equal("Apprentice", On("grid(Clone)#48").runicID);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void AThirdCopyBoughtMergesIntoOneOfTheNextStar() {
        Battle();
        string id = Game.Get<shopGrid>("grids/shopGrid(Clone)#0").inSlotItem.runicID;
        Game.Do($"call implicitPlayer playerManager.acquireRunic {id} 1", $"call implicitPlayer playerManager.acquireRunic {id} 1");
        Game.Do("drag grids/grid(Clone)#46 grids/grid(Clone)#9");
        Assert.Equal(1, P.currentPopulation);
        string shown = Game.Do("drag grids/shopGrid(Clone)#0 grids/grid(Clone)#10", "show");
        Assert.Contains($"grids/grid(Clone)#10 (-12.25, -3.5): {id} star 2", shown);
        Assert.Single(P.ownedRunics.Cast<runic>(), r => r.runicID == id);
        Assert.Null(Cell("grid(Clone)#9").placedObject);
        Assert.Null(Cell("grid(Clone)#47").placedObject);
        Assert.Equal(1, P.currentPopulation);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void XPBoughtByFAndTheUpgradeCellLevelsUp() {
        Battle();
        Game.Do("call implicitPlayer playerManager.setCash 200");
        Assert.Contains("playerXP: 4 / 12", Game.Do("key f", "show"));
        Assert.Contains("playerXP: 8 / 12", Game.Do("click grids/upgradeGrid(Clone)", "show"));
        Assert.Equal(192, P.cash);
        // Held, F buys more and more: level 2 raises the population and the chance of tier 2, and offers a bonus.
        string shown = Game.Do("hold f 2.5", "show");
        Assert.True(P.playerLevel >= 2);
        Assert.Contains($"populationIndicator: 0 / {3 + P.playerLevel}", shown);
        Assert.Contains("drawChanceIndicators1: " + P.drawChance[1], shown);
        Assert.True(P.drawChance[1] > 0);
        Assert.True(P.bonusAvaliable >= 1);
        int level = P.playerLevel;
        Game.Do("call implicitPlayer playerManager.setCash 200", "hold grids/upgradeGrid(Clone) 2.5");
        Assert.True(P.playerLevel > level);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void CraftingMakesAnEquipmentARandomRunicOrARecipesTierSixThreeTimesAGame() {
        Game.Fresh();
        Game.Do("call implicitPlayer playerManager.unlockBonusCard 0", "call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart");
        foreach (string id in new[] { "Judge", "Paladin", "Archangel" }) Game.Do("call implicitPlayer playerManager.acquireRunic " + id + " 1");
        // One runic: an equipment of it, by C.
        Game.Do("drag grids/grid(Clone)#44 grids/craftingGrid(Clone)#0", "key c", "wait 0.1");
        Assert.Equal("Hunter", Loose.Single().equipmentID);
        Assert.DoesNotContain(P.ownedRunics.Cast<runic>(), r => r.runicID == "Hunter");
        // A recipe's three: its tier-6 runic, by the craft cell; a drag takes it from the result cell.
        Game.Do("drag grids/grid(Clone)#46 grids/craftingGrid(Clone)#0", "drag grids/grid(Clone)#47 grids/craftingGrid(Clone)#1",
            "drag grids/grid(Clone)#48 grids/craftingGrid(Clone)#2", "click grids/craftGrid(Clone)");
        Assert.Contains("resultingGrid(Clone)#0 (-31.5, -4.5): Sun Titan star 1", Game.Do("show"));
        Game.Do("drag grids/resultingGrid(Clone)#0 grids/grid(Clone)#9");
        Assert.Equal(6, On("grid(Clone)#9").tier);
        Assert.Equal(2, P.ownedRunics.Count);
        // Two: a random runic of a tier from the lower one's plus one to the higher one's plus one.
        Game.Do("call implicitPlayer playerManager.acquireRunic Squire 1", "drag grids/grid(Clone)#44 grids/craftingGrid(Clone)#0",
            "drag grids/grid(Clone)#45 grids/craftingGrid(Clone)#1", "key c");
        Assert.Equal(2, On("resultingGrid(Clone)#0").tier);
        Assert.Contains("craftGrid(Clone)/Canvas/Text: 0", Game.Do("show"));
        // A fourth is refused: the runic stays on its crafting cell.
        Game.Do("drag grids/grid(Clone)#9 grids/craftingGrid(Clone)#0", "key c");
        Assert.Equal("Sun Titan", On("craftingGrid(Clone)#0").runicID);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void EquipmentDroppedOnARunicActsAndStacks() {
        Battle();
        Game.Do("drag grids/grid(Clone)#44 grids/grid(Clone)#9", "drag grids/grid(Clone)#45 grids/craftingGrid(Clone)#0", "key c", "wait 0.1");
        runic hunter = On("grid(Clone)#9");
        float health = hunter.health;
        // Vanguard's Round Shield: +30% health at level 1, +45% at level 2. A crafted one lies on the result cell, picked up there.
        Assert.Contains("Hunter star 1, health", Game.Do("drag -31.5,-4.5 grids/grid(Clone)#9", "show"));
        Assert.Equal("Vanguard", hunter.equipped1.equipmentID);
        Assert.Equal(health * 1.3f, hunter.health, 2);
        Game.Do("call implicitPlayer playerManager.acquireRunic Vanguard 1", "drag grids/grid(Clone)#44 grids/craftingGrid(Clone)#0", "key c", "wait 0.1");
        Assert.Contains("Vanguard level 2", Game.Do("drag -31.5,-4.5 grids/grid(Clone)#9", "show"));
        Assert.Equal(health * 1.45f, hunter.health, 2);
        Assert.Empty(Loose);
        Assert.Empty(Host.errors);
    }
}
