// The one scene the game's scripts expect, and the prefabs they instantiate, built as the Unity
// editor's scene file and prefab assets would hold them: the objects found by name, the panels and
// widgets the scripts reach, the wiring between the game's components, and blank objects for the
// engine-typed fields the inspector fills. Art, layout and sound are missing; only what the scripts
// read is here. Call Host.Reset() first and Host.LoadScene() after (Play.Start does both).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Build makes every prefab first, each registered through Host.Prefab and kept in a list. It then
/// makes the scene's root objects, the board cells that gridMeshCreate clones, the tech tree, the
/// workshop, the rune page and the UI, and sets by hand the references between gameManager,
/// uiManager, playerManager and the rest. Any serialized field still unset then gets its load-time
/// value from Fill: first uiManager with a placement rule, then gameManager and playerManager, and
/// last FillAll over every kept prefab and the remaining roots. Order matters throughout: a prefab
/// must exist before anything stores it, a panel field before widgets are placed in it, and a
/// widget before a listener is attached to it. The static prefab fields and the prefabs list are
/// shared state, remade on each Build, and Play reads the public objects afterwards.
/// </summary>
public static class Scene {
    /// <summary>
    /// Side of one board cell in world units. The cells' colliders, their gridWidght and
    /// girdHeight, and the front line's height (5 cells, 17.5) all come from it.
    /// </summary>
    const float cell = 3.5f;

    // Lengths of the inspector arrays that the scripts index; other arrays load empty.
    static readonly Dictionary<string, int> sizes = new Dictionary<string, int> {
        ["uiManager.menuTexts"] = 4, ["uiManager.textGUIs"] = 6, ["uiManager.mineTexts"] = 5,
        ["uiManager.drawChanceIndicators"] = 5, ["uiManager.drawChanceIndicatorsBonus"] = 5,
        ["uiManager.starReqs"] = 3, ["uiManager.uiTextsSince35"] = 27, ["starPanelManager.stars"] = 3,
        ["battleFront.battleFrontImageGroup"] = 1, ["runicDisplayManager.kindsIconHolder"] = 3,
        ["runicsInfo.kindsIconHolder"] = 3,
    };

    // Engine-typed fields that hold run-time state, found or made by the scripts when needed (a
    // blank in them would be taken for it): they load empty.
    static readonly HashSet<string> runtime = new HashSet<string> {
        "uiManager.longHoldRing", "uiManager.refreshPriceText", "uiManager.craftAvaliableText", "abstractBonusCard.cardCanvas",
        "runic.attackTarget", "runic.healTarget", "Enemy.maintainedText", "Enemy.targetCreature", "Enemy.specialIndicator",
        "Enemy.maintainedShieldBar", "Enemy.maintainedHealthBar", "puppet.maintainedHealthBar", "bullet.target",
        "healBullet.target", "healBullet.onHit", "enemyBullet.target", "damageHitBox.originalTarget", "healingHitBox.originalTarget",
    };

    // The game's own widget classes that an unset inspector field gets a blank of.
    static readonly HashSet<Type> widgets = new HashSet<Type> {
        typeof(healthBarManager), typeof(bubble), typeof(starPanelManager), typeof(iconHolder), typeof(textDisplay),
    };

    /// <summary>
    /// Set by Build and replaced on every rebuild; Play.Show reads gameManagerObject to reach the
    /// gameManager component.
    /// </summary>
    public static GameObject gameManagerObject, player, canvas, menuCanvas, battleCanvas, techTree;

    /// <summary>
    /// The ui flag gives the object its RectTransform at construction. SetParent with
    /// worldPositionStays false keeps the new object's zero local transform, so a child starts at
    /// its parent's position, not at the world origin.
    /// </summary>
    static GameObject Go(string name, GameObject parent = null, bool ui = false) {
        GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    // A UI object: it has a RectTransform, as Unity gives every object under a canvas.
    static GameObject Ui(string name, GameObject parent) => Go(name, parent, true);
    /// <summary>
    /// Returns the added component, not its object, so callers can chain field assignments on it.
    /// </summary>
    static T Ui<T>(string name, GameObject parent) where T : Component => Ui(name, parent).AddComponent<T>();
    static TextMeshProUGUI Tmp(string name, GameObject parent) => Ui<TextMeshProUGUI>(name, parent);

    // The object at a path under root; missing objects on the way are made.
    static GameObject At(GameObject root, string path) {
        // Each part is looked up as a direct child, so calling At twice with the same path returns
        // the same object. Knapsack's two "GameObject/BG/..." calls share one "GameObject" and one
        // "BG", and Facilities makes "shopUI" that Build later takes back with At.
        foreach (string part in path.Split('/')) {
            Transform t = root.transform.Find(part);
            // A missing step is made as a UI object, so every object At creates has a
            // RectTransform and counts as UI for Play's pointer.
            root = t != null ? t.gameObject : Ui(part, root);
        }
        return root;
    }

    /// <summary>
    /// Depth is fixed at 1. Cells and tech nodes use solid boxes, while pieces, enemies and the
    /// front line pass true for a trigger.
    /// </summary>
    static void Box(GameObject g, float w, float h, bool trigger = false) {
        BoxCollider c = g.AddComponent<BoxCollider>();
        c.size = new Vector3(w, h, 1);
        c.isTrigger = trigger;
    }

    /// <summary>
    /// Always a trigger; used for bullets, hitboxes and the enemy halo.
    /// </summary>
    static void Ball(GameObject g, float r) {
        SphereCollider c = g.AddComponent<SphereCollider>();
        c.radius = r;
        c.isTrigger = true;
    }

    // A prefab: an asset outside the scene, cloned by Instantiate; a path makes it a Resources one.
    static GameObject Prefab(string name, bool ui = false, string path = null) => Host.Prefab(Go(name, null, ui), path);

    /// <summary>
    /// Renamed so the clone does not carry "(Clone)" in its path. The runic's healthBar and ManaBar
    /// are two such copies of the one healthBar prefab.
    /// </summary>
    static GameObject Copy(GameObject prefab, GameObject parent, string name) {
        GameObject g = UnityEngine.Object.Instantiate(prefab, parent.transform);
        g.name = name;
        return g;
    }

    // ---------------------------------------------------------------- loading the serialized fields

    static string Key(FieldInfo f) => f.DeclaringType.Name + "." + f.Name;

    /// <summary>
    /// A field is fillable if it is a GameObject, one of the game's own widgets, or a component
    /// type from GameObject's assembly. A Camera or any Collider field stays null.
    /// </summary>
    static bool Fillable(Type t) => t == typeof(GameObject) || widgets.Contains(t)
        || typeof(Component).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly && t != typeof(Camera) && !typeof(Collider).IsAssignableFrom(t);

    // What loading gives the serialized fields that the scene leaves unset: "" for a string, an
    // empty array or list, and for an engine-typed field the inspector fills, a blank object of
    // its type (a child named after the field, or under place(field)), its own fields filled too.
    // Fields holding objects come first, so that place can put widgets into their panels.
    static void Fill(Component c, Func<string, GameObject> place = null) {
        // OrderBy is stable, so GameObject fields come first and otherwise keep their order. When
        // place reads a panel field such as uiManager.waveInfoDisplay, that panel already exists.
        // If it did not, the cast null would send the widget to c.gameObject instead.
        foreach (FieldInfo f in UnityEngine.Object.FieldsOf(c.GetType()).OrderBy(f => f.FieldType == typeof(GameObject) ? 0 : 1)) {
            // Fields that the scene or a prefab already set are never overwritten, so filling a
            // component twice changes nothing. Run-time keys stay null.
            if (f.GetValue(c) != null || runtime.Contains(Key(f))) continue;
            Type t = f.FieldType;
            // With no place, or when place returns null, the blank becomes a child of the
            // component's own object.
            GameObject parent = place?.Invoke(f.Name) ?? c.gameObject;
            if (t == typeof(string)) {
                f.SetValue(c, "");
            } else if (t.IsArray && t.GetArrayRank() == 1 && !t.GetElementType().IsGenericType) {
                sizes.TryGetValue(Key(f), out int n);
                Array a = Array.CreateInstance(t.GetElementType(), Fillable(t.GetElementType()) ? n : 0);
                for (int i = 0; i < a.Length; i++) a.SetValue(Blank(t.GetElementType(), f.Name + i, parent), i);
                f.SetValue(c, a);
            } else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && !t.GetGenericArguments()[0].IsGenericType) {
                // An empty list. Lists of generic elements, like generic-element arrays, fall
                // through and stay null.
                f.SetValue(c, Activator.CreateInstance(t));
            } else if (Fillable(t)) {
                // Any other type that is neither a string, an array, a list nor fillable (numbers,
                // data classes) keeps its value.
                f.SetValue(c, Blank(t, f.Name, parent));
            }
        }
    }

