/*
 * A card-pack shop item paid in stars instead of souls or crystals; it replaces the base per-frame
 * refresh and purchase with its own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cardPackShopGood : abstractShopGood
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The star cost rises by one for every 16 card bonuses, so 0 to 15 bonuses cost 1 star and
        // 16 to 31 cost 2.
        int requiredStars = (1 + (player.cardsBonuses.Length / 16));
        // Buying also needs at least one available card pack.
        purchaseButton1.interactable = (player.getCurrentStars() >= requiredStars) && gamemanager.getAvaliableCardPack().Count > 0;
        purchaseButtonText1.text = "<sprite=\"star\" index=0>" + requiredStars.ToString();
        if (spoilLevelText != null)
        {
            spoilLevelText.text = "LV" + chestSpoilLevel.ToString();
        }
        if (spoilQuantityText != null)
        {
            spoilQuantityText.text = "x" + spoilQuantity.ToString();
        }
    }

    public override void onPurchased(int purchaseType = 0)
    {
        // Only purchaseType 0 does anything, and it buys one bonus card.
        if (purchaseType == 0)
        {
            player.purchaseBonusCard(1);
        }
    }
}
