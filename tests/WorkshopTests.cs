/*
 * Battle starts a difficulty-1 battle, runs any further commands and returns the output of both.
 * The tests open the workshop and buy upgrades through upgradeItem.upgrade, then check the price,
 * stats and level texts, the player's cash and a runic's health.
 */
using UnityEngine;
using Xunit;

// The in-battle workshop (W): six upgrades priced from upgrades.xlsx, paid in cash, raising the runics' stats.
public class WorkshopTests {
    /// <summary>
    /// Path prefix of the workshop's upgrade items.
    /// </summary>
    const string WS = "Canvas/battleCanvas/inGameWorkShop/";

    static string Battle(params string[] more) =>
        Game.Do(new[] { "call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart" }) + Game.Do(more);

    [Fact]
    public void UpgradePaysCashAndRaisesTheRunicsStat() {
        Game.Fresh();
        string s = Battle("key w", "show");
        Assert.Contains(WS + "health/priceText: $ 10", s);
        Assert.Contains(WS + "CashPW/priceText: $ 16", s);
        // The runic in special grid [0,0] is Hunter, which has 70 health.
        runic hunter = (runic)Game.Get<gameManager>("gameManager").specGrids[0, 0].placedObject; // in the hand
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        float cash = pm.cash;
        Assert.Equal(70, hunter.health);
        s = Game.Do("call " + WS + "health upgradeItem.upgrade", "show");
        Assert.Contains(WS + "health/statsText: +5 %", s);
        Assert.Contains(WS + "health/levelText: x 1 + 0", s);
        Assert.Contains(WS + "health/priceText: $ 15", s);
        Assert.Equal(cash - 10, pm.cash);
        // One health upgrade gives +5%: 70 × 1.05 = 73.5, for a price of 10, and the next price is
        // 15.
        Assert.Equal(73.5f, hunter.health, 3);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void TopLevelShowsMaxAndTakesNoMoreCash() {
        Game.Fresh();
        // 1000 is added to the starting cash, so the player holds 1020.
        Battle("call implicitPlayer playerManager.getCash 1000");
        upgradeItem attack = Game.Get<upgradeItem>(WS + "attack");
        attack.setPrice(attack.cashrequired); // the sheet's prices handed in after the item started
        // Twelve stat values against the priced levels, so the item stops at level 10.
        attack.setStat(new float[] { 0, 5, 10, 15, 20, 25, 30, 35, 40, 45, 50, 55 }); // then stats for a level more than priced
        // The eleventh call still answers "ok" but takes no cash; "\r" is stripped so the reply
        // compares the same on either line ending.
        for (int i = 0; i < 11; i++) Assert.Equal("ok\n", Game.Do("call " + WS + "attack upgradeItem.upgrade").Replace("\r", ""));
        string s = Game.Do("show");
        Assert.Contains(WS + "attack/priceText: MAX", s);
        Assert.Contains(WS + "attack/statsText: +50 %", s);
        Assert.Contains(WS + "attack/levelText: x 10 + 0", s);
        // The ten paid levels cost 325 in all.
        Assert.Equal(1020 - 325, Game.Get<playerManager>("implicitPlayer").cash);
    }
}
