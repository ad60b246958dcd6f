using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Achievements (a popup, the collection panel, the save, the Steam stand-in), and the spoils and
// flat achievement numbers they and the base shop rest on.
public class AchievementTests {
    [Fact]
    public void WinningABattleCompletesItsAchievement() {
        Game.Fresh();
        var steam = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(steam);
        string s;
        try {
            s = Game.Do("call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart",
                "call gameManager gameManager.onTakeDown true 50", "show");
        } finally {
            Console.SetOut(console);
        }
        Assert.Contains("achievementPanel/iconHolder/icon(Clone)/title: <size=20>Victory 1</size>", s);
        Assert.Matches("Steam achievements: .*ACH_9", steam.ToString());
        // After 10.5 seconds and a return to the menu the popup is gone, and the collection panel
        // counts one completion out of 19.
        s = Game.Do("wait 10.5", "call gameManager gameManager.backToMenu", "call gameManager uiManager.toggleAchievementPanel true", "show");
        Assert.DoesNotContain("achievementPanel/", s);
        Assert.Contains("textGUIs4: Completed 1 / 19", s);
        var icons = Play.Find("Canvas/menuCanvas/achievementCollectionPanel/holder").GetComponentsInChildren<iconManager>();
        Assert.Equal(19, icons.Length);
        // Only icon 9 is drawn at full alpha; every other icon is dimmed.
        Assert.Equal(new[] { 9 }, Enumerable.Range(0, 19).Where(i => icons[i].icon.color.a == 1));
        Assert.Empty(Host.errors);
        // Finding achievement 9 on the player after the restart shows it was kept.
        Game.Restart();
        Assert.True(Game.Get<playerManager>("implicitPlayer").hasAchievement(9));
    }

    // Soul, a mine and a crystal, as their producers make them, are credited; a flat
    // achievement number is completed once and read back.
    [Fact]
    public void ProducersSpoilsAreCreditedAndAFlatNumberReadsBack() {
        Game.Fresh();
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        Game.Do("call gameManager uiManager.enableShopPanel", "call Canvas/shopUI/facility2 shopFacility.setCharges 3", "call Canvas/shopUI/facility2 shopFacility.collectFacility",
            "call Canvas/shopUI/facility5 shopFacility.setCharges 2", "call Canvas/shopUI/facility5 shopFacility.collectFacility");
        pm.receiveSpoilContent(new spoilData(spoilKind.mine4, 10).variation());
        // These are the totals after both facility collections and the mine spoil together.
        Assert.Equal(300, pm.soul);
        Assert.Equal(new float[] { 0, 0, 200, 0, 0 }, pm.mines);
        Assert.Equal(new[] { 0, 0, 0, 1, 0 }, pm.crystals);
        // firstRecipeMade is achievement 16, as the check by number below shows.
        Assert.False(pm.hasAchievement((int)achievementTypes.firstRecipeMade));
        Assert.True(pm.tryCompleteAchievement(achievementTypes.firstRecipeMade));
        Assert.True(pm.hasAchievement(16));
        // A second completion by number is refused, so the count stays at 1.
        Assert.False(pm.tryCompleteAchievement(16));
        Assert.Equal(1, pm.calcCompletedAchievements());
    }
}
