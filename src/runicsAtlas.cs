using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Registry of the game's data, on the scene object "atlasManager". Tables come from .xlsx files in
/// StreamingAssets (utils.loadData: first sheet, row 0 a header); texts from "text" + language +
/// ".json" (a textSet) and "uiStrings" + language + ".json" (a uiStrings).
/// </summary>
public class runicsAtlas : MonoBehaviour {
    public List<runicData> library = new List<runicData>();
    public List<List<runicData>> runicLibraryByTier = new List<List<runicData>>();
    public List<equipmentData> allEquipmentsLibrary = new List<equipmentData>();
    public List<levelData> allLevelDatas = new List<levelData>();
    public List<mapData> allMaps = new List<mapData>();
    public Hashtable kindsAtlas = new Hashtable();
    public List<string> kindsIDs = new List<string>();
    public List<Bonus> bonusPool = new List<Bonus>();
    public List<List<Bonus>> bonusPoolByTier = new List<List<Bonus>>();
    public List<CardPackbonus> cardPackBonusPool = new List<CardPackbonus>();

    public Hashtable runicTextAtlas;
    public Hashtable kindsTextAtlas;
    public Hashtable nodeTextAtlas;

    public static string[] UITextAtlas;
    public static string[] narrativeTextAtlas;
    public static Hashtable skillsTextAtlas;
    public static Hashtable abilityTextAtlas;
    public static Hashtable enemyTextAtlas;
    public static Hashtable spoilsTextAtlas;
    public static Hashtable cardsTextAtlas;
    public static Hashtable achievementsTextAtlas;
    public static Hashtable gridsTextAtlas;
    public static Hashtable goodsTextAtlas;
    public static Dictionary<string, description> runeEntriesTextAtlas;

    public static Dictionary<string, List<runicData>> runicLibraryByKind;
    public static List<List<string>> recipes;
    public static List<power> positivePowers;
    public static List<power> negativePowers;
    public static List<achievement> allAchievementsAtlas;
    public static List<spoilData> allSpoilsPool;

