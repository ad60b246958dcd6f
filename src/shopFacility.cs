/*
 * A shop facility that adds levels, charges and upgrades to the shop item. Collecting (purchase
 * type 0) either opens a spoil chest when spoilQuantity is set, or pays souls or a mine resource
 * scaled by level and stored charges. Upgrading (type 1) spends souls or a crystal price list,
 * raises the level and adjusts prices, spoils and charge requirements. Generators pass each full
 * chargesReq worth of charges to every non-generator facility of the player, and every purchase
 * ends with a save.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class shopFacility : abstractShopGood
{
    /// <summary>
    /// -1 means no mine payout, -2 pays souls, and 0 to 4 pay the matching mine resource.
    /// </summary>
    public int mineType = -1;
    public int level;
    public int maxLevel;
    /// <summary>
    /// The base mine output per charge before calcMineGained applies level scaling.
    /// </summary>
    public int xAmount;
    public int charges;
    public int chargesReq = 0;
    public int maxCharges;
    /// <summary>
    /// One crystal price per quality type; a zero entry means that type isn't charged.
    /// </summary>
    public int [] upgradeCrystalPrices = new int[5];
    public float upgradeSoulMult = 1.3f;
    public TextMeshProUGUI chargeText;
    public TextMeshProUGUI facilityLevelText;
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI descriptionText;
    public string plainDescriptionText;
    public string id;
    public bool isGenerator = false;
    /// <summary>
    /// A charge icon prefix shared by all facilities, tinted with quality colour 3.
    /// </summary>
    static public string electricText = "<sprite=\"electric\" index=0 color=\"" + runic.qualityColorStrings[3] + "\">";

    private void Start()
    {
        initDescription();
    }

    public void initDescription()
    {
        // id must be a key in goodsTextAtlas; the title is optional, but the simple description is
        // always kept for parseDescriptionText.
        description text = (description)runicsAtlas.goodsTextAtlas[id];
        if(titleText != null)
        {
            titleText.text = text.name;
        }
        plainDescriptionText = text.simple_description;
    }

    public void parseDescriptionText()
    {
        string newText = plainDescriptionText;
        // !REQ! in the text becomes the current charge requirement, so a facility needing 5
        // charges shows 5.
        if (newText.Contains("!REQ!"))
        {
            newText = newText.Replace("!REQ!", chargesReq.ToString());
        }
        if (descriptionText != null)
        {
            descriptionText.text = newText;
        }
    }

    public void collectFacility()
    {
        // Chest facilities spend only chargesReq charges and keep the rest, because they return
        // before the reset at the end.
        if (spoilQuantity != 0)
        {
            shopItemPanel.SetActive(true);
            player.numSpoils = spoilQuantity;
            gamemanager.StartCoroutine(gamemanager.uncover(shopItemPanel.GetComponentInChildren<itemPanel>(), chestSpoilLevel
                , true, null, uncoverContinueButton, true));
            charges -= chargesReq;
            return;
        }
        else if (mineType != -1)
        {
            // Mine facilities pay calcMineGained once per stored charge.
            shopItemPanel.SetActive(true);
            if (mineType == -2)
            {
                // With xAmount 10 at level 2 this is (int)(10 * 2) = 20 per charge, so 3 charges
                // pay 60 souls.
                spoilData soulSpoil = new spoilData(spoilKind.soul, calcMineGained() * charges, Color.white);
                shopItemPanel.GetComponentInChildren<itemPanel>().getItem(soulSpoil);
                player.receiveSpoilContent(soulSpoil);
            }
            else if (mineType >= 0 && mineType < 5)
            {
                // The spoil kind is named mine1 to mine5 for mineType 0 to 4 and is coloured by
                // that quality.
                spoilData mineSpoil = new spoilData((spoilKind)System.Enum.Parse(typeof(spoilKind), "mine" + (mineType + 1).ToString()), calcMineGained() * charges,
                    runic.qualityColors[mineType]);
                shopItemPanel.GetComponentInChildren<itemPanel>().getItem(mineSpoil);
                player.receiveSpoilContent(mineSpoil);
            }
        }
        // Reached by mine facilities and by facilities with neither spoils nor a mine type; both
        // lose every stored charge.
        charges = 0;
    }
    public void increaseUpgradePrices()
    {
        // A soul price of zero marks a crystal-priced facility.
        if(soulRequired == 0)  //those who require crystal as upgrade price
        {
            for(int i = 0; i < upgradeCrystalPrices.Length; i++)
            {
                if(upgradeCrystalPrices[i] != 0)
                {
                    upgradeCrystalPrices[i]++;
                }
            }
            // For non-mine facilities, reaching levels 2, 4, 7 and 11 adds one to the next crystal
            // tier; a zero entry raised this way keeps growing on later upgrades.
            if(mineType < 0)
            {
                if (level == 2)
                {
                    upgradeCrystalPrices[1]++;
                }
                else if (level == 4)
                {
                    upgradeCrystalPrices[2]++;
                }
                else if (level == 7)
                {
                    upgradeCrystalPrices[3]++;
                }
                else if (level == 11)
                {
                    upgradeCrystalPrices[4]++;
                }
            }
        }
        else //those who require souls
        {
            // Soul prices grow geometrically: 1000 at the default 1.3 becomes 1300, then 1690.
            soulRequired *= upgradeSoulMult;
        }
    }

    public void upgradeFacility()
    {
        if (level < maxLevel)
        {
            // level is raised before prices are updated, so the milestone checks see the new
            // level.
            level++;
            increaseUpgradePrices();
            // Generators lower both maxCharges and chargesReq by 2 per level and skip the chest
            // changes.
            if (isGenerator)
            {
                maxCharges -= 2;
                chargesReq -= 2;
                return;
            }
            // Facilities without a mine type gain 3 spoil levels and one spoil per level, and need
            // one charge fewer at each even level.
            if(mineType == -1)
            {
                chestSpoilLevel += 3;
                spoilQuantity += 1;
                if (level %2 == 0)
                {
                    chargesReq -= 1;
                }
            }
        }
        else
        {
            // At max level nothing else changes and a message is printed.
            level = maxLevel;
            print("error: trying to upgrade at max level.");
        }
    }

    public void setLevel(int level)
    {
        // This applies upgrades on top of the current level rather than assigning it, so calling
        // it with 3 on a level-2 facility gives level 5, capped at maxLevel.
        for (int i = 0; i < level; i++)
        {
            upgradeFacility();
        }
    }

    public void setCharges(int amount)
    {
        // A generator hands one charge per full chargesReq to each non-generator facility and
        // keeps the remainder: 7 charges with chargesReq 3 give 2 to each other facility and leave
        // 1.
        if (isGenerator)
        {
            charges = amount;
            if (charges >= chargesReq)
            {
                int extraCharges = charges / chargesReq;
                foreach (shopFacility sf in player.baseFacilities)
                {
                    if (!sf.isGenerator)
                    {
                        sf.gainCharges(extraCharges);
                    }
                }
                charges %= chargesReq;
            }
            return;
        }
        // Other facilities clamp at maxCharges, and any excess is lost.
        charges = Mathf.Min(amount, maxCharges);
    }

    public int getCharges()
    {
        return charges;
    }

    public void gainCharges(int amount)
    {
        // This goes through setCharges, so the cap and the generator hand-off both apply.
        setCharges(charges + amount);
    }

    public override void onPurchased(int purchaseType = 0)
    {
        if (purchaseType == 0)
        {
            collectFacility();
        }
        if (purchaseType == 1)
        {
            // Only one currency is charged: souls when soulRequired is positive, otherwise the
            // crystal price list. The upgrade happens only after the payment check passes.
            if(soulRequired > 0)     //those who require soul as upgrade price
            {
                if (player.canAffordSoul(soulRequired))
                {
                    player.useSoul(soulRequired);
                    upgradeFacility();
                }
            }
            else                    //those who require crystal
            {
                if (player.canAffordCrystal(upgradeCrystalPrices))
                {
                    player.useCrystal(upgradeCrystalPrices);
                    upgradeFacility();
                }
            }
        }
        // Player data is saved after either action, even when nothing was bought.
        player.savePlayerData(false);
    }

    public bool canUpgrade()
    {
        return level < maxLevel;
    }

    public int calcMineGained()
    {
        if (mineType == -2) //明冥石
        {
            // Soul facilities gain half of xAmount per level and others a quarter: xAmount 8 at
            // level 2 gives 16 and 12.
            return (int)(xAmount * (1 + 0.5 * level));
        }
        return (int)(xAmount * (1 + 0.25 * level));
    }

    public override void updateUIs()
    {
        parseDescriptionText();
        // Collect is enabled with enough charges, or for any generator whose output is above zero.
        purchaseButton1.interactable = (charges >= chargesReq) || (isGenerator && xAmount > 0); // generator level is represented by general output in the facility class;
        if (soulRequired == 0)
        {
            purchaseButton2.interactable = canUpgrade() && player.canAffordCrystal(upgradeCrystalPrices);
        }
        else{
            purchaseButton2.interactable = (canUpgrade() && player.canAffordSoul(soulRequired));
        }
        chargeText.text = "";
        if (!isGenerator)
        {
            // Only non-generators show the charge icon before the count.
            chargeText.text += electricText + ": ";
        }
        chargeText.text += charges.ToString() + "/" + maxCharges.ToString();
        facilityLevelText.text = "L" + level.ToString() + "/" + maxLevel.ToString();

        // The collect label shows how many full collections are stored, so 7 charges at 3 each
        // shows (2).
        if (chargesReq != 0)
        {
            purchaseButtonText1.text = runicsAtlas.UITextAtlas[31] + ": ";
            purchaseButtonText1.text += "(" + (getCharges() / chargesReq).ToString() + ")";
        }
        if (!canUpgrade())
        {
            purchaseButtonText2.text = "MAX";
        }
        else if (soulRequired == 0)
        {
            purchaseButtonText2.text = runicsAtlas.UITextAtlas[32] + ": ";
            // Each priced crystal type is listed with its cost and the player's holding in
            // brackets.
            for (int i = 0; i < upgradeCrystalPrices.Length; i++)
            {
                if(upgradeCrystalPrices[i] != 0)
                {
                    purchaseButtonText2.text += "<sprite=\"crystal" + (i + 1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[i] + "\"> " 
                        + upgradeCrystalPrices[i].ToString() 
                        + " (" +
                        player.crystals[i].ToString() + ")  ";
                }
            }
        }
        else
        {
            purchaseButtonText2.text = runicsAtlas.UITextAtlas[32] + ": <sprite=\"soul\" index=0>" + utils.floatToStr(soulRequired, true, true, true, 2);
        }

        if (spoilLevelText != null)
        {
            spoilLevelText.text = "LV" + chestSpoilLevel.ToString();
        }

        if(spoilQuantityText != null)
        {
            // Mine facilities show their per-charge yield instead of a spoil count.
            if (spoilQuantity != 0)
            {
                spoilQuantityText.text = "x" + spoilQuantity.ToString();
            }
            else
            {
                spoilQuantityText.text = "x" + calcMineGained().ToString();
            }
        }
    }
}
