using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial: a first battle in battle mode at difficulty 0 walks through the narrative, each
// step moved on by the event it waits for; the settings' toggle turns it off and on.
public class TutorialTests {
    const string Next = "click 25,-20"; // a click anywhere (off the board) moves a shown step on

    static string Step(int clicks) => Game.Do(Enumerable.Repeat(new[] { "wait 0.4", Next }, clicks).SelectMany(x => x).Append("show").ToArray());

    [Fact]
    public void FirstBattleWalksThroughTheNarrative() {
        Game.Fresh();
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        Assert.Contains("narrativeText: Welcome, commander.", Game.Do("show"));
        string s = Game.Do("call gameManager gameManager.setDifficulty 0", "call gameManager gameManager.onGameStart",
            "call gameManager gameManager.shiftGameSpeedMult", "call gameManager gameManager.shiftGameSpeedMult", "show");
        Assert.Contains("narrativeText: The battle begins.", s);
        Assert.Contains("shopGrid(Clone)#1 (-5.25, 13): FrostElemental", s);
        Assert.Contains("narrativeText: Place two runics", Step(5));
        s = Game.Do("drag -15.75,-13.5 -15.75,3.5", "drag -12.25,-13.5 -15.75,-3.5", "wait 1", "show");
        Assert.Contains("narrativeText: Good. Now start the wave", s);
        for (int i = 0; i < 40 && pm.tutorialState == 9; i++) Game.Do("wait 0.5"); // the scripted wave, at x3
        Assert.Empty(Host.errors); // its foes come in at all five entrances
        Assert.Contains("narrativeText: Click one of your runics", Game.Do("show"));
        Game.Do("rclick -15.75,-3.5");
        Assert.Contains("narrativeText: Buy the Vanguard.", Step(4));
        s = Game.Do("drag grids/shopGrid(Clone)#2 -12.25,-3.5", "show"); // not the one asked for: refused
        Assert.Contains("shopGrid(Clone)#2 (-1.75, 13): Apprentice", s);
        s = Game.Do("drag grids/shopGrid(Clone)#0 -12.25,-3.5", "drag grids/shopGrid(Clone)#1 -12.25,3.5", "rclick -12.25,3.5", "show");
        Assert.Contains("narrativeText: It freezes foes", s);
        Assert.Contains("narrativeText: Press D", Step(1));
        s = Game.Do("key d", "show");
        Assert.Contains("narrativeText: Buy the Hunter.", s);
        Assert.Contains("shopGrid(Clone)#0 (-8.75, 13): Hunter", s);
        Game.Do("drag grids/shopGrid(Clone)#0 -15.75,-13.5", "wait 0.4", Next, "key f", "wait 0.4", Next, "wait 0.4", Next);
        s = Game.Do("drag grids/shopGrid(Clone)#1 -8.75,-3.5", "rclick -15.75,3.5", "wait 0.4", Next, "show");
        Assert.Contains("narrativeText: Start the next wave.", s);
        Assert.Contains("board: wave 2, ", s);
        for (int i = 0; i < 40 && pm.tutorialState == 28; i++) Game.Do("wait 0.5");
        Assert.Equal(2, pm.playerLevel); // the wave's XP leaves level 3 to be bought
        for (int i = 0; i < 5 && pm.tutorialState == 29; i++) Game.Do("key f");
        Assert.Contains("narrativeText: Level 3.", Game.Do("show"));
    }

    [Fact]
    public void ToggleTurnsTheTutorialOffAndOn() {
        Game.Fresh();
        Assert.True(Game.Get<playerManager>("implicitPlayer").tutorialToggle.isOn);
        Game.Do("click Canvas/menuCanvas/tutorialToggle");
        Assert.Equal(1000, PlayerPrefs.GetInt("tutorialState"));
        Game.Restart();
        string s = Game.Do("call gameManager gameManager.setDifficulty 0", "call gameManager gameManager.onGameStart", "show");
        Assert.DoesNotContain("narrativeText", s);
        Game.Restart();
        Game.Do("click Canvas/menuCanvas/tutorialToggle");
        Assert.Equal(0, PlayerPrefs.GetInt("tutorialState"));
        s = Game.Do("call gameManager gameManager.setDifficulty 0", "call gameManager gameManager.onGameStart", "show");
        Assert.Contains("narrativeText: The battle begins.", s);
    }
}
