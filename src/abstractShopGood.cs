/*
 * A shop item that can be bought with souls or with one crystal of a chosen type. A successful
 * purchase opens the item panel and starts the game manager's uncover coroutine for a chest of
 * spoilQuantity spoils at chestSpoilLevel. Button states and labels are refreshed every frame from
 * the player's balances, and subclasses replace updateUIs and onPurchased with their own pricing.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class abstractShopGood : MonoBehaviour
{
    public GameObject shopItemPanel;
    public playerManager player;
    public gameManager gamemanager;
    public int crystalTypeRequired = 0;
    public int chestSpoilLevel = 20;
    public int spoilQuantity = 10;
    public Button purchaseButton1;
    public TextMeshProUGUI purchaseButtonText1;
    public TextMeshProUGUI purchaseButtonText2;
    public TextMeshProUGUI spoilLevelText;
    public TextMeshProUGUI spoilQuantityText;
    public Button purchaseButton2;
    public Button uncoverContinueButton;

    public float soulRequired = 1000;
    // Start is called before the first frame update
    void Start()
    {
        updateUIs();
    }

    // Update is called once per frame
    void Update()
    {
        updateUIs();
    }

    public virtual void updateUIs()
    {
        // Button 1 is the soul price and button 2 costs one crystal of crystalTypeRequired; the
        // crystal label shows the player's count of that type in brackets.
        purchaseButton1.interactable = player.canAffordSoul(soulRequired);
        purchaseButton2.interactable = player.canAffordCrystal(1, crystalTypeRequired);
        purchaseButtonText1.text = "<sprite=\"soul\" index=0>" + utils.floatToStr(soulRequired, true, true, true, 2);
        purchaseButtonText2.text = "<sprite=\"crystal" + (crystalTypeRequired + 1).ToString() + "\" index=0 color=\"" + runic.qualityColorStrings[crystalTypeRequired]
            + "\"> 1 (" + player.crystals[crystalTypeRequired].ToString() + ")";
        // The spoil labels are optional and are skipped when unassigned.
        if (spoilLevelText != null)
        {
            spoilLevelText.text = "LV" + chestSpoilLevel.ToString();
        }
        if (spoilQuantityText != null)
        {
            spoilQuantityText.text = "x" + spoilQuantity.ToString();
        }
    }

    public virtual void onPurchased(int purchaseType = 0)
    {
        bool purchaseSuccess = false;
        // purchaseType 0 pays in souls and 1 pays in a crystal; any other value pays nothing and
        // opens nothing.
        if (purchaseType == 0) // soul
        {
            purchaseSuccess = player.useSoul(soulRequired);
        }
        if (purchaseType == 1)
        {
            purchaseSuccess = player.useCrystal(1, crystalTypeRequired);
            updateUIs();
        }
        if (purchaseSuccess)
        {
            shopItemPanel.SetActive(true);
            // The player's numSpoils is set to spoilQuantity before the uncover coroutine starts.
            player.numSpoils = spoilQuantity;
            gamemanager.StartCoroutine(gamemanager.uncover(shopItemPanel.GetComponentInChildren<itemPanel>(), chestSpoilLevel
                ,false, null, uncoverContinueButton, false));
        }
    }

    public void closeShopItemPanel()
    {
        // The panel's items are cleared before it is hidden, so the next uncover starts from an
        // empty panel.
        shopItemPanel.GetComponentInChildren<itemPanel>().removeAllItems();
        shopItemPanel.SetActive(false);
    }
}
