using System.Linq;
using UnityEngine;
using Xunit;

// The battle: start, waves, fighting, the end, pause and speed.
public class BattleTests {
    static gameManager Gm => Game.Get<gameManager>("gameManager");
    static playerManager Pm => Gm.playermanager;

    static string Start(params string[] more) {
        Game.Fresh();
        return Game.Do(new[] { "call gameManager gameManager.setDifficulty 1", "call gameManager gameManager.onGameStart" }.Concat(more).ToArray());
    }

    // Grids, the starting runics, the shop and the first wave, in battle and endless mode.
    [Fact]
    public void BattleStartsInBothModes() {
        string s = Start("show");
        Assert.Contains("waveText: 1", s);
        Assert.Contains("waveAttack: 5", s);
        Assert.Contains("waveHealth: 20", s);
        Assert.Equal(20, Gm.friendlyGrids.Count);
        Assert.Equal(5, Gm.shopGrids.Cast<shopGrid>().Count(g => g.inSlotItem != null));
        Assert.Equal(2, Pm.ownedRunics.Count);
        // Every map cell, home and entrance too, knows its place on the map.
        Assert.All(Gm.allHomeGrids.Concat(Gm.wavemanager.entrances.Select(e => e.GetComponent<baseGrid>())), g => Assert.Same(g, Gm.mapGrids[g.y][g.x]));
        // Clearing the last build (the shop) takes its cells off the scene.
        Game.Do("call gameManager gridMeshCreate.ClearMesh", "wait 0.1");
        Assert.DoesNotContain(Play.Objects(), g => g.name == "shopGrid(Clone)");
        Assert.Empty(Host.errors);
        Game.Fresh();
        s = Game.Do("click endlessModeToggle", "call gameManager gameManager.setDifficulty 2", "call gameManager gameManager.onGameStart", "wait 3", "show");
        Assert.Equal(gameMode.endless, Gm.mode);
        Assert.Contains("board: wave 1", s);
        Assert.Contains("enemy ", s);
        Assert.Empty(Host.errors);
    }

    // Enemies spawn at the entrances with the wave's stats and walk on; the 10th wave ends with a
    // boss at the third entrance, and the next wave is stronger.
    [Fact]
    public void WavesSpawnWalkAndBringABoss() {
        string s = Start("wait 3", "show");
        Enemy e = Gm.enemiesList.Cast<Enemy>().First();
        Assert.Equal(20 * e.enemydata.healthMult, e.health);
        Assert.True(e.transform.position.x > -19.25f - 1 && e.movingDirection.x == 1);
        Assert.Matches("enemyPopulation: \\d+/16", s);
        Assert.InRange(Game.Get<uiManager>("gameManager").waveProgressBar.fillAmount, 0.1f, 0.2f);
        waveManager.waveNumber = 10;
        Gm.wavemanager.waveTime = 0.1f;
        Game.Do("wait 0.3");
        Enemy boss = Gm.enemiesList.Cast<Enemy>().Single(x => x.isBoss);
        Assert.Equal(7, boss.transform.position.y, 1.5f);
        Gm.wavemanager.waveTime = 0.1f;
        s = Game.Do("wait 0.3", "show");
        Assert.Contains("waveText: 11", s);
        Assert.True(Gm.wavemanager.getWaveAttack() > 5);
        Assert.Empty(Host.errors);
    }

    // The Hunter from the bench onto a cell beside the lower path.
    static string Place = "drag grids/grid(Clone)#44 -15.75,-3.5";

    // Runics on the board shoot; kills pay cash (twice for one with spoils) and score.
    [Fact]
    public void RunicsShootAndKillsPay() {
        string s = Start(Place, "drag grids/grid(Clone)#45 -12.25,-3.5", "wait 8", "show");
        Assert.True(Pm.score > 0 && Pm.cash > 20, s);
        Assert.Contains($"cashText: {Pm.cash}", s);
        Enemy e = Gm.enemiesList.Cast<Enemy>().First();
        e.giveSpoils = true;
        float cash = Pm.cash, score = Pm.score;
        e.takeDamage(1e6f, Pm.ownedRunics.Cast<runic>().First());
        Assert.Equal((cash + 2 * e.givenCash, score + 1), (Pm.cash, Pm.score));
        Assert.Contains("spoilCount: 1", Game.Do("show"));
        Assert.Empty(Host.errors);
    }

