using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Card mode and STS mode, switched on by the example's "set" before the scene loads.
public class CardModeTests {
    static playerManager Battle(string switches) {
        Game.Fresh();
        PlayerPrefs.SetInt("tutorialState", 999);
        Game.Do("set " + switches, "call gameManager gameManager.setDifficulty 0", "call gameManager gameManager.onGameStart");
        return Game.Get<playerManager>("implicitPlayer");
    }

    static int Cards(string show) => Regex.Matches(show, "cardPanel/cardHolder/card\\(Clone\\)/cardName").Count;

    [Fact]
    public void HandIsPlayedOntoTheBoardAndRedrawnEachWave() {
        playerManager p = Battle("gameManager.isCardMode true");
        string s = Game.Do("show");
        Assert.Equal(4, Cards(s));
        Assert.Contains("drawPileCounts: 4", s);
        string c = "drag Canvas/battleCanvas/cardPanel/cardHolder/card(Clone)#";
        Assert.Contains("cardName#1: Hunter", s);
        // Too poor the card is kept; with the cash at hand the same card is played after all.
        Game.Do("call implicitPlayer playerManager.setCash 0", c + "1 -8.75,3.5", "call implicitPlayer playerManager.setCash 20");
        s = Game.Do(c + "1 -8.75,3.5", "show");
        Assert.Contains("(-8.75, 3.5): Hunter star 0", s);
        Assert.Contains("cashText: 16", s);
        Assert.Contains("DiscardPileCounts: 1", s);
        Assert.Equal(3, Cards(s));
        // The played runic is a Hunter through and through, not the template it was cloned from.
        runic h = p.ownedRunics.Cast<runic>().Single(r => r.runicID == "Hunter" && r.star == 0);
        Assert.Equal(p.atlas.getRunicDataByID("Hunter").skillName, h.inherentSkillID);
        Assert.Equal(3, h.range);
        // Dragged over the hand, its copy is dropped; let go elsewhere after that, the card is kept
        // and nothing is paid.
        EventTrigger card = Game.Get<EventTrigger>("Canvas/battleCanvas/cardPanel/cardHolder/card(Clone)#0");
        EventTrigger[] hand = Play.Find("Canvas/battleCanvas/cardPanel/cardHolder").GetComponents<EventTrigger>();
        card.OnBeginDrag(null);
        foreach (EventTrigger t in hand) t.OnPointerEnter(null);
        Host.Step();
        foreach (EventTrigger t in hand) t.OnPointerExit(null);
        card.OnEndDrag(null);
        s = Game.Do("show");
        Assert.Contains("cashText: 16", s);
        Assert.Equal(3, Cards(s));
        // At x3 speed, the wave's end discards the hand; the next wave draws five (the discards
        // reshuffled) and pays 12.
        s = Game.Do(c + "1 -8.75,-3.5", c + "0 -5.25,3.5", c + "0 -5.25,-3.5", "call gameManager gameManager.shiftGameSpeedMult",
            "call gameManager gameManager.shiftGameSpeedMult", "wait 12", "show");
        Assert.Contains("board: wave 2, cash 16", s);
        Assert.Equal(5, Cards(s));
        Assert.Contains("drawPileCounts: 3", s);
        Assert.Contains("DiscardPileCounts: 0", s);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void STSShopDrawsFromTheDeckAndLevelsGiveTierSixBonuses() {
        playerManager p = Battle("gameManager.isSTSMode true");
        string s = Game.Do("show");
        Assert.DoesNotContain("OnMapDrawChance", s);
        Assert.Contains("BonusPageDrawChance/drawChanceIndicatorsBonus0", s);
        Assert.Equal(5, Regex.Matches(s, @"shopGrid\(Clone\)#\d .*: (Hunter|Vanguard) star 0").Count);
        s = Game.Do("key f", "key f", "key f", "show");
        Assert.Contains("playerLevel: L 2", s);
        Assert.Contains("lootText: Boss bonus(1)", s);
        s = Game.Do("call gameManager uiManager.toggleBonusSelect true",
            "click Canvas/battleCanvas/lootHolder/lootButton(Clone)", "show");
        Assert.Equal(3, Regex.Matches(s, "bonusSelectPanel/cardHolder/bonusCard\\(Clone\\)/cardName").Count);
        Assert.All(Game.Get<gameManager>("gameManager").avaliableBonuses, b => Assert.Contains(b, p.atlas.bonusPoolByTier[5]));
        Assert.Contains("to your deck", s);
        Game.Do("click Canvas/battleCanvas/bonusSelectPanel/cardHolder/bonusCard(Clone)#0");
        Assert.Equal(3, p.playerDeck.deckPile.Count);
        Assert.Empty(Host.errors);
    }
}
