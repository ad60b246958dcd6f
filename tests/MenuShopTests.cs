/*
 * Drives the tech tree and the base shop from the menu, with a player whose souls and mines are
 * raised far above any price. Rich starts a fresh game and grants 100000 souls and 10000 of each
 * of five mine kinds. The tests click nodes, upgrade buttons and shop buttons, then compare the
 * printed texts and the player's balances. Game.Restart then checks that what the first run saved
 * is read back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The tech tree and the base shop, from the menu.
public class MenuShopTests {
    static playerManager Rich() {
        Game.Fresh();
        playerManager p = Game.Get<playerManager>("implicitPlayer");
        p.getSoul(100000, false);
        // i runs from 0 to 4, filling mines[0] through mines[4].
        for (int i = 0; i < 5; i++) p.getMines(i, 10000, false);
        return p;
    }

    [Fact]
    public void TechTreeNodeShowsBuysSavesAndAppliesInNextBattle() {
        playerManager p = Rich();
        string node = Game.Do("call gameManager gameManager.enableTechTree", "click techTree/origin", "show");
        Assert.Contains("nodeName: Origin", node);
        Assert.Contains("nodeSimpleDes: More starting cash.", node);
        Assert.Contains("nodeBuff: + 0", node);
        Assert.Contains("nodeLevel: L 0 / 5", node);
        Assert.Contains("priceIndicator/Price: 60", node);
        Assert.Contains("priceIndicator(Clone)/Price: 20", node);
        node = Game.Do("click UpgradeButton", "show");
        Assert.Contains("nodeLevel: L 1 / 5", node);
        Assert.Contains("nodeBuff: + 10", node);
        // Both balances drop by exactly the two prices shown: 60 souls and 20 of mines[0].
        Assert.Equal(100000 - 60, p.soul);
        Assert.Equal(10000 - 20, p.mines[0]);
        Game.Do("click techTree/explore", "click UpgradeButton");
        // Hunter III grows by 10 % a level, as its sibling nodes do.
        p.getEnemyShards(100, false);
        Assert.Contains("nodeBuff: + 10%", Game.Do("click techTree/Hunter3", "click UpgradeButton", "show"));
        Assert.Contains("menuTexts0: Start", Game.Do("call gameManager gameManager.disableTechTree", "show"));
        Assert.False(Play.Find("techTreeUI").activeSelf);

        // The restart reads the saved tree, so Origin is still level 1. The battle started
        // afterwards opens with 30 cash, which is expected to include Origin's +10.
        Game.Restart();
        p = Game.Get<playerManager>("implicitPlayer");
        Assert.Equal(1, Game.Get<abstractNode>("techTree/origin").level);
        Game.Do("call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart", "wait 1");
        Assert.Equal(30, p.cash);
        // With no kinds passed, the first item of the returned tuple is compared to three
        // decimals.
        Assert.Equal(1.05f, p.calcAttackMult(1, new string[0]).Item1, 3);
        Assert.Empty(Host.errors);
    }

    // The upgrade button stays shut for a node that is locked, too dear or at its top level.
    [Fact]
    public void TechTreeButtonRefusesLockedDearAndMaxedNodes() {
        playerManager p = Rich();
        // Climb is clicked with nothing bought before it; the button leaves its level at 0 and the
        // souls untouched.
        Game.Do("call gameManager gameManager.enableTechTree", "click techTree/climb", "click UpgradeButton");
        Assert.Equal(0, Game.Get<abstractNode>("techTree/climb").level);
        Assert.Equal(100000, p.soul);
        // 100 souls is below explore's price, so the upgrade is refused.
        p.soul = 100;
        Game.Do("click techTree/explore", "click UpgradeButton");
        Assert.Equal(0, Game.Get<abstractNode>("techTree/explore").level);
        p.soul = 100000;
        Game.Do("click techTree/explore", "click techTree/explore");
        // Six clicks on a node whose top is level 2 leave it at 2, and the button then reads Max.
        for (int i = 0; i < 6; i++) Game.Do("click UpgradeButton");
        Assert.Equal(2, Game.Get<abstractNode>("techTree/explore").level);
        Assert.Contains("UpgradeText: Max", Game.Do("show"));
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void BaseShopShowsFacilitiesAndSellsCardPacksKeptAndQueried() {
        playerManager p = Rich();
        // Three stars at index 7 pay the pack's one-star price, so getCurrentStars falls to 2
        // afterwards.
        p.stars[7] = 3;
        string shop = Game.Do("call gameManager gameManager.enableShopPanel", "show");
        foreach (string f in new[] { "Generator", "Chest", "Soul Well", "Mine" }) Assert.Contains("titleText: " + f, shop);
        Assert.Contains("facility1/purchaseButtonText2: Upgrade: <sprite=\"soul\" index=0>1K", shop);
        Assert.Contains("cardPack/purchaseButtonText1: <sprite=\"star\" index=0>1", shop);
        shop = Game.Do("click Canvas/shopUI/cardPack/purchaseButton1", "show");
        var cards = Game.Get<cardPanelManager>("shopCardPackSelectPanel").cardHolder.GetComponentsInChildren<abstractBonusCard>();
        Assert.Equal(3, cards.Length);
        // The number of the second card is recorded so the purchase can be matched against
        // cardsBonuses.
        int picked = ((CardPackbonus)cards[1].bonus).cardNumber;
        Game.Do("click Canvas/shopUI/shopCardPackSelectPanel/cardHolder/bonusCard(Clone)#1");
        // Picking that card makes it the only owned pack and closes the select panel.
        Assert.Equal(new[] { picked }, p.cardsBonuses);
        Assert.False(Play.Find("shopCardPackSelectPanel").activeSelf);
        Assert.Equal(2, p.getCurrentStars());

        Game.Restart();
        p = Game.Get<playerManager>("implicitPlayer");
        Assert.Equal(new[] { picked }, p.cardsBonuses);
        string query = Game.Do("call gameManager uiManager.toggleCardQueryManager true", "show");
        string name = p.atlas.cardPackBonusPool[picked].bonusDescription.name;
        Assert.Contains("cardQuery/owned/cardHolder/bonusCard(Clone)/cardName: " + name, query);
        // Every other pack in the pool is listed under unowned, one cardName line each.
        Assert.Equal(p.atlas.cardPackBonusPool.Count - 1, query.Split('\n').Count(l => l.Contains("cardQuery/unowned/") && l.Contains("/cardName")));
        Assert.Empty(Host.errors);
    }

    // A facility pays out its charges and is upgraded for souls; with no star the pack stays shut.
    [Fact]
    public void BaseFacilitiesCollectAndUpgradeAndPackNeedsAStar() {
        playerManager p = Rich();
        Game.Do("call gameManager gameManager.enableShopPanel", "wait 0.1");
        shopFacility well = Game.Get<shopFacility>("facility2"), mine = Game.Get<shopFacility>("facility3");
        // Each facility gets 20 charges. Collecting adds 2000 souls from the well and 2000 of
        // mines[0] from the mine, and upgrading the mine costs 1000 souls, so souls end at 100000
        // + 2000 - 1000 = 101000.
        well.setCharges(20);
        mine.setCharges(20);
        Game.Do("click Canvas/shopUI/facility2/purchaseButton1", "click Canvas/shopUI/facility3/purchaseButton1", "click Canvas/shopUI/facility3/purchaseButton2");
        Assert.Equal((100000 + 2000 - 1000, 10000 + 2000), (p.soul, p.mines[0]));
        Assert.Equal((0, 0, 1), (well.charges, mine.charges, mine.level));
        // After the mine's first level, its next upgrade price reads 1.30K.
        Assert.Contains("facility3/purchaseButtonText2: Upgrade: <sprite=\"soul\" index=0>1.30K", Game.Do("show"));
        // Rich sets no stars, so the pack button leaves its select panel shut.
        Game.Do("click Canvas/shopUI/cardPack/purchaseButton1");
        Assert.False(Play.Find("shopCardPackSelectPanel").activeSelf);
        Assert.Empty(Host.errors);
    }
}