    // Shots from the bench Hunter at two enemies side by side, the waves stopped: one crits (x2),
    // knocks back, freezes and bounces to the other with its crit; then one splashes on both.
    [Fact]
    public void ShotsCritBounceKnockBackFreezeAndSplash() {
        Start("wait 5");
        Gm.wavemanager.gameEnd();
        runic h = Pm.ownedRunics.Cast<runic>().First();
        var es = Gm.enemiesList.Cast<Enemy>().ToList();
        foreach (Enemy e in es.Skip(2)) e.death(null);
        foreach (Enemy e in es) { e.currentHealth = e.health = 1000; e.entranceConstraint = null; }
        es[1].transform.position = es[0].transform.position + new Vector3(0, 3, 0);
        attackmodifier m = h.getAttackModifier();
        m.specialAttackChance[0] = 100;
        m.specialAttackFactor[0] = 200;
        m.specialAttackGrantee = new float[] { 0, 0, 1, 0, 0, 1 };
        power f = ScriptableObject.CreateInstance<freeze>();
        f.stacks = 2;
        m.powerApplied.Add(f);
        h.generateBullet(10, m, es[0].gameObject);
        Game.Do("wait 1.5");
        Assert.True(es[0].hasPower("Freeze") && es[0].isKnockedBack > 0);
        Assert.Equal(new[] { 980f, 980f }, es.Take(2).Select(e => e.currentHealth));
        m = h.getAttackModifier();
        m.specialAttackGrantee[4] = 1.5f;
        h.generateBullet(10, m, es[0].gameObject);
        Game.Do("wait 1.5");
        Assert.Equal(new[] { 970f, 970f }, es.Take(2).Select(e => e.currentHealth));
        Assert.Empty(Host.errors);
    }

    // Powers on enemies: poison hurts each second, stun holds still, bleed adds to each hit.
    [Fact]
    public void PowersPoisonStunAndBleed() {
        Start("wait 5");
        Gm.wavemanager.gameEnd();
        var es = Gm.enemiesList.Cast<Enemy>().Take(3).ToList();
        var kinds = new[] { typeof(poison), typeof(stun), typeof(Bleed) };
        for (int i = 0; i < 3; i++) {
            es[i].currentHealth = es[i].health = 1000;
            power p = (power)ScriptableObject.CreateInstance(kinds[i]);
            p.stacks = 5;
            es[i].applyPower(p);
        }
        float x = es[1].transform.position.x;
        es[2].takeDamage(10);
        Game.Do("wait 2");
        Assert.Equal(new[] { 990f, 1000f, 985f }, es.Select(e => e.currentHealth));
        Assert.Equal(x, es[1].transform.position.x);
        Assert.Empty(Host.errors);
    }

    static System.Collections.Generic.List<bullet> Bullets() =>
        Host.sceneObjects.Select(g => g.GetComponent<bullet>()).Where(b => b != null && !(b is damageHitBox)).ToList();

    // Multishot fires at two more enemies. Mana fills by attacking and casts the skill; a ranged
    // enemy on a runic kills it; it comes back.
    [Fact]
    public void ManaCastsEnemiesKillRunicsWhoComeBack() {
        Start(Place, "wait 5");
        runic h = Pm.ownedRunics.Cast<runic>().First(r => r.getValidity());
        h.specialAttackGrantee[3] = 2;
        for (int i = 0; i < 100 && Bullets().Count == 0; i++) Host.Step();
        Assert.Equal(3, Bullets().Select(b => b.target).Distinct().Count());
        h.specialAttackGrantee[3] = 0;
        float mana = h.currentMana;
        Game.Do("wait 2");
        Assert.True(h.currentMana > mana);
        h.currentMana = h.maxMana - 0.1f;
        Game.Do("wait 2");
        Assert.True(h.currentMana < h.maxMana / 2);
        Enemy e = Gm.wavemanager.spawn(Gm.wavemanager.entrances[0], Gm.wavemanager.enemy[3]).GetComponent<Enemy>();
        Game.Do("wait 0.1");
        e.entranceConstraint = null;
        e.transform.position = h.transform.position;
        e.attack = 1000;
        Game.Do("wait 2");
        Assert.True(h.isdead && e.enemydata.range > 0);
        Assert.InRange(int.Parse(h.resurrectTimer.text), 97, 98);
        Gm.wavemanager.gameEnd();
        foreach (Enemy x in Gm.enemiesList.ToArray()) x.death(null);
        Gm.gameSpeedMult = 50;
        Game.Do("call gameManager gameManager.pause false", "wait 2");
        Assert.False(h.isdead);
        Assert.Equal(h.health, h.currentHealth);
        Assert.Empty(Host.errors);
    }