    /// <summary>
    /// Always a UI object named after the field, even for world components. A Transform field gets
    /// that object's RectTransform.
    /// </summary>
    static object Blank(Type t, string name, GameObject parent) {
        GameObject g = Ui(name, parent);
        if (t == typeof(GameObject)) return g;
        if (typeof(Transform).IsAssignableFrom(t)) return g.transform;
        Component c = g.AddComponent(t);
        // A game widget also gets its own unset fields filled, with no place, so its parts become
        // its own children.
        if (widgets.Contains(t)) Fill(c);
        return c;
    }

    // Every game component under root (the engine's own are complete already).
    static void FillAll(GameObject root) {
        // Passing true includes inactive children, so the deactivated front line, orb, rune page
        // and hidden panels are filled too. The engine's own components are skipped.
        foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
            if (c.GetType().Assembly != typeof(GameObject).Assembly) Fill(c);
    }

    // ---------------------------------------------------------------- prefabs

    static GameObject damageText, animatedImage, healthBar, powerIndicator, bulletPrefab, healBulletPrefab, tidePrefab,
        damageHitbox, healingHitbox, enemyBulletPrefab, puppetPrefab, equipmentPrefab, runicPrefab, runePrefab,
        mineOnGrid, kindMark, shockWave, runicsDisplay, spoilsItem, runesItem, runicItem, equipmentItem, card, bonusCard;
    /// <summary>
    /// Every prefab made through Keep. Build clears it so that a rebuild, as Play.Start does after
    /// "set", fills only the current prefabs.
    /// </summary>
    static readonly List<GameObject> prefabs = new List<GameObject>();

    static GameObject Keep(GameObject g) {
        prefabs.Add(g);
        return g;
    }

    /// <summary>
    /// The Holder child is made before the textDisplay component is added.
    /// </summary>
    static void TextFrame(GameObject g) {
        g.AddComponent<Image>();
        At(g, "Holder");
        g.AddComponent<textDisplay>();
    }

    /// <summary>
    /// powersIndicateImage holds the power prefab, so powerIndicator must be built before any
    /// health bar; Prefabs and the XP bar respect this.
    /// </summary>
    static void HealthBar(GameObject g) {
        healthBarManager h = g.AddComponent<healthBarManager>();
        h.healthBarBG = Ui<Image>("healthBarBG", g);
        h.healthBar = Ui<Image>("healthBar", g);
        h.powersIndicator = Ui("powersIndicator", g);
        h.powersIndicateImage = powerIndicator;
    }

    /// <summary>
    /// The stat icons are set by field name through reflection. A renamed field would make GetField
    /// return null and throw here.
    /// </summary>
    static void RunicsDisplay(GameObject g) {
        At(g, "Holder");
        runicDisplayManager d = g.AddComponent<runicDisplayManager>();
        // The stat icons are icons of their own.
        foreach (string f in new[] { "attackAsIcon", "defenceAsIcon", "attackSpeedAsIcon", "RangeAsIcon", "CritChanceAsIcon", "CritFactorAsIcon" })
            typeof(runicDisplayManager).GetField(f).SetValue(d, Ui<iconManager>(f, g).gameObject);
    }

    /// <summary>
    /// The prefab is kept under its name only. The bullet and tide prefabs are passed to
    /// Host.Prefab again with an otherPrefabs path.
    /// </summary>
    static T Bullet<T>(string name, float radius) where T : abstractBullet {
        GameObject g = Keep(Prefab(name));
        g.AddComponent<MeshRenderer>();
        Ball(g, radius);
        T b = g.AddComponent<T>();
        b.bulletImage = Ui<Image>("bulletImage", g);
        return b;
    }

    /// <summary>
    /// The sphere radius is always 0.5 and the image child is a SpriteRenderer; the same method
    /// serves the damage hitbox, the healing hitbox and the shock wave.
    /// </summary>
    static GameObject HitBox<T>(string name) where T : Component {
        GameObject g = Keep(Prefab(name));
        g.AddComponent<MeshRenderer>();
        Go("image", g).AddComponent<SpriteRenderer>();
        Ball(g, 0.5f);
        g.AddComponent<T>();
        return g;
    }

    // A piece on the board (runic, puppet, rune, equipment): its icon, its image, a collider for the mouse.
    static GameObject Piece(string name, string tag = "Untagged") {
        GameObject g = Keep(Prefab(name));
        g.tag = tag;
        // A 1×1 trigger at the piece's scale; the equipment's scale of 2 makes its box 2×2 in the
        // world.
        Box(g, 1, 1, true);
        Go("iconImage", g).AddComponent<SpriteRenderer>();
        Go("objectImage", g).AddComponent<SpriteRenderer>();
        return g;
    }

    /// <summary>
    /// The two images are found by the names Piece just gave them and stored on the
    /// placeableObject.
    /// </summary>
    static T Piece<T>(string name, string tag = "Untagged") where T : placeableObject {
        GameObject g = Piece(name, tag);
        T p = g.AddComponent<T>();
        p.iconImage = g.transform.Find("iconImage").gameObject;
        p.objectImage = g.transform.Find("objectImage").gameObject;
        return p;
    }