    /// <summary>
    /// Loads every table, then the texts of gameManager.selectedLanguage and what is built on them.
    /// </summary>
    public void loadAll() {
        library = new List<runicData>();
        runicLibraryByTier = new List<List<runicData>>();
        for (int i = 0; i < 6; i++) {
            runicLibraryByTier.Add(new List<runicData>());
        }
        runicLibraryByKind = new Dictionary<string, List<runicData>>();
        recipes = new List<List<string>>();
        // id, attack, armor, health, range, attack speed, max mana, tier, class, race, skill; a
        // tier-6 row ends with the three runics of its recipe, so recipe j makes tier-6 runic j.
        foreach (List<string> row in utils.loadData("runics.xlsx")) {
            runicData rd = ScriptableObject.CreateInstance<runicData>();
            rd.setRunicByInfo(row[0], row.GetRange(1, 7).ConvertAll(float.Parse).ToArray(), new string[] {row[8]}, new string[] {row[9]}, row[10]);
            library.Add(rd);
            runicLibraryByTier[rd.tier - 1].Add(rd);
            foreach (string kind in new string[] {row[8], row[9]}) {
                if (!runicLibraryByKind.ContainsKey(kind)) {
                    runicLibraryByKind[kind] = new List<runicData>();
                }
                runicLibraryByKind[kind].Add(rd);
            }
            if (row.Count > 11) {
                List<string> recipe = row.GetRange(11, 3);
                recipe.Sort();
                recipes.Add(recipe);
            }
        }

        // The tier 1-5 chances of a level, then the XP it takes to the next.
        allLevelDatas = new List<levelData>();
        foreach (List<string> row in utils.loadData("levels.xlsx")) {
            allLevelDatas.Add(new levelData(row.GetRange(0, 5).ConvertAll(float.Parse).ToArray(), float.Parse(row[5])));
        }

        // A map is five rows of ten cells (row 0 first), then a row with the shop's start x, y, z.
        allMaps = new List<mapData>();
        List<List<string>> mapRows = utils.loadData("maps.xlsx");
        for (int m = 0; m + 5 < mapRows.Count; m += 6) {
            int[,] map = new int[5, 10];
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 10; j++) {
                    map[i, j] = int.Parse(mapRows[m + i][j]);
                }
            }
            float[] shop = mapRows[m + 5].ConvertAll(float.Parse).ToArray();
            allMaps.Add(new mapData(map, new Vector3(shop[0], shop[1], shop[2])));
        }

        // id, skill id, mana the skill needs (-1 keeps the prefab's).
        allEquipmentsLibrary = new List<equipmentData>();
        foreach (List<string> row in utils.loadData("equipments.xlsx")) {
            allEquipmentsLibrary.Add(new equipmentData(row[0], row[1], false, 1, int.Parse(row[2])));
        }

        // Power class names; each goes to the pool its isDebuff names.
        positivePowers = new List<power>();
        negativePowers = new List<power>();
        foreach (List<string> row in utils.loadData("powers.xlsx")) {
            power p = (power)ScriptableObject.CreateInstance(row[0]);
            if (p.isDebuff) {
                negativePowers.Add(p);
            } else {
                positivePowers.Add(p);
            }
        }

        bonusPool = new List<Bonus>();
        loadTextsAndLibraries(gameManager.selectedLanguage);
    }

    /// <summary>
    /// Loads the texts of a language ("CNS", "ENG"). Kinds are made anew, as they read their texts
    /// when made; spoils and bonuses are made on the first call and reread their texts after.
    /// </summary>
    public void loadTextsAndLibraries(string lang) {
        textSet texts = JsonUtility.FromJson<textSet>(utils.ReadJsonData("text" + lang + ".json"));
        runicTextAtlas = byKey(texts.runic_descriptions);
        kindsTextAtlas = byKey(texts.kinds_descriptions);
        nodeTextAtlas = byKey(texts.node_descriptions);
        skillsTextAtlas = byKey(texts.skills_descriptions);
        abilityTextAtlas = byKey(texts.ability_descriptions);
        enemyTextAtlas = byKey(texts.enemy_descriptions);
        spoilsTextAtlas = byKey(texts.item_descriptions);
        cardsTextAtlas = byKey(texts.cards_descriptions);
        achievementsTextAtlas = byKey(texts.achievements_descriptions);
        gridsTextAtlas = byKey(texts.grids_descriptions);
        goodsTextAtlas = byKey(texts.goods_descriptions);
        runeEntriesTextAtlas = new Dictionary<string, description>();
        foreach (description d in texts.rune_entries_descriptions) {
            runeEntriesTextAtlas[d.key] = d;
        }
        uiStrings strings = JsonUtility.FromJson<uiStrings>(utils.ReadJsonData("uiStrings" + lang + ".json"));
        UITextAtlas = strings.uiString;
        narrativeTextAtlas = strings.narrativeString;

        // Kind class names, classes first, then races.
        kindsAtlas = new Hashtable();
        kindsIDs = new List<string>();
        foreach (List<string> row in utils.loadData("kinds.xlsx")) {
            kindsAtlas[row[0]] = ScriptableObject.CreateInstance(row[0]);
            kindsIDs.Add(row[0]);
        }

        if (bonusPool.Count > 0) {
            foreach (spoilData sd in allSpoilsPool) {
                sd.reloadDescriptions();
            }
            foreach (Bonus b in bonusPool) {
                b.resetDescription();
            }
            foreach (Bonus b in cardPackBonusPool) {
                b.resetDescription();
            }
            return;
        }

        // The spoil kinds drops are drawn from; mine N takes quality colour N.
        allSpoilsPool = new List<spoilData>();
        foreach (List<string> row in utils.loadData("spoils.xlsx")) {
            spoilKind kind = (spoilKind)Enum.Parse(typeof(spoilKind), row[0]);
            allSpoilsPool.Add(new spoilData(kind, 0, kind >= spoilKind.mine1 && kind <= spoilKind.mine5 ? runic.qualityColors[(int)kind - 1] : Color.white));
        }

        allAchievementsAtlas = new List<achievement>();
        foreach (List<string> row in utils.loadData("achievements.xlsx")) {
            allAchievementsAtlas.Add(new achievement(row[0]));
        }
        allAchievementsAtlas.Sort();

        // By column 0:
        // relic, id, tier, xAmount, action (or -), its argument (or -), six stats bonuses;
        // runic, id, tier, xAmount, runic id (or random: drawn by the player's chances);
        // pack, id, recipe it unlocks (or -1), ability it buffs (or -), buff type, and optionally a
        // specialBonusItems field with its value (statsMult: six values).
        bonusPoolByTier = new List<List<Bonus>>();
        for (int i = 0; i < 6; i++) {
            bonusPoolByTier.Add(new List<Bonus>());
        }
        cardPackBonusPool = new List<CardPackbonus>();
        foreach (List<string> row in utils.loadData("bonuses.xlsx")) {
            if (row[0] == "pack") {
                int recipe = int.Parse(row[2]);
                specialBonusItems items = null;
                if (row.Count > 5) {
                    items = new specialBonusItems();
                    FieldInfo field = typeof(specialBonusItems).GetField(row[5]);
                    field.SetValue(items, field.FieldType == typeof(float[]) ? row.GetRange(6, 6).ConvertAll(float.Parse).ToArray() : Convert.ChangeType(row[6], field.FieldType));
                }
                cardPackBonusPool.Add(new CardPackbonus(row[1], recipe == -1 ? null : (Func<Bonus, int>)(b => recipe), row[3] == "-" ? "" : row[3], int.Parse(row[4]), cardPackBonusPool.Count, items));
                continue;
            }
            int tier = int.Parse(row[2]);
            Bonus bonus;
            if (row[0] == "relic") {
                bonus = new relicBonus(row[1], row.GetRange(6, 6).ConvertAll(float.Parse).ToArray(), relicAction(row[4], row[5]), float.Parse(row[3]), true, tier);
            } else {
                bonus = new runicBonus(row[1], getRunicDataByID(row[4]), this, float.Parse(row[3]), null, true, tier, row[4] == "random");
            }
            bonusPool.Add(bonus);
            bonusPoolByTier[tier - 1].Add(bonus);
        }
    }

    static Hashtable byKey(description[] entries) {
        Hashtable table = new Hashtable();
        foreach (description d in entries) {
            table[d.key] = d;
        }
        return table;
    }

    // The player actions a relic can run when picked; xAmount is the amount.
    static Action<playerManager, Bonus> relicAction(string action, string arg) {
        switch (action) {
            case "acquireRandomRunic": return (p, b) => p.acquireRandomRunic((int)b.xAmount, arg == "-" ? "" : arg);
            case "getRandomRunicInBP": return (p, b) => p.getRandomRunicInBP();
            case "getRandomEquipmentInBP": return (p, b) => p.getRandomEquipmentInBP((int)b.xAmount);
            case "getRandomEquipmentInGame": return (p, b) => p.getRandomEquipmentInGame((int)b.xAmount);
            case "gainWSExtraLevel": return (p, b) => p.gainWSExtraLevel(int.Parse(arg), (int)b.xAmount);
        }
        return null;
    }

    public runicData getRunicDataByID(string id) {
        return library.Find(rd => rd.runicID == id);
    }

    public void setAtlasAutoPurchase(string id, int tier, bool on) {
        runicLibraryByTier[tier - 1].Find(rd => rd.runicID == id).autoPurchase = on;
    }

    public void resetSprite() {
        foreach (runicData rd in library) {
            rd.resetSprite();
        }
    }

    public static List<runicData> getAllRunicsOfAKind(string kindID) {
        if (runicLibraryByKind.ContainsKey(kindID)) {
            return runicLibraryByKind[kindID];
        }
        return new List<runicData>();
    }
}