    // The front line stops enemies, which wear its defence down until it falls.
    [Fact]
    public void EnemiesWearTheFrontLineDown() {
        Start("call line1 battleFront.rechargeDefence 20", "call gameManager gameManager.shiftGameSpeedMult",
            "call gameManager gameManager.shiftGameSpeedMult");
        battleFront line = Gm.theRedLine;
        for (int i = 0; i < 1000 && line.defence == 20; i++) Host.Step();
        Assert.Contains(Gm.enemiesList.Cast<Enemy>(), e => e.line == line && e.transform.position.x < 10.5f);
        Assert.Matches("defenceText: 1\\d", Game.Do("show"));
        for (int i = 0; i < 1000 && line.defence > 0; i++) Host.Step();
        Assert.False(line.gameObject.activeSelf);
        Assert.Empty(Host.errors);
    }

    // Enemies reach the home: the end panel, spoils uncovered one by one, continue to the menu.
    [Fact]
    public void EnemiesAtHomeEndTheBattleSpoilsAreUncoveredAndKept() {
        Start("call implicitPlayer playerManager.setSpoil 3", "call gameManager gameManager.shiftGameSpeedMult",
            "call gameManager gameManager.shiftGameSpeedMult");
        for (int i = 0; i < 500 && gameManager.inBattle; i++) Host.Step();
        Assert.False(gameManager.inBattle);
        itemPanel spoils = Gm.endGameSpoilsIndicator;
        int shown = spoils.itemsCount;
        string s = Game.Do("wait 2", "show");
        Assert.True(spoils.itemsCount > shown && Pm.numSpoils == 0);
        Assert.Contains("endGameSituation: Result: Defeat", s);
        Assert.Contains("endBattleWaveCount: 1", s);
        Assert.True(Game.Get<uiManager>("gameManager").endGameContinue.interactable);
        float gained = Pm.soul + Pm.mines.Sum() + Pm.enemyShards + Pm.runeEnergy + Pm.timeFlask;
        s = Game.Do("call gameManager gameManager.backToMenu", "show");
        Assert.Contains("menuTexts0: Start", s);
        Assert.True(gained > 0);
        Game.Restart();
        Assert.Equal(gained, Pm.soul + Pm.mines.Sum() + Pm.enemyShards + Pm.runeEnergy + Pm.timeFlask);
        Assert.Empty(Host.errors);
    }

    // Plan B: the first breach of the home sends out a wave that kills every enemy; a later one ends it.
    [Fact]
    public void PlanBSavesTheHomeOnce() {
        Start("call implicitPlayer playerManager.setPlanB true", "call gameManager gameManager.shiftGameSpeedMult",
            "call gameManager gameManager.shiftGameSpeedMult");
        for (int i = 0; i < 1000 && !Pm.planBTriggered; i++) Host.Step();
        Assert.True(Pm.planBTriggered && gameManager.inBattle);
        var near = Gm.enemiesList.Cast<Enemy>().ToList();
        Game.Do("wait 1");
        Assert.All(near, e => Assert.True(e == null));
        for (int i = 0; i < 2000 && gameManager.inBattle; i++) Host.Step();
        Assert.False(gameManager.inBattle);
        Assert.Empty(Host.errors);
    }