    /// <summary>
    /// Stores damageText, the bullets, the tide, damageHitbox, equipmentPrefab and two copies of
    /// healthBar, so Prefabs must call it after all of these exist.
    /// </summary>
    static GameObject RunicPrefab() {
        runic r = Piece<runic>("runic", "FriendlyCreature");
        GameObject g = r.gameObject;
        r.frame = Go("frame", g);
        r.frame.AddComponent<SpriteRenderer>();
        r.rangeIndicator = Go("rangeIndicator", g);
        r.rangeIndicator.AddComponent<SpriteRenderer>();
        // Starts hidden.
        r.rangeIndicator.SetActive(false);
        r.healthBar = Copy(healthBar, g, "healthBar");
        r.ManaBar = Copy(healthBar, g, "ManaBar");
        r.resurrectTimer = Tmp("resurrectTimer", g);
        // correctScaleHolder is a private instance field, so it can only be set through reflection
        // with NonPublic.
        typeof(runic).GetField("correctScaleHolder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(r, Go("correctScaleHolder", g));
        r.damageText = damageText;
        r.bullet = bulletPrefab;
        r.healBullet = healBulletPrefab;
        r.targetlessBullet = tidePrefab;
        r.damageHitbox = damageHitbox;
        r.equipment = equipmentPrefab;
        return g;
    }

    /// <summary>
    /// Each enemy gets its own enemyData named after the prefab. For example, Golem passes health
    /// 20, speed 0.5 and population 5, and isBoss adds scale 2, attack 3, soul drop 10 and cash
    /// multiplier 5.
    /// </summary>
    static GameObject EnemyPrefab(string name, float health = 1, float speed = 1, float range = 0, bool isBoss = false, int population = 1) {
        GameObject g = Keep(Prefab(name));
        g.tag = "Enemy";
        Box(g, 1, 1, true);
        Enemy e = g.AddComponent<Enemy>();
        e.enemyImage = Go("enemyImage", g).AddComponent<SpriteRenderer>();
        e.halo = Go("halo", g);
        e.halo.AddComponent<MeshRenderer>();
        Ball(e.halo, 0.5f);
        // The halo starts off.
        e.halo.SetActive(false);
        e.damageText = damageText;
        e.animatedimage = animatedImage;
        e.healthBar = healthBar;
        e.enemyBullet = enemyBulletPrefab;
        enemyData d = ScriptableObject.CreateInstance<enemyData>();
        d.name = name;
        d.healthMult = health;
        d.speedMult = speed;
        d.range = range;
        d.isBoss = isBoss;
        d.population = population;
        if (isBoss) { d.scaleMult = 2; d.attackMult = 3; d.soulDrop = 10; d.givenCashMult = 5; }
        e.enemydata = d;
        return g;
    }

    /// <summary>
    /// Needs mineOnGrid and kindMark already built. The solid collider is cell by cell (3.5 × 3.5),
    /// which is what the mouse hits on a cell.
    /// </summary>
    static GameObject Grid<T>(string name, specialGridType type = specialGridType.none, bool special = false, bool canPlace = true) where T : baseGrid {
        GameObject g = Keep(Prefab(name));
        g.AddComponent<MeshRenderer>();
        Box(g, cell, cell);
        GameObject c = At(g, "Canvas");
        c.AddComponent<Canvas>();
        T b = g.AddComponent<T>();
        b.gridWidght = b.girdHeight = cell;
        b.specialGridType = type;
        b.canPlace = canPlace;
        b.mineOnGrid = mineOnGrid;
        b.appliedKindMark = kindMark;
        b.hoveredFrame = Ui<textDisplay>("hoveredFrame", c);
        // The hover frame starts hidden.
        b.hoveredFrame.gameObject.SetActive(false);
        // Special cells are made neither valid nor friendly; canPlace false additionally marks
        // refresh, upgrade, craft button and result.
        if (special) b.isValidGrid = b.isFriendlyGrid = false;
        return g;
    }

    // Every skill class is a prefab under skillsPrefab/<class name>, the id runicData.skillName holds.
    static void Skills() {
        // Only concrete subclasses of skill, each a Resources prefab at skillsPrefab/<its class
        // name>.
        foreach (Type t in typeof(skill).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(skill)) && !t.IsAbstract)) {
            GameObject g = Keep(Prefab(t.Name, false, "skillsPrefab/" + t.Name));
            // Only SummonSkeleton gets the puppet prefab, which is why Prefabs builds the puppet
            // before calling Skills.
            if (g.AddComponent(t) is SummonSkeleton s) s.puppet = puppetPrefab;
        }
    }

    /// <summary>
    /// A UI prefab with an Image and the item component, kept for FillAll.
    /// </summary>
    static GameObject Item<T>(string name) where T : Component {
        GameObject g = Keep(Prefab(name, true));
        g.AddComponent<Image>();
        g.AddComponent<T>();
        return g;
    }

    static void Prefabs() {
        GameObject icon = Keep(Prefab("icon", true, "UIResources/icon"));
        icon.AddComponent<Image>();
        icon.AddComponent<iconManager>();
        TextFrame(Keep(Prefab("TextDisplay", true, "UIResources/displays/TextDisplay")));
        TextFrame(Keep(Prefab("SmallTextDisplay", true, "UIResources/displays/SmallTextDisplay")));
        runicsDisplay = Keep(Prefab("RunicsDisplay", true, "UIResources/displays/RunicsDisplay"));
        RunicsDisplay(runicsDisplay);

        // Built before healthBar, which stores it.
        powerIndicator = Keep(Prefab("power", true));
        powerIndicator.AddComponent<Image>();
        Tmp("stacks", powerIndicator);
        damageText = Keep(Prefab("damageText", true));
        damageText.AddComponent<Canvas>();
        animatedText at = damageText.AddComponent<animatedText>();
        at.amountText = Ui("amountText", damageText);
        at.amountText.AddComponent<TextMeshProUGUI>();
        at.amountText.AddComponent<Animation>();
        animatedImage = Keep(Prefab("animatedImage", true));
        animatedImage ai = animatedImage.AddComponent<animatedImage>();
        ai.display = Ui<Image>("display", animatedImage);
        ai.display.gameObject.AddComponent<Animation>();
        healthBar = Keep(Prefab("healthBar", true));
        HealthBar(healthBar);
        mineOnGrid = Keep(Prefab("mineOnGrid"));
        Go("gem", mineOnGrid).AddComponent<SpriteRenderer>();
        kindMark = Keep(Prefab("appliedKindMark"));
        Go("mark", kindMark).AddComponent<SpriteRenderer>();

        damageHitbox = HitBox<damageHitBox>("damageHitbox");
        healingHitbox = HitBox<healingHitBox>("healingHitBox");
        shockWave = HitBox<damageHitBox>("planBShockWave");
        bullet b = Bullet<bullet>("bullet", 0.3f);
        b.explodeHitbox = damageHitbox;
        b.bounceRange = Go("bounceRange", b.gameObject);
        b.trail = Go("trail", b.gameObject).AddComponent<TrailRenderer>();
        b.bulletEffectImage = Keep(Prefab("bulletEffectImage"));
        Go("image", b.bulletEffectImage).AddComponent<SpriteRenderer>();
        // Registered a second time with a Resources path, and that returned object is what runics
        // and the orb store.
        bulletPrefab = Host.Prefab(b.gameObject, "otherPrefabs/bullet");
        healBullet hb = Bullet<healBullet>("healBullet", 0.3f);
        hb.healingHitBox = healingHitbox;
        hb.trail = Go("trail", hb.gameObject).AddComponent<TrailRenderer>();
        // Unlike bullet and tide, the heal bullet gets no Resources path.
        healBulletPrefab = hb.gameObject;
        targetlessBullet tb = Bullet<targetlessBullet>("tide", 0.5f);
        tb.explodeHitbox = damageHitbox;
        tidePrefab = Host.Prefab(tb.gameObject, "otherPrefabs/tide");
        enemyBullet eb = Bullet<enemyBullet>("enemyBullet", 0.3f);
        // The enemy bullet's effect is created directly, as a red bulletEffect.
        eb.bulleteffect = new bulletEffect(Color.red);
        enemyBulletPrefab = eb.gameObject;

        // The puppet is a Resources prefab; its component is added after the path registration.
        puppetPrefab = Host.Prefab(Piece("Puppet", "FriendlyCreature"), "otherPrefabs/Puppet");
        puppet pu = puppetPrefab.AddComponent<puppet>();
        pu.healthBar = healthBar;
        pu.puppetSprite = puppetPrefab.transform.Find("objectImage").GetComponent<SpriteRenderer>();

        abstractEquipment eq = Piece<abstractEquipment>("equipment");
        // Drawn over the cell it lies on (a crafted one lies on the result cell), so it is what the mouse finds there.
        eq.GetComponent<BoxCollider>().center = new Vector3(0, 0, -0.05f);
        // Scaling by 2 makes the 1×1 trigger box a 2×2 square in the world.
        eq.transform.localScale = new Vector3(2, 2, 1);
        eq.equipmentSprite = eq.objectImage.GetComponent<SpriteRenderer>();
        eq.hoveredFrame = Ui<textDisplay>("hoveredFrame", At(eq.gameObject, "Canvas"));
        eq.hoveredFrame.transform.parent.gameObject.AddComponent<Canvas>();
        equipmentPrefab = eq.gameObject;
        runePrefab = Piece<rune>("rune").gameObject;
        // Built after the equipment prefab and the bullets, which it stores.
        runicPrefab = RunicPrefab();
        Skills();

        spoilsItem = Item<spoilItem>("spoilItem");
        runesItem = Item<runeItem>("runeItem");
        runicItem = Item<runicItem>("runicItem");
        equipmentItem = Item<equipmentItem>("equipmentItem");
        card = Item<cardManager>("card");
        bonusCard = Item<abstractBonusCard>("bonusCard");
        // A hidden copy of the runics display inside the bonus card, so runicsDisplay must be
        // built first.
        bonusCard.GetComponent<abstractBonusCard>().HoveredFrame = Copy(runicsDisplay, bonusCard, "HoveredFrame");
        bonusCard.GetComponent<abstractBonusCard>().HoveredFrame.SetActive(false);
    }

    // The enemies of the waves (the tutorial's waves use indexes 0-4), then the boss; their names
    // are their keys in enemyTextAtlas.
    static GameObject[] Enemies() => new[] {
        EnemyPrefab("Slime"), EnemyPrefab("Goblin", 0.8f, 1.2f), EnemyPrefab("Wolf", 0.7f, 1.6f),
        EnemyPrefab("Skeleton", 0.8f, 1, 2), EnemyPrefab("Orc", 2.5f, 0.6f, 0, false, 2), EnemyPrefab("Bat", 0.5f, 2),
        EnemyPrefab("Golem", 20, 0.5f, 0, true, 5),
    };

    // ---------------------------------------------------------------- the scene

    public static void Build() {
        // Without clearing, FillAll would also walk the prefabs of an earlier Build.
        prefabs.Clear();
        // Prefabs come first because the scene's objects below store them.
        Prefabs();

        // Engine objects the scripts find by name.
        GameObject cam = Go("Main Camera");
        cam.tag = "MainCamera";
        // The camera looks at the z = 0 plane, where cells, pieces and the points Play turns into
        // screen positions lie.
        cam.transform.position = new Vector3(0, 0, -22);
        cam.AddComponent<Camera>().fieldOfView = 90;
        cam.AddComponent<cameraManager>();
        Go("EventSystem").AddComponent<EventSystem>();
        Go("IEnumeratorManager").AddComponent<IEnumeratorManager>();
        Go("coroutineHandler").AddComponent<coroutineHandler>();
        GameObject bg = Go("BG");
        bg.transform.position = new Vector3(0, 0, 1);
        // BG sits at z 1, behind the board.
        bg.AddComponent<MeshRenderer>().material.color = Color.black;

        runicsAtlas theAtlas = Go("atlasManager").AddComponent<runicsAtlas>();
        gameManagerObject = Go("gameManager");
        gameManager gm = gameManagerObject.AddComponent<gameManager>();
        uiManager ui = gameManagerObject.AddComponent<uiManager>();
        waveManager wm = gameManagerObject.AddComponent<waveManager>();
        gameManagerObject.AddComponent<AudioSource>();
        gridMeshCreate mesh = gameManagerObject.AddComponent<gridMeshCreate>();
        player = Go("implicitPlayer");
        playerManager pm = player.AddComponent<playerManager>();

        // The front line that "Battle Front" raises, and the orb of "Flashing Orb"; both start off.
        GameObject line = Go("line1", Go("lineHolder"));
        line.tag = "Front";
        line.transform.position = new Vector3(10.5f, 0, -0.1f);
        // A trigger one unit wide and five cells (17.5) tall, placed at x 10.5, three cells right
        // of the centre.
        Box(line, 1, 5 * cell, true);
        battleFront front = line.AddComponent<battleFront>();
        front.gm = gm;
        front.defenceText = Tmp("defenceText", line);
        // Inactive until the game raises it.
        line.SetActive(false);
        GameObject orb = Go("orb", Go("orbHolder"));
        flashingOrb fo = orb.AddComponent<flashingOrb>();
        fo.gamemanager = gm;
        fo.bullet = bulletPrefab;
        orb.SetActive(false);

        // The board's cells that gridMeshCreate makes: map cells, home, entrances, the shop row and
        // the special cells (sell, refresh, upgrade, crafting, result, craft button).
        mesh.parentTran = Go("grids").transform;
        // These are the prefabs gridMeshCreate clones under the grids object.
        mesh.gridPre = Grid<baseGrid>("grid");
        mesh.homeGrid = Grid<homeGrid>("homeGrid");
        // Tag set on the home cell prefab.
        mesh.homeGrid.tag = "Home";
        homeGrid home = mesh.homeGrid.GetComponent<homeGrid>();
        home.attackOverwhelm = Ui<Image>("attackOverwhelm", At(mesh.homeGrid, "Canvas"));
        home.swIndicate = Ui<Image>("swIndicate", At(mesh.homeGrid, "Canvas"));
        mesh.entrance = Grid<entranceManager>("entrance");
        mesh.shopGrid = Grid<shopGrid>("shopGrid");
        shopGrid sg = mesh.shopGrid.GetComponent<shopGrid>();
        sg.priceText = Tmp("priceText", At(mesh.shopGrid, "Canvas"));
        // The shop cell holds the runic component of the runic prefab.
        sg.runic = runicPrefab.GetComponent<runic>();
        // A special cell that still allows placing, unlike refresh, upgrade and craft button.
        GameObject sell = Grid<sellGrid>("sellGrid", specialGridType.none, true);
        sell.GetComponent<sellGrid>().damageText = damageText;
        GameObject refresh = Grid<baseGrid>("refreshGrid", specialGridType.refreshGrid, true, false);
        Tmp("Text", At(refresh, "Canvas"));
        GameObject upgrade = Grid<baseGrid>("upgradeGrid", specialGridType.upgradeGrid, true, false);
        Ui<Image>("Image", At(upgrade, "Canvas"));
        GameObject craftButton = Grid<baseGrid>("craftGrid", specialGridType.craftGrid, true, false);
        Tmp("Text", At(craftButton, "Canvas"));
        // Six special cells in this order: sell, refresh, upgrade, crafting, result, craft button.
        mesh.specialGrids = new[] { sell, refresh, upgrade, Grid<craftingGrid>("craftingGrid", specialGridType.none, true),
            Grid<resultingGrid>("resultingGrid", specialGridType.none, true, false), craftButton };
        GameObject[] enemies = Enemies();
        // The six wave enemies by index, then the Golem at index 6 as the boss.
        wm.enemy = enemies.Take(6).ToArray();
        wm.bossEnemy = enemies[6];

        // The UI: the menu's canvas and the battle's under one canvas, with the panels over both.
        canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        menuCanvas = Ui("menuCanvas", canvas);
        battleCanvas = Ui("battleCanvas", canvas);
        // Built before Workshop, whose upgrades look their nodes up in tm.allNodes by name.
        GameObject tree = TechTree(pm, theAtlas);
        techtreeManager tm = tree.GetComponent<techtreeManager>();
        inGameWorkShop workshop = Workshop(tm);
        GameObject runes = RunePage();

        gm.gridmeshcreate = mesh;
        gm.wavemanager = wm;
        gm.ui = ui;
        gm.implicitPlayer = player;
        gm.playermanager = pm;
        gm.ingameworkshop = workshop;
        gm.theRedLine = front;
        gm.theAtlas = theAtlas;
        gm.runic = runicPrefab.GetComponent<runic>();
        gm.languageSelect = Ui("languageSelect", canvas);
        // Two language dropdowns; only the settings one at index 1 gets a listener below.
        gm.languageChangingDD = new[] { Ui<Dropdown>("languageDropdown", gm.languageSelect), Ui<Dropdown>("settingsLanguageDropdown", menuCanvas) };
        gm.battleModeToggle = Ui<Toggle>("battleModeToggle", menuCanvas);
        gm.endlessModeToggle = Ui<Toggle>("endlessModeToggle", menuCanvas);
        gm.inBattleMenu = Ui("inBattleMenu", canvas);
        gm.popUpMenu = Ui("popUpMenu", canvas);

        pm.gamemanager = gameManagerObject;
        pm.gm = gm;
        pm.ui = ui;
        pm.ingameworkshop = workshop;
        // Both atlas fields hold the same atlasManager component.
        pm.theAtlas = pm.atlas = theAtlas;
        pm.startRunics = new[] { runicPrefab.GetComponent<runic>() };
        pm.ownedTechTree = tm;
        pm.ownedRunePage = runes.GetComponent<runePage>();
        pm.equipmentObject = equipmentPrefab;
        pm.planBShockWave = shockWave;
        // On, as for a new player; the game turns it off once the tutorial is done.
        (pm.tutorialToggle = Ui<Toggle>("tutorialToggle", menuCanvas)).isOn = true;
        // The card panel, backpack and facilities are built here because playerManager stores
        // them.
        pm.cardPanel = CardPanel("cardPanel", battleCanvas, pm, theAtlas);
        pm.knapsackpanel = Knapsack(battleCanvas);
        pm.baseFacilities = Facilities(pm, gm);

        ui.gm = gameManagerObject;
        ui.menuCanvas = menuCanvas;
        ui.battleCanvas = battleCanvas;
        ui.gamemanager = gm;
        ui.theAtlas = theAtlas;
        ui.techTree = tree;
        ui.techTreeUI = At(canvas, "techTreeUI");
        ui.runePage = runes;
        ui.runeUI = At(canvas, "runeUI");
        ui.shopUI = At(canvas, "shopUI");
        ui.ingameworkshop = workshop.gameObject;
        ui.backpack = pm.knapsackpanel.gameObject;
        // Found by the path Knapsack built with At.
        ui.bpSwitch = ui.backpack.transform.Find("GameObject/BG/Switch").GetComponent<Toggle>();
        ui.runicDisplayer = Ui("runicDisplayer", battleCanvas);
        RunicsDisplay(ui.runicDisplayer);
        // The displayer gets its runicDisplayManager from RunicsDisplay above, and the gameManager
        // reference here.
        ui.runicDisplayer.GetComponent<runicDisplayManager>().gamemanager = gm;
        ui.runeDisplayPanel = Ui("runeDisplayPanel", ui.runeUI);
        runeDisplayManager rdm = ui.runeDisplayPanel.AddComponent<runeDisplayManager>();
        rdm.uimanager = ui;
        rdm.player = pm;
        (rdm.putbackButton = Ui<Button>("putbackButton", ui.runeDisplayPanel)).onClick.AddListener(rdm.putBack);
        (rdm.upgradeButton = Ui<Button>("upgradeButton", ui.runeDisplayPanel)).onClick.AddListener(rdm.upgradeSelectedRune);
        // One item panel serves as both the rune display manager's list and uiManager's owned
        // runes list.
        rdm.runeDisplayPanel = ui.ownedRunesDisplayPanel = ItemPanel("ownedRunes", ui.runeUI);
        // At makes endBattle here, and the next line gets the same object back.
        gm.endGameSpoilsIndicator = ItemPanel("endGameSpoils", At(canvas, "endBattle"));
        ui.endBattle = At(canvas, "endBattle");
        ui.narrator = Ui<narratorManager>("narrator", canvas);
        ui.narrator.player = pm;
        ui.cardQuery = Ui<cardQueryManager>("cardQuery", menuCanvas);
        ui.cardQuery.player = pm;
        ui.cardQuery.owned = CardPanel("owned", ui.cardQuery.gameObject, pm, theAtlas);
        ui.cardQuery.unowned = CardPanel("unowned", ui.cardQuery.gameObject, pm, theAtlas);
        ui.bonusSelectPanel = CardPanel("bonusSelectPanel", battleCanvas, pm, theAtlas).gameObject;
        ui.shopCardPackSelectPanel = CardPanel("shopCardPackSelectPanel", ui.shopUI, pm, theAtlas).gameObject;
        GameObject xpBar = Ui("playerXPBar", battleCanvas);
        HealthBar(xpBar);
        ui.playerXPBar = xpBar.GetComponent<healthBarManager>();
        pm.playerXPBar = xpBar;
        ui.iconHolder = Keep(Prefab("iconHolder", true));
        ui.iconHolder.AddComponent<iconHolder>();
        ui.generalText = Keep(Prefab("generalText", true));
        ui.generalText.AddComponent<TextMeshProUGUI>();
        ui.enemyInfo = Item<enemyInfo>("enemyInfo");
        ui.runicsInfo = Item<runicsInfo>("runicsInfo");
        ui.minimalRunicsInfo = Item<minimalRunicsInfo>("minimalRunicsInfo");
        ui.lootButton = Item<bonusLoot>("lootButton");
        // The loot button's OnToggle binds onClick on each clone's Awake, since the widget is a
        // Button.
        OnToggle.Add(ui.lootButton.AddComponent<Button>(), ui.lootButton.GetComponent<bonusLoot>(), "onCollected");
        ui.achievementPanel = Ui("achievementPanel", canvas);
        Ui<iconHolder>("iconHolder", ui.achievementPanel);
        ui.kindDisplayer = Ui("kindDisplayer", battleCanvas);
        ui.kindSwitch = Ui<Toggle>("Toggle", ui.kindDisplayer);
        ui.kindholder = Ui("holder", ui.kindDisplayer);
        ui.abilityDisplayer = Ui("abilityDisplayer", battleCanvas);
        ui.abilityholder = Ui("holder", ui.abilityDisplayer);
        ui.mineSwitch = Ui<Toggle>("mineSwitch", battleCanvas);
        Ui<Image>("arrowImage", ui.mineSwitch.gameObject);
        // At makes the panel and its holder; the panel is taken back as the holder's parent.
        ui.enemyInfoPanel = At(battleCanvas, "enemyInfoPanel/holder").transform.parent.gameObject;
        ui.runicDeckPanel = At(battleCanvas, "runicDeckPanel/holder").transform.parent.gameObject;
        ui.runicQueryPanel = At(battleCanvas, "runicQueryPanel/holder").transform.parent.gameObject;
        ui.achievementCollectionPanel = At(menuCanvas, "achievementCollectionPanel/holder").transform.parent.gameObject;
        // These three panels are set by field name through reflection, and the within map below
        // places their texts in them.
        foreach (string f in new[] { "timeFlask", "enemyFragment", "runeEnergy" })
            typeof(uiManager).GetField(f).SetValue(ui, At(canvas, f));

        // Where the blank widgets of uiManager go: into their panel, the menu's canvas or the battle's.
        var within = new Dictionary<string, string> {
            ["callSituation"] = "callPanel", ["bonusSelectText"] = "bonusSelect", ["drawPileCounts"] = "drawPileCounter",
            ["DiscardPileCounts"] = "DiscardPileCounter", ["starText"] = "starTotalDisplay", ["mineTexts"] = "mineDisplay",
            ["waveText"] = "waveInfoDisplay", ["waveAttack"] = "waveInfoDisplay", ["waveHealth"] = "waveInfoDisplay",
            ["drawChanceIndicators"] = "OnMapDrawChance", ["drawChanceIndicatorsBonus"] = "BonusPageDrawChance",
            ["mapSelectDisplay"] = "mapSelectPanel", ["runicTierDisplayingText"] = "runicQueryPanel",
            ["timeFlaskText"] = "timeFlask", ["timeFlaskProgressText"] = "timeFlask",
            ["enemyFragmentText"] = "enemyFragment", ["runeEnergyText"] = "runeEnergy", ["runeBuffDisplayPanel"] = "runeUI",
            ["endGameSituation"] = "endBattle", ["endBattleWaveCount"] = "endBattle", ["endBattleScoreIndicate"] = "endBattle",
            ["endgameSpoilCount"] = "endBattle", ["endGameContinue"] = "endBattle",
        };
        // Fields whose blanks go under the menu's canvas; any other field not listed in within
        // goes under the battle's canvas.
        var menu = new HashSet<string>(("menuTexts textGUIs difficultyIndicator spoilLevelIndicator rewardMultIndicator numericalDifficultyIndicator " +
            "RunePageButton readLimitText menuStarsPanel starReqs mapSelectPanel patchVersionDisplay volumeSlider simpleIconToggle " +
            "statsCollectionPanel uiTextsSince35 starTotalDisplay").Split(' '));
        // For example, waveText has the entry waveInfoDisplay. That GameObject field is filled
        // first, into battleCanvas, so waveText's blank becomes its child. starText goes into
        // starTotalDisplay, which lands under menuCanvas.
        Fill(ui, f => within.TryGetValue(f, out string p) ? (GameObject)typeof(uiManager).GetField(p).GetValue(ui)
            : menu.Contains(f) ? menuCanvas : battleCanvas);
        // No placement rule, so their blanks become children of the gameManager and implicitPlayer
        // objects.
        Fill(gm);
        Fill(pm);

        // The listeners the scene gives its settings widgets (mode toggles as one toggle group).
        pm.tutorialToggle.onValueChanged.AddListener(on => pm.toggleTutorialActivation(pm.tutorialToggle));
        // Switching one toggle on turns the other off and calls setGameMode. Switching it off
        // while the other is off turns it back on, so one toggle stays on.
        foreach (var (t, other) in new[] { (gm.battleModeToggle, gm.endlessModeToggle), (gm.endlessModeToggle, gm.battleModeToggle) })
            t.onValueChanged.AddListener(on => { if (on) { other.isOn = false; gm.setGameMode(); } else if (!other.isOn) t.isOn = true; });
        // simpleIconToggle, bonusSelect and volumeSlider are blanks that Fill(ui) made.
        ui.simpleIconToggle.onValueChanged.AddListener(on => gm.toggleSimplifiedIcons(ui.simpleIconToggle));
        ui.bonusSelect.AddComponent<Button>().onClick.AddListener(() => ui.toggleBonusSelect(true));
        ui.volumeSlider.onValueChanged.AddListener(v => gm.shiftVolume(ui.volumeSlider));
        gm.languageChangingDD[1].onValueChanged.AddListener(v => gm.changeLanguage(gm.languageChangingDD[1]));

        // TextMeshPro's dropdown sample; its dropdown with a placeholder starts with nothing chosen.
        GameObject dropdownSample = Ui<DropdownSample>("dropdownSample", canvas).gameObject;
        // Fill skips fields that are already set, so components handled above are not changed.
        // Prefab blanks made here are carried into every clone.
        foreach (GameObject root in prefabs.Concat(new[] { canvas, tree, runes, line, orb }))
            FillAll(root);
        // The auto-purchase toggles of the runic infos call their toggleAutoPurchase.
        OnToggle.Add(ui.runicsInfo.GetComponent<runicsInfo>().autoPurchase, ui.runicsInfo.GetComponent<runicsInfo>(), "toggleAutoPurchase");
        // Like the loot button, the binding happens in each clone's Awake against that clone's own
        // component.
        OnToggle.Add(ui.minimalRunicsInfo.GetComponent<minimalRunicsInfo>().autoPurchase, ui.minimalRunicsInfo.GetComponent<minimalRunicsInfo>(), "toggleAutoPurchase");
        // Found by name, since Fill names each blank after its field.
        dropdownSample.transform.Find("dropdownWithPlaceholder").GetComponent<TMP_Dropdown>().value = -1;
        // The panels that the scene saves closed.
        foreach (GameObject g in new[] { ui.techTreeUI, ui.runeUI, ui.shopUI, ui.timeFlask, ui.enemyFragment, ui.runeEnergy,
            gm.popUpMenu, ui.runicDisplayer, ui.runeDisplayPanel, ui.shopCardPackSelectPanel, ui.cardQuery.gameObject,
            ui.statsCollectionPanel, ui.theShop })
            g.SetActive(false);
    }

    // An item list; its items sit under Viewport/Content of the panel, the scroll view DragGameCommand expects.
    static itemPanel ItemPanel(string name, GameObject parent) {
        // At makes Viewport and Content; contents holds the Content object.
        itemPanel p = Ui<itemPanel>(name, parent);
        p.gameObject.AddComponent<ScrollRect>();
        p.contents = At(p.gameObject, "Viewport/Content");
        p.spoilsItem = spoilsItem;
        p.runesItem = runesItem;
        p.runicitem = runicItem;
        p.equipmentItem = equipmentItem;
        p.placableobject = runicPrefab;
        p.equipment = equipmentPrefab;
        p.rune = runePrefab;
        return p;
    }

    // The backpack: its list under GameObject/ScrollGroup, the toggle of that page, and the switch that slides it open.
    static KnapsackPanel Knapsack(GameObject parent) {
        // The item panel sits under the ScrollGroup, and its Toggle-bearing Switch is what
        // uiManager.bpSwitch later finds.
        KnapsackPanel k = Ui<KnapsackPanel>("backpack", parent);
        k.contentPanel = ItemPanel("Scroll View", At(k.gameObject, "GameObject/ScrollGroup"));
        At(k.gameObject, "GameObject/BG/Switch").AddComponent<Toggle>();
        // The first page of the backpack starts selected.
        At(k.gameObject, "GameObject/Pages/page0").AddComponent<Toggle>().isOn = true;
        At(k.gameObject, "GameObject/BG/Switch/Background/Arrow").AddComponent<Image>();
        k.runicitem = runicItem;
        k.equipmentItem = equipmentItem;
        k.placableobject = runicPrefab;
        k.equipment = equipmentPrefab;
        return k;
    }

    /// <summary>
    /// Used for the in-battle card panel, the card query lists, bonus selection and the shop card
    /// pack panel; each gets the same prefabs.
    /// </summary>
    static cardPanelManager CardPanel(string name, GameObject parent, playerManager pm, runicsAtlas theAtlas) {
        cardPanelManager c = Ui<cardPanelManager>(name, parent);
        c.cardHolder = Ui("cardHolder", c.gameObject);
        c.player = pm;
        c.theAtlas = theAtlas;
        c.runic = runicPrefab;
        c.card = card;
        c.bonusCard = bonusCard;
        return c;
    }

    // The base's facilities in the shop: the generator, the chest, the soul well and the five mines
    // (their ids are their keys in goodsTextAtlas), and the card pack sold for stars.
    static List<shopFacility> Facilities(playerManager pm, gameManager gm) {
        // The first call to At on shopUI creates it; Build later takes the same object back for
        // uiManager.shopUI.
        GameObject shop = At(canvas, "shopUI");
        GameObject items = Ui("shopItemPanel", shop);
        ItemPanel("items", items);
        items.SetActive(false);
        var list = new List<shopFacility>();
        // Per facility index: 0 is the generator (-1), 1 the chest (-1), 2 the soul well (-2), and
        // indexes 3 to 7 are mines of type 0 to 4.
        int[] mineTypes = { -1, -1, -2, 0, 1, 2, 3, 4 };
        string[] ids = { "Generator", "Chest", "SoulWell", "Mine" };
        for (int i = 0; i < 8; i++) {
            shopFacility f = Ui<shopFacility>("facility" + i, shop);
            // Indexes 3 to 7 all take "Mine".
            f.id = ids[Math.Min(i, 3)];
            f.isGenerator = i == 0;
            f.mineType = mineTypes[i];
            f.maxLevel = 10;
            // Generator: 1000 charges, 20 per requirement, xAmount 1; the others get 100, 10 and
            // 100. Only the chest (index 1) has a spoil quantity of 1.
            f.maxCharges = f.isGenerator ? 1000 : 100;
            f.chargesReq = f.isGenerator ? 20 : 10;
            f.xAmount = f.isGenerator ? 1 : 100;
            f.spoilQuantity = i == 1 ? 1 : 0;
            f.player = pm;
            f.gamemanager = gm;
            f.shopItemPanel = items;
            list.Add(f);
        }
        cardPackShopGood pack = Ui<cardPackShopGood>("cardPack", shop);
        pack.player = pm;
        pack.gamemanager = gm;
        pack.shopItemPanel = items;
        // Their buttons: collect (or buy) and upgrade.
        foreach (abstractShopGood g in list.Append<abstractShopGood>(pack)) {
            (g.purchaseButton1 = Ui<Button>("purchaseButton1", g.gameObject)).onClick.AddListener(() => g.onPurchased(0));
            (g.purchaseButton2 = Ui<Button>("purchaseButton2", g.gameObject)).onClick.AddListener(() => g.onPurchased(1));
        }
        return list;
    }

    // The six upgrades of the in-battle workshop, in the order inGameWorkShop reads them, each
    // with the tech node that raises its base level.
    static inGameWorkShop Workshop(techtreeManager tree) {
        // Made under battleCanvas; the array holds exactly six items, in the order of the node
        // names.
        inGameWorkShop ws = Ui<inGameWorkShop>("inGameWorkShop", battleCanvas);
        // Each upgrade object is named without the "WS" prefix, for example "attack" from
        // "WSattack".
        string[] nodes = { "WSattack", "WSattackspeed", "WShealth", "WSarmor", "WSCashPW", "WSSoulPW" };
        ws.upgradeItems = new upgradeItem[6];
        for (int i = 0; i < 6; i++) {
            upgradeItem u = Ui<upgradeItem>(nodes[i].Substring(2), ws.gameObject);
            // First throws if the tree has no node of that name, so the tree must be built before
            // this.
            u.correspondingNode = tree.allNodes.First(n => n.name == nodes[i]);
            // What the scene holds until upgrades.xlsx is read: one free level.
            u.cashrequired = new float[2];
            u.stat = new float[2];
            // Only the last two, cash and soul per wave, get an empty postFix.
            if (i >= 4) u.postFix = "";
            ws.upgradeItems[i] = u;
        }
        return ws;
    }

    // The rune page and its fourteen slots: three open, and one more per level of "world" (11).
    static GameObject RunePage() {
        GameObject g = Go("runePage");
        runePage page = g.AddComponent<runePage>();
        page.allRuneSlots = new runeSlot[14];
        for (int i = 0; i < 14; i++) {
            runeSlot s = Go("slot" + i, g).AddComponent<runeSlot>();
            // Two rows of seven slots, 4 apart: slot 0 at (-14, 4), slot 6 at (10, 4), slot 7 at
            // (-14, -4), slot 13 at (10, -4).
            s.transform.position = new Vector3(-14 + 4 * (i % 7), 4 - 8 * (i / 7), 0);
            s.page = page;
            s.gameObject.AddComponent<SpriteRenderer>();
            page.allRuneSlots[i] = s;
        }
        // The rune page starts inactive.
        g.SetActive(false);
        return g;
    }

    // ---------------------------------------------------------------- the tech tree

    static abstractNode Node(Type t, string name, GameObject tree, Vector3 at, string id = null) {
        // A 2×2 solid collider takes the mouse; the node's image sits under a "visible" sprite.
        GameObject g = Go(name, tree);
        g.transform.position = at;
        Box(g, 2, 2);
        Go("image", Go("visible", g).AddComponent<SpriteRenderer>().gameObject).AddComponent<SpriteRenderer>();
        abstractNode n = (abstractNode)g.AddComponent(t);
        // nodeID is only set when an id is given, so chain nodes keep whatever the node class
        // gives.
        if (id != null) n.nodeID = id;
        // The empty arrays let Link append to them.
        n.prevNodes = new abstractNode[0];
        n.Nexts = new abstractNode[0];
        n.connects = new GameObject[0];
        return n;
    }

    static void Link(abstractNode from, abstractNode to) {
        // Links both ways, and a connector object named "line to <node>" is added under the parent
        // node.
        to.prevNodes = to.prevNodes.Append(from).ToArray();
        from.Nexts = from.Nexts.Append(to).ToArray();
        GameObject c = Go("line to " + to.name, from.gameObject);
        Go("sprite", c).AddComponent<SpriteRenderer>();
        from.connects = from.connects.Append(c).ToArray();
    }

    // The tree: chains of nodes, each unlocking the next, and for every kind a group (sub-root) named
    // by its kind id with its upgrades. The order of allNodes is the save layout.
    static GameObject TechTree(playerManager pm, runicsAtlas theAtlas) {
        techTree = Go("techTree");
        techtreeManager tm = techTree.AddComponent<techtreeManager>();
        tm.player = pm;
        // Makes techTreeUI under the canvas; Build later gets the same object back with At.
        GameObject display = Ui("nodeDisplay", At(canvas, "techTreeUI"));
        nodeDisplayManager nd = display.AddComponent<nodeDisplayManager>();
        nd.priceIndicator = Ui("priceIndicator", display);
        Tmp("PriceIcon", nd.priceIndicator);
        Tmp("Price", nd.priceIndicator);
        nd.UpgradeButton = Ui<Button>("UpgradeButton", display);
        Tmp("UpgradeText", nd.UpgradeButton.gameObject);
        // The upgrade button calls the display manager's upgradeSelectedNode.
        nd.UpgradeButton.onClick.AddListener(nd.upgradeSelectedNode);
        tm.techTreeDisplay = display;

        string[][] chains = {
            new[] { "origin", "climb" }, new[] { "growth", "gigantic", "responsibility", "hidden" },
            new[] { "explore", "force", "forge", "refine", "robust" },
            new[] { "infrastructure", "infrastructureII", "infrastructureIII", "infrastructureIV" },
            new[] { "light", "bright", "astral", "arise" }, new[] { "recycle", "greed" }, new[] { "knowledge", "ghost" },
            new[] { "runeUnlock", "relax", "world", "worldStar" }, new[] { "flow", "flight" },
            new[] { "destruction", "mentalFlow", "preparation" },
            new[] { "WSattack" }, new[] { "WSattackspeed" }, new[] { "WShealth" }, new[] { "WSarmor" },
            new[] { "WSCashPW" }, new[] { "WSSoulPW" },
        };
        Assembly game = typeof(abstractNode).Assembly;
        int row = 0;
        foreach (string[] chain in chains) {
            abstractNode prev = null;
            for (int i = 0; i < chain.Length; i++) {
                // Each node's class is the type named like the node. Its position is x = 3 ×
                // (index + 1) and y = 19 − 2.5 × row, so "forge" (row 2, index 2) sits at (9, 14).
                abstractNode n = Node(game.GetType(chain[i]), chain[i], techTree, new Vector3(3 * (i + 1), 19 - 2.5f * row, 0));
                if (prev != null) Link(prev, n);
                // allNodes gets the chains in order, then each kind's group followed by its
                // descendants.
                tm.allNodes.Add(n);
                prev = n;
            }
            row++;
        }
        // First throws if a node is missing, so renaming a chain entry breaks these assignments.
        abstractNode Named(string name) => tm.allNodes.First(n => n.name == name);
        tm.runeUnlockedNode = Named("runeUnlock");
        tm.timeFlaskUnlockedNode = Named("flow");
        tm.shardsUnlockedNode = Named("destruction");
        tm.hastePerKindNode = Named("mentalFlow");
        tm.worldStarNode = Named("worldStar");

        // Kind groups: those with classes of their own, and the others built of the neutral ones
        // (texts "neutral1", "neutral2", "neutralCoolDown" unless the kind has its own).
        string[] kinds = { "Assassin", "Craftman", "Hunter", "Judger", "Knight", "Mage", "Ocean", "Priest", "Warlock", "Warrior",
            "Beast", "Transcendence", "Dark", "Demon", "Dragon", "Elemental", "Human", "Mech", "Undead" };
        Type[] neutral = { typeof(neutralDec1), typeof(neutralDec2), typeof(neutralCoolDown) };
        string[] neutralIds = { "neutral1", "neutral2", "neutralCoolDown" };
        row = 0;
        foreach (string kind in kinds) {
            // Knight's group class is knightSubNode; any kind without a class of its own gets
            // neutralSubNode. Groups stand in a column at x −3, one row each.
            Type group = game.GetType(kind == "Knight" ? "knightSubNode" : kind + "SubNode") ?? typeof(neutralSubNode);
            // The group's id is the kind followed by 0, for example "Mage0".
            subRootNode s = (subRootNode)Node(group, kind, techTree, new Vector3(-3, 19 - 2.5f * row, 0), kind + "0");
            tm.allNodes.Add(s);
            var decs = new List<abstractNode>();
            for (int i = 1; i <= 3; i++) {
                // A kind's own Dec class is used if it exists. Otherwise only neutral groups get
                // the neutral class, and a kind with its own group but no Dec class for that index
                // skips it.
                Type t = game.GetType(kind + "Dec" + i) ?? (group == typeof(neutralSubNode) ? neutral[i - 1] : null);
                if (t == null) continue;
                // Beast and Transcendence get ids such as "Beast2"; every other kind gets the
                // neutral id by index, for example "neutral2" for its second descendant.
                string id = kind == "Beast" || kind == "Transcendence" ? kind + i : neutralIds[i - 1];
                // Descendants stand left of their group, at x −6, −9 and −12.
                abstractNode d = Node(t, kind + i, techTree, new Vector3(-3 - 3 * i, 19 - 2.5f * row, 0), id);
                Link(s, d);
                decs.Add(d);
                tm.allNodes.Add(d);
            }
            s.descendantNodes = decs.ToArray();
            row++;
        }
        // Groups and descendants get the atlas along with the chain nodes.
        foreach (abstractNode n in tm.allNodes) n.atlas = theAtlas;
        return techTree;
    }
}

// A prefab toggle's or button's listener as the inspector holds it: a clone's widget calls the method of the
// clone's own component.
public class OnToggle : MonoBehaviour {
    /// <summary>
    /// The toggle or button whose event calls the method.
    /// </summary>
    public Selectable widget;
    public MonoBehaviour target;
    public string method;

    /// <summary>
    /// The component goes on the target's own object, so when a prefab is instantiated the clone's
    /// references point to the clone's widget and component.
    /// </summary>
    public static void Add(Selectable t, MonoBehaviour target, string method) {
        OnToggle o = target.gameObject.AddComponent<OnToggle>();
        o.widget = t;
        o.target = target;
        o.method = method;
    }

    /// <summary>
    /// A public method with no parameters, looked up by name on the target's runtime type.
    /// </summary>
    void Call() => target.GetType().GetMethod(method).Invoke(target, null);

    /// <summary>
    /// The Toggle's new value is ignored. Any widget that is not a Toggle is taken as a Button, so
    /// another Selectable would throw on the cast.
    /// </summary>
    void Awake() {
        if (widget is Toggle t) t.onValueChanged.AddListener(on => Call());
        else ((Button)widget).onClick.AddListener(Call);
    }
}
