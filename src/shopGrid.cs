/*
 * One shop slot holding a single runic for sale. refreshSlot picks a runic: a deck draw in STS
 * mode, otherwise a random runic of a rolled tier. setItem clones the runic template into the slot
 * and sets its price. Dragging the runic out goes through loseObject, which allows the move only
 * when purchase succeeds.
 */
using UnityEngine;
using TMPro;

public class shopGrid : baseGrid
{
    public runic inSlotItem;
    public runicsAtlas theAtlas;
    public int price;
    public TextMeshProUGUI priceText;
    public runic runic;

    void Awake()
    {
        // The flags are set and the atlas found before base.Awake runs.
        isShopGrid = true;
        isValidGrid = false;
        theAtlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        base.Awake();
    }
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void updatePriceDisplay()
    {
        if (placedObject != null)
        {
            // The price is the tier's base price minus the "Note" relic's xAmount, truncated to an
            // int; with an xAmount of 2.7, a base of 10 becomes 8.
            price = utils.calculatePrice(placedObject.tier);
            relicBonus rb = playermanager.getRelic("Note");
            if (rb != null)
            {
                price -= (int)rb.xAmount;
            }
            priceText.text = "$ " + price.ToString();
        }
        else {
            priceText.text = "--";
        }
    }

    public void setItem(runicData item)
    {
        if (inSlotItem != null)
        {
            Destroy(inSlotItem.gameObject);
        }
        placedObject = null;

        // The shared runic template is set up before cloning, so the clone starts with this id,
        // star and shop flag.
        runic.runicID = item.runicID;
        runic.inShopOrLibrary = true;
        runic.star = item.star;

        inSlotItem = Instantiate(runic, new Vector3(transform.position.x, transform.position.y, -0.2f), Quaternion.identity);
        inSlotItem.transform.localScale = new Vector3(3.2f, 3.2f, 0.1f);
        acceptObject(inSlotItem);
        price = utils.calculatePrice(item.tier);
        relicBonus rb = playermanager.getRelic("Note");
        if (rb != null)
        {
            price-= (int)rb.xAmount;
        }
        priceText.text = "$ " + price.ToString();
        // Auto-purchase runs the runic's simulated mouse-down and end-of-drag right after it is
        // placed.
        if (item.autoPurchase == true)
        {
            runic runicTemp = inSlotItem;
            runicTemp.simulateOnMouseDown();
            runicTemp.simulateEndDragging();
        }
    }

    private void resetItemInfo()
    {
        if (inSlotItem != null)
        {
            // Recomputes the price from tier alone, without the relic discount.
            price = utils.calculatePrice(inSlotItem.tier);
            priceText.text = "$ " + price.ToString();
        }
    }

    public void refreshSlot(runicData r=null)
    {
        if (r == null) {

            // In STS mode the slot takes the next card drawn from the player's deck instead of
            // rolling.
            if (gameManager.isSTSMode)
            {
                setItem(playermanager.playerDeck.drawCard());
                return;
            }
            // The 0-99 roll is turned into a tier using the player's draw chances.
            int tier = utils.decideTier(Random.Range(0, 100), playermanager.drawChance); // 1,2,3,4,5

            // A tier above 5 has no matching list, so the slot is left unchanged.
            if (tier > 5)
            {
                Debug.LogError("error: has tier > 5");
                return;
            }

            // Tiers are 1-based; tier 3 picks uniformly from runicLibraryByTier[2].
            int tierSize = theAtlas.runicLibraryByTier[tier - 1].Count;

            int index = Random.Range(0, tierSize);
            runicData item = theAtlas.runicLibraryByTier[tier - 1][index];
            setItem(item);
        }
        else {
            setItem(r);
        }
    }
    public bool purchase()
    {
        // During the tutorial only the runic the current step asks for can be bought; any other id
        // refuses the purchase, as does too little cash.
        if (!playermanager.doneTutorial) {
            // A match moves the tutorial on before the acquire check, so the step advances even
            // if that check then fails.
            if (!playermanager.canUseCash(price))
            {
                return false;
            }
            // Each listed tutorial state allows one runic id, and state 60 accepts either of two.
            // Any other state or id returns false.
            if (playermanager.tutorialState == 15 && ((runic)placedObject).runicID == "Vanguard")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 16 && ((runic)placedObject).runicID == "FrostElemental")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 20 && ((runic)placedObject).runicID == "Hunter")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 25 && ((runic)placedObject).runicID == "Vanguard")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 32 && ((runic)placedObject).runicID == "Skeleton Archer")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 37 && ((runic)placedObject).runicID == "Engineer")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 46 && ((runic)placedObject).runicID == "Lightning Elemental")
            {
                playermanager.narrativeStep();
            }
            else if (playermanager.tutorialState == 60 && (((runic)placedObject).runicID == "TidalCaller" || ((runic)placedObject).runicID == "Serpant"))
            {
                playermanager.narrativeStep();
            }
            else {
                return false;
            }
        }

        // Outside the tutorial this is the only cash check. acquireRunic runs before useCash, and
        // the price label resets to "--" once the runic is sold.
        if (playermanager.canUseCash(price) && playermanager.checkCanAcquire(inSlotItem))
        {
            playermanager.acquireRunic(inSlotItem);
            playermanager.useCash(price);
            priceText.text = "--";
            return true;
        }
        return false;
    }

    public override bool loseObject(placeableObject po)
    {
        // A failed purchase vetoes the removal, so the runic stays in the slot.
        if (purchase() == false)
        {
            return false;
        }
        // Both references are cleared only when the lost object is the one in the slot, leaving
        // the slot empty for the next refresh.
        if (po.Equals(placedObject))
        {
            placedObject = null;
            inSlotItem = null;
        }
        return true;
    }
}
