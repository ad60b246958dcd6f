/*
 * A shop slot that shows one runic picked at random from the atlas library, priced by its tier,
 * and sells it for cash. A purchase needs enough cash and the player's permission to acquire that
 * runic. A sold slot hides itself until it is reactivated and refreshed.
 */
using UnityEngine;
using TMPro;

public class shopSlot : MonoBehaviour
{
    
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI itemPrice;
    public iconHolder iconholder;
    public runicData inSlotItem;
    public int price;
    public runicsAtlas theAtlas;
    public playerManager playermanager;

    // Start is called before the first frame update
    void Start()
    {
        // The player manager is found through the implicitPlayer object.
        playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void resetItemInfo()
    {
        // With no item set, the previous labels and icon stay.
        if (inSlotItem != null)
        {
            itemName.text = inSlotItem.runicID;
            price = utils.calculatePrice(inSlotItem.tier);
            itemPrice.text = "$ " + price.ToString();
            iconholder.generateIcon(inSlotItem);
        }
    }

    public void setItem(runicData item)
    {
        inSlotItem = item;
        resetItemInfo();
    }

    public void refreshSlot()
    {
        int size = theAtlas.library.Count;
        // The integer Random.Range excludes its upper bound, so any index from 0 to size-1 can be
        // drawn; the library must not be empty.
        int randomIndex = UnityEngine.Random.Range(0, size);
        runicData newRunicData = theAtlas.library[randomIndex];
        setItem(newRunicData);
    }

    public void purchase()
    {
        if (playermanager.canUseCash(price) && playermanager.checkCanAcquire(inSlotItem.runicID))
        {
            // The runic is acquired before the cash is taken.
            playermanager.acquireRunic(inSlotItem.runicID, 0);
            playermanager.useCash(price);
            this.gameObject.SetActive(false);
        }
    }
}