    // The boss of wave 20 gives a star and its score; the call ends an endless run doubled, with a
    // rune for a high score; the boss of wave 50 wins a battle, of wave 100 shows the call in endless.
    [Fact]
    public void BossesGiveStarsAndWinTheCallEndsEndless() {
        Start(Place, "wait 1");
        waveManager.waveNumber = 20;
        Gm.wavemanager.spawnBoss();
        Game.Do("wait 0.1");
        Enemy boss = Gm.enemiesList.Cast<Enemy>().Single(e => e.isBoss);
        boss.takeDamage(1e7f, Pm.ownedRunics.Cast<runic>().First());
        Assert.Equal(1, Pm.stars[7]);
        Assert.True(Pm.score >= 200 && Pm.soul > 0);
        waveManager.waveNumber = 50;
        Gm.wavemanager.spawnBoss();
        Game.Do("wait 0.1");
        Gm.enemiesList.Cast<Enemy>().Single(e => e.isBoss).takeDamage(1e7f);
        Assert.False(gameManager.inBattle);
        Assert.DoesNotContain("Defeat", Game.Do("show"));
        Game.Fresh();
        Game.Do("click endlessModeToggle", "call gameManager gameManager.onGameStart", "wait 0.1");
        waveManager.waveNumber = 100;
        Gm.wavemanager.spawnBoss();
        Game.Do("wait 0.1");
        Gm.enemiesList.Cast<Enemy>().Single(e => e.isBoss).takeDamage(1e7f);
        Assert.True(Game.Get<uiManager>("gameManager").callPanel.activeSelf && gameManager.inBattle);
        Assert.Equal(3, Pm.stars[Gm.difficulty]);
        Game.Do("call implicitPlayer playerManager.setScore 600");
        Pm.unlockedRunes = true;
        Game.Do("call gameManager gameManager.reactCall", "wait 2");
        Assert.Equal("1200", Game.Get<uiManager>("gameManager").endBattleScoreIndicate.text);
        Assert.Single(Pm.ownedRunes);
        Assert.Empty(Host.errors);
    }

    // Esc pauses with the battle menu; the speed button cycles; K, A, I, Q open their panels (I and
    // Q halt the game), a click outside closes the enemy panel and lifts its halt.
    [Fact]
    public void EscPausesSpeedCyclesPanelsOpenAndClose() {
        Start();
        string s = Game.Do("key escape", "show");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Gm.inBattleMenu.activeSelf);
        Assert.Contains("speedIndicate: x0", s);
        s = Game.Do("key escape", "call gameManager gameManager.shiftGameSpeedMult", "show");
        Assert.Contains("speedIndicate: x2", s);
        s = Game.Do("call gameManager gameManager.shiftGameSpeedMult", "show");
        Assert.Contains("speedIndicate: x3", s);
        s = Game.Do("call gameManager gameManager.shiftGameSpeedMult", "show");
        Assert.Contains("speedIndicate: x1", s);
        uiManager ui = Game.Get<uiManager>("gameManager");
        bool k = ui.kindSwitch.isOn, a = ui.abilitySwitch.isOn;
        Game.Do("key k", "key a", "key i");
        Assert.True(ui.kindSwitch.isOn != k && ui.abilitySwitch.isOn != a && ui.enemyInfoPanel.activeSelf);
        Game.Do("click 0,20");
        Assert.False(ui.enemyInfoPanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Game.Do("key q");
        Assert.True(ui.runicQueryPanel.activeSelf && Time.timeScale == 0);
        Game.Do("key q");
        Assert.True(!ui.runicQueryPanel.activeSelf && Time.timeScale == 1);
        Assert.Empty(Host.errors);
    }

    // The main shot and the multishot carry the damage-dealt powers once; attack speed past the cap
    // scales the main shot only while it lasts.
    [Fact]
    public void ShotsCarryTheDealtDamageOnceAndSpeedOverflowOnlyWhileItLasts() {
        Start(Place, "wait 5");
        runic h = Pm.ownedRunics.Cast<runic>().First(r => r.getValidity());
        power eye = ScriptableObject.CreateInstance<destructionEye>();
        eye.stacks = 4;
        h.applyPower(eye);
        h.baseHaste = 10000;
        h.resetAllStats();
        h.baseHaste = 0;
        h.resetAllStats();
        h.specialAttackGrantee[3] = 2;
        var old = Bullets();
        for (int i = 0; i < 100 && Bullets().Except(old).Count() == 0; i++) Host.Step();
        var shots = Bullets().Except(old).ToList();
        Assert.Equal(3, shots.Count);
        Assert.All(shots, b => Assert.Equal(h.calculateDamageDealt(h.attack), b.damage));
        Assert.Empty(Host.errors);
    }

