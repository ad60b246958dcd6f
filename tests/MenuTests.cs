/*
 * Checks the menu's language, settings, mode, difficulty, map and autosave against what the game
 * writes to the test run's own save folder. Prefs reads the saved PlayerPrefs.json, so assertions
 * can look at the raw JSON text. Most tests change something through commands or direct field
 * writes and check the shown texts. They then call Game.Restart, which starts again without
 * clearing the folder, and check that the change came back.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu: language, settings, mode, difficulty and map, and the save a restart reads back.
public class MenuTests {
    /// <summary>
    /// Reads the whole file on each use, so every check sees the latest write.
    /// </summary>
    static string Prefs => File.ReadAllText(Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"));

    [Fact]
    public void FirstStartPicksLanguageThenChangeLanguageSwitchesShownTexts() {
        // Passing null leaves the language unset, so the picker shows and the menu texts are in
        // Chinese until one is chosen.
        Game.Fresh(null);
        GameObject picker = Play.Find("languageSelect");
        string menu = Game.Do("show");
        Assert.True(picker.activeSelf);
        Assert.Contains("menuTexts0: 开始", menu);
        Assert.DoesNotContain("narrativeText", menu);
        // Dropdown index 1 picks English, saved as ENG; the narrative text appears only once a
        // language is picked.
        menu = Game.Do("choose languageDropdown 1", "call gameManager gameManager.finishPickingLanguage languageDropdown", "show");
        Assert.False(picker.activeSelf);
        Assert.Contains("menuTexts0: Start", menu);
        Assert.Contains("narrativeText: Welcome", menu);
        Assert.Contains("\"language\":\"ENG\"", Prefs);

        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        // The English ability and achievement names are captured so the switch to settings index 0
        // is also checked on data held in code, not only on shown texts.
        string ability = pm.ownedAbilities[0].abilityName, achievement = runicsAtlas.allAchievementsAtlas[0].achievementDescription.name;
        menu = Game.Do("choose settingsLanguageDropdown 0", "show", "call gameManager uiManager.enableShopPanel", "show",
            "call gameManager uiManager.disableShopPanel", "call gameManager uiManager.enableTechTree", "click techTree/origin", "show");
        Assert.Contains("menuTexts0: 开始", menu);
        Assert.Contains("facility0/titleText: 发电机", menu);
        Assert.Contains("nodeDisplay/nodeName: 起源", menu);
        Assert.NotEqual(ability, pm.ownedAbilities[0].abilityName);
        Assert.NotEqual(achievement, runicsAtlas.allAchievementsAtlas[0].achievementDescription.name);
        Assert.Empty(Host.errors);

        Game.Restart();
        // After a restart the saved choice keeps the picker hidden.
        Assert.False(Play.Find("languageSelect").activeSelf);
        Assert.Contains("menuTexts0: 开始", Game.Do("show"));
    }

    [Fact]
    public void VolumeAndSimpleIconsAreKept() {
        Game.Fresh();
        runicsAtlas atlas = Game.Get<runicsAtlas>("atlasManager");
        Assert.Equal("runicResources/Vanguard", atlas.library[0].image.name);
        Game.Do("choose volumeSlider 0.2", "click simpleIconToggle");
        Assert.Equal(0.2f, Game.Get<AudioSource>("gameManager").volume);
        // Turning simple icons on swaps the library images to their _old variants. Volume is saved
        // as 0.2 and the toggle as 1.
        Assert.Equal("runicResources/Vanguard_old", atlas.library[0].image.name);
        Assert.Contains("\"volume\":0.2", Prefs);
        Assert.Contains("\"simpleIcon\":1", Prefs);

        Game.Restart();
        Assert.Equal(0.2f, Game.Get<AudioSource>("gameManager").volume);
        // After a restart the AudioSource, the slider and the toggle all read back the saved
        // values, and turning the toggle off writes 0.
        Assert.Equal(0.2f, Game.Get<Slider>("volumeSlider").value);
        Assert.True(Game.Get<Toggle>("simpleIconToggle").isOn);
        Assert.Equal("runicResources/Vanguard_old", Game.Get<runicsAtlas>("atlasManager").library[0].image.name);
        Game.Do("click simpleIconToggle");
        Assert.Equal("runicResources/Vanguard", Game.Get<runicsAtlas>("atlasManager").library[0].image.name);
        Assert.Contains("\"simpleIcon\":0", Prefs);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void ModeDifficultyAndMapChangeTheMenuAndAreKept() {
        Game.Fresh();
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        Image map = Game.Get<Image>("mapSelectDisplay");
        // In battle mode the map arrows pick the level, which is also the map, up to level 5.
        string menu = Game.Do("call implicitPlayer playerManager.shiftMap 2", "show");
        Assert.Contains("difficultyIndicator: Level 2", menu);
        Assert.Contains("rewardMultIndicator: x 1.50", menu);
        Assert.Equal("maps/2", map.sprite.name);
        // Shifting up by 9 stops at level 5.
        Assert.Contains("difficultyIndicator: Level 5", Game.Do("call gameManager gameManager.shiftDifficulty 9", "show"));
        // In endless mode the map picker needs its card; battle levels 1 and 3 won open endless
        // maps 1 and 3, and the arrows skip the locked map 2.
        Game.Do("click endlessModeToggle");
        Assert.False(Play.Find("mapSelectPanel").activeSelf);
        pm.stars[7] = pm.stars[9] = 1;
        // FindIndex returns -1 if no pack unlocks map selection.
        pm.cardsBonuses = new[] { pm.atlas.cardPackBonusPool.FindIndex(b => b.specialBonusesItems?.unlockedMapSelect == true) };
        // The player is reinitialized after the stars and pack are set and before the map is
        // shifted. Two shifts of 1 from map 1 land on map 3.
        menu = Game.Do("call implicitPlayer playerManager.reInitializePlayer false", "call implicitPlayer playerManager.shiftMap 1", "call implicitPlayer playerManager.shiftMap 1", "call gameManager gameManager.shiftDifficulty 3", "show");
        Assert.Contains("difficultyIndicator: 3: Expert", menu);
        Assert.Contains("rewardMultIndicator: x 3", menu);
        Assert.Equal(("maps/3", 3, true), (map.sprite.name, pm.mapSelected, Play.Find("mapSelectPanel").activeSelf));
        // Mode is written to the prefs at once, while difficulty and map appear there only after
        // onGameStart and a second of game time.
        Assert.Contains("\"mode\":1", Prefs);
        Game.Do("call gameManager gameManager.onGameStart", "wait 1");
        Assert.Contains("\"difficulty\":3,\"map\":3", Prefs);
        Assert.Empty(Host.errors);

        Game.Restart();
        Assert.Contains("difficultyIndicator: 3: Expert", Game.Do("show"));
        Assert.True(Game.Get<Toggle>("endlessModeToggle").isOn);
        Assert.Equal("maps/3", Game.Get<Image>("mapSelectDisplay").sprite.name);
    }

    [Fact]
    public void MenuAutosaveKeepsWhatThePlayerOwnsAcrossARestart() {
        Game.Fresh();
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        // Origin's upgrade costs 60 souls and 20 of mines[0], so 500 and 40 are saved as 440 and
        // 20. The 1.2-second wait lets the menu autosave write playerData.json before it is read.
        pm.soul = 500;
        pm.mines[0] = 40;
        pm.cardsBonuses = new[] { 2 };
        pm.ownedRunes.Add(new runeData(50) { equipped = 1 });
        pm.tryCompleteAchievement(3);
        Game.Do("click Canvas/menuCanvas/tutorialToggle", "call gameManager uiManager.enableTechTree",
            "click techTree/origin", "call nodeDisplay nodeDisplayManager.upgradeSelectedNode", "call gameManager uiManager.disableTechTree", "wait 1.2");
        string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "playerData.json"));
        Assert.Contains("\"souls\":440.0,\"mines\":[20.0,", save);
        Assert.Contains("\"techtree\":[1,0,", save);

        Game.Restart();
        pm = Game.Get<playerManager>("implicitPlayer");
        string menu = Game.Do("wait 0.5", "call gameManager uiManager.toggleAchievementPanel true", "call gameManager uiManager.toggleCardQueryManager true", "show",
            "call gameManager uiManager.enableTechTree", "click techTree/origin", "show");
        // After the restart the toggled tutorial shows as tutorialState 1000, achievement 3 counts
        // as 1 of 19, pack 2 is owned, and the narrative stays hidden.
        Assert.Equal((440f, 20f, 1000), (pm.soul, pm.mines[0], pm.tutorialState));
        Assert.Contains("textGUIs4: Completed 1 / 19", menu);
        Assert.Contains("cardQuery/owned/cardHolder/bonusCard(Clone)/cardName: Storm Colossus Recipe", menu);
        Assert.Contains("nodeLevel: L 1 / 5", menu);
        Assert.DoesNotContain("narrativeText", menu);
        // The rune marked equipped = 1 is expected in the first rune slot as the same object.
        Assert.Same(pm.ownedRunes[0], pm.ownedRunePage.allRuneSlots[0].placedRune.runedata);
        Assert.Empty(Host.errors);
    }

    [Fact]
    public void UnknownLanguageOpensThePickerAndAnOldSaveBesideTheDataLoads() {
        // An unsupported language code also opens the picker.
        Game.Fresh("FRA");
        Assert.True(Play.Find("languageSelect").activeSelf);
        Assert.Contains("menuTexts0: 开始", Game.Do("show"));
        // No save of the player's own yet: the copy beside the game data, from before facilities
        // and crystals, is read.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "playerData.json")));
        // Game.Fresh deletes this file beside the game data on the next fresh start, so it reaches
        // only this test. The file names no crystals, yet the player still ends up with five.
        File.WriteAllText(Path.Combine(Application.streamingAssetsPath, "playerData.json"), "{\"souls\":5.0,\"techtree\":[2],\"facilityLevels\":[3]}");
        Game.Restart();
        Game.Do("wait 0.2");
        playerManager pm = Game.Get<playerManager>("implicitPlayer");
        Assert.Equal((5f, 2, 3, 5), (pm.soul, pm.ownedTechTree.allNodes[0].level, pm.baseFacilities[0].level, pm.crystals.Length));
        Assert.Empty(Host.errors);
    }
}
