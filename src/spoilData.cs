/*
 * Describes one spoil: its kind, quantity, image and texts from runicsAtlas, keyed by the kind's
 * enum name. byDefaultQuantity derives a quantity from the kind's default and spoilLevel. isInPool
 * decides whether the kind is available to the player, and variation maps mine kinds to a crystal
 * kind.
 */
using UnityEngine;

public class spoilData : ScriptableObject, visible
{
    public string spoilID = "";

    public float quantity;
    public spoilKind spoilKind;
    public Sprite spoilItemImage;
    public Color spoilImageColor = Color.white;
    public description spoilDescriptions;
    public float defaultQuantity;
    public int spoilLevel = 0;

    public spoilData(spoilKind kind, float quantity, Color imageColor)
    {
        this.spoilKind = kind;
        this.quantity = quantity;
        this.spoilImageColor = imageColor;

        // The enum name also serves as the key into spoilsTextAtlas and as the file name under
        // spoilImages.
        spoilID = System.Enum.GetName(typeof(spoilKind), this.spoilKind);
        reloadDescriptions();

        // Base amounts before level scaling: soul 20, rune energy 100, enemy shard 4, any mine 10,
        // anything else 1. The mine test relies on mine1 to mine5 being consecutive in the enum.
        if (this.spoilKind == spoilKind.soul) { defaultQuantity = 20; }
        else if (this.spoilKind == spoilKind.runeEnergy) { defaultQuantity = 100; }
        else if (this.spoilKind == spoilKind.enemyShard) { defaultQuantity = 4; }
        else if (this.spoilKind >= spoilKind.mine1 && this.spoilKind <= spoilKind.mine5) { defaultQuantity = 10; }
        else { defaultQuantity = 1; }
    }

    /// <summary>
    /// Uses a white image colour by default.
    /// </summary>
    public spoilData(spoilKind kind, float quantity) : this(kind, quantity, Color.white) { }

    public void reloadDescriptions()
    {
        spoilDescriptions = (description)runicsAtlas.spoilsTextAtlas[spoilID];
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject iconImage = Instantiate(Resources.Load("UIResources/icon") as GameObject, targetPosition, Quaternion.identity, parent);
        iconImage.GetComponent<iconManager>().setIconInfo(this);
        return iconImage;
    }

    public Sprite getSpoilSprite()
    {
        // Loaded once from Resources and then cached in spoilItemImage.
        if (spoilItemImage == null)
        {
            spoilItemImage = Resources.Load("spoilImages/" + spoilID, typeof(Sprite)) as Sprite;
        }

        return spoilItemImage;
    }

    /// <summary>
    /// Level 0 or less gives 80 % of the default, level 1 gives the default, and higher levels add
    /// 20 % per level above 1, so soul at level 3 gives 20 × 1.4 = 28. A default of 1 stays 1 above
    /// level 1.
    /// </summary>
    public void byDefaultQuantity()
    {
        if (spoilLevel <= 0)
        { 
            quantity = defaultQuantity * 0.8f;
        }
        else if (spoilLevel == 1)
        {
            quantity = defaultQuantity;
        }
        else {
            if (defaultQuantity == 1)
            {
                quantity = 1;
            }
            else
            {
                quantity = (defaultQuantity * (1 + (spoilLevel - 1) * 0.2f));
            }
        }
    }

    public bool isInPool(playerManager player, bool canIncludeSoul = true)
    {

        // Mine N is available only at mining ability N or more. Other kinds depend on the player's
        // unlock flags, and unlisted kinds are never in the pool.
        if (spoilKind == spoilKind.soul) { return canIncludeSoul; }
        else if (spoilKind == spoilKind.mine1) { return player.getMiningAbility() >= 1; }
        else if (spoilKind == spoilKind.mine2) { return player.getMiningAbility() >= 2; }
        else if (spoilKind == spoilKind.mine3) { return player.getMiningAbility() >= 3; }
        else if (spoilKind == spoilKind.mine4) { return player.getMiningAbility() >= 4; }
        else if (spoilKind == spoilKind.mine5) { return player.getMiningAbility() >= 5; }
        else if (spoilKind == spoilKind.runeEnergy) { return player.unlockedRunes; }
        else if (spoilKind == spoilKind.enemyShard) { return player.unlockedShards; }
        else if (spoilKind == spoilKind.timeFlask) { return player.unlockedTimeFlask; }
        else { return false; }

    }

    public spoilData variation()
    {

        // Builds a new spoil whose kind is the crystal kind named after this kind's integer value,
        // with quantity 0 and the quality colour at that value − 1. Other kinds return this same
        // object.
        if (spoilKind >= spoilKind.mine1 && spoilKind<= spoilKind.mine5) {
            return new spoilData((spoilKind)System.Enum.Parse(typeof(spoilKind), "crystal" + ((int)spoilKind).ToString()), 0,runic.qualityColors[(int)spoilKind - 1]);
        }
        else {
            return this;
        }
    }
}
