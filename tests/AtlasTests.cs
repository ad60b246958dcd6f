/*
 * Loads every runicsAtlas collection with loadAll and loadTextsAndLibraries("ENG"), then checks
 * their sizes and their links to one another. Runics must match the rows of runics.xlsx, have
 * unique IDs, fill six tiers and name an existing skill subclass. Reloading the texts as "CNS"
 * must replace the runic names and the description texts held by bonuses and spoils, and neither
 * load may log an error.
 */
using System.Linq;
using Xunit;

// runicsAtlas: every collection filled from the shipped files, and the texts switched by language.
public class AtlasTests {
    [Fact]
    public void LoadAllThenTextsFillEveryCollection() {
        Game.Fresh();
        runicsAtlas a = Game.Get<runicsAtlas>("atlasManager");
        a.loadAll();
        a.loadTextsAndLibraries("ENG");
        // The library holds one runic per row of runics.xlsx, and the next line checks that no two
        // rows share a runicID.
        Assert.Equal(utils.loadData("runics.xlsx").Count, a.library.Count);
        Assert.Equal(a.library.Count, a.library.Select(r => r.runicID).Distinct().Count());
        Assert.Equal(6, a.runicLibraryByTier.Count);
        Assert.All(a.runicLibraryByTier, t => Assert.NotEmpty(t));
        Assert.True(a.runicLibraryByTier[0].Count >= 8 && a.runicLibraryByTier[1].Count >= 3);
        // Lookup by ID returns the very instance stored in the tier list, not a copy.
        Assert.Same(a.runicLibraryByTier[0][0], a.getRunicDataByID(a.runicLibraryByTier[0][0].runicID));
        // Each skillName is resolved by reflection in the assembly of skill; a name that resolves
        // to nothing fails IsAssignableFrom, and the message names the offending skill.
        Assert.All(a.library, r => Assert.True(typeof(skill).IsAssignableFrom(typeof(skill).Assembly.GetType(r.skillName)), r.skillName));
        // There is one recipe per runic of the sixth tier (index 5).
        Assert.Equal(a.runicLibraryByTier[5].Count, runicsAtlas.recipes.Count);
        // Each recipe's entries must already be in ordinal order, by character code and not by
        // culture.
        Assert.All(runicsAtlas.recipes, r => Assert.Equal(r.OrderBy(x => x, System.StringComparer.Ordinal), r));
        Assert.True(a.allLevelDatas.Count >= 16 && a.allMaps.Count >= 6);
        Assert.NotEmpty(a.allEquipmentsLibrary);
        // Kind ids 0-8 are classes and 9-17 races (marks draw an index below 18).
        Assert.True(a.kindsIDs.Count >= 18);
        Assert.Equal(a.kindsIDs.Select((k, i) => i < 9 ? kindType.classKind : kindType.raceKind), a.kindsIDs.Select(k => ((abstractKind)a.kindsAtlas[k]).kindtype));
        Assert.Equal(6, a.bonusPoolByTier.Count);
        // The six tier lists together hold exactly as many bonuses as the whole pool.
        Assert.Equal(a.bonusPool.Count, a.bonusPoolByTier.Sum(t => t.Count));
        // Card pack bonuses are numbered by their position, 0 to count - 1.
        Assert.Equal(Enumerable.Range(0, a.cardPackBonusPool.Count), a.cardPackBonusPool.Select(c => c.cardNumber));
        Assert.True(runicsAtlas.allAchievementsAtlas.Count >= 19);
        Assert.NotEmpty(runicsAtlas.positivePowers);
        Assert.NotEmpty(runicsAtlas.negativePowers);
        Assert.NotEmpty(runicsAtlas.allSpoilsPool);
        Assert.True(runicsAtlas.UITextAtlas.Length > 102 && runicsAtlas.narrativeTextAtlas.Length > 69);
        Assert.NotEmpty(runicsAtlas.runeEntriesTextAtlas);
        Assert.Equal("Hunter", ((description)a.runicTextAtlas["Hunter"]).name);
        // The English texts are kept so the Chinese reload can be seen to replace them.
        string bonus = a.bonusPool[0].bonusDescription.name, spoil = runicsAtlas.allSpoilsPool[0].spoilDescriptions.name;
        // Chinese: the runic's name, and the texts that bonuses and spoils hold, read anew.
        a.loadTextsAndLibraries("CNS");
        Assert.Equal("猎人", ((description)a.runicTextAtlas["Hunter"]).name);
        Assert.NotEqual(bonus, a.bonusPool[0].bonusDescription.name);
        Assert.NotEqual(spoil, runicsAtlas.allSpoilsPool[0].spoilDescriptions.name);
        // Neither language load may log an error to the host.
        Assert.Empty(UnityEngine.Host.errors);
    }
}