    // A splitting enemy's child has its parent's attack and cash, not them scaled once more.
    [Fact]
    public void SplitChildrenKeepTheirParentsAttackAndCash() {
        Start("wait 0.5");
        Gm.wavemanager.gameEnd();
        GameObject prefab = Gm.wavemanager.enemy[0];
        enemyData d = Object.Instantiate(prefab.GetComponent<Enemy>().enemydata);
        d.attackMult = 2;
        d.givenCashMult = 2;
        d.isSplitable = 1;
        d.splitInto = prefab;
        prefab.GetComponent<Enemy>().enemydata = d;
        Enemy e = Gm.wavemanager.spawn(Gm.wavemanager.entrances[0], prefab).GetComponent<Enemy>();
        Game.Do("wait 0.1");
        var stats = (e.attack, e.givenCash);
        e.death(null);
        Game.Do("wait 0.1");
        Enemy child = Gm.enemiesList.Cast<Enemy>().Last();
        Assert.Equal(stats, (child.attack, child.givenCash));
        Assert.Empty(Host.errors);
    }

    // Heaven's owner gives each runic around it a copy of a random buff, not the atlas's own; a skill
    // whose text is missing still takes its level.
    [Fact]
    public void HeavenGivesCopiesAndASkillWithoutTextLevels() {
        Start(Place);
        Pm.acquireRunic("Archangel", 1);
        runic a = (runic)Pm.ownedRunics[Pm.ownedRunics.Count - 1];
        Game.Do($"drag {Play.Handles()[a.placedgrid.gameObject]} -12.25,-3.5", "wait 0.5");
        a.inherentSkill.activate();
        Assert.All(runicsAtlas.positivePowers, p => Assert.Null(p.source));
        runicsAtlas.skillsTextAtlas.Remove("RapidShot");
        Pm.acquireRunic("Hunter", 2);
        Game.Do("wait 0.1");
        Assert.Empty(Host.errors);
    }

    // A shot with no bullet effect flies straight or orbits its runic; a burst with no modifier hits
    // all but its target; a burst's extra reward of 1 reaches the enemies it hits.
    [Fact]
    public void ShotsWithoutEffectFlyAndBurstsWithoutModifierHit() {
        Start("wait 5");
        Gm.wavemanager.gameEnd();
        runic h = Pm.ownedRunics.Cast<runic>().First();
        var es = Gm.enemiesList.Cast<Enemy>().Take(2).ToList();
        foreach (Enemy e in es) e.currentHealth = e.health = 1000;
        bullet b = h.generateBullet(10, ScriptableObject.CreateInstance<attackmodifier>(), es[0].gameObject).GetComponent<bullet>();
        b.bulleteffect = null;
        Object.Instantiate(b.gameObject, h.transform.position, Quaternion.identity);
        b.modifier = ScriptableObject.CreateInstance<attackmodifier>();
        b.modifier.rotateFrom = h.gameObject;
        b.target = null;
        b.damage = 0;
        Object.Instantiate(b.gameObject, h.transform.position, Quaternion.identity);
        Game.Do("wait 1.5");
        Assert.Equal(980f, es[0].currentHealth);
        attackmodifier m = ScriptableObject.CreateInstance<attackmodifier>();
        m.extraRewardMult = 1;
        h.hitboxAttack(10, es[1].transform.position - h.transform.position, 1, m);
        h.damageHitbox.GetComponent<damageHitBox>().modifier = null;
        Object.Instantiate(h.damageHitbox, es[1].transform.position, Quaternion.identity);
        Game.Do("wait 1");
        Assert.Equal(2f, es[1].rewardMult);
        Assert.Equal(980f, es[1].currentHealth);
        Assert.Empty(Host.errors);
    }
}
