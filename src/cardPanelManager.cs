/*
 * Builds cards under cardHolder from card data or from bonuses, wiring atlas, player and hover
 * scale into each, and counts how many it made. Only runic cards get a DragCardCommand, which
 * clones the runic prefab and uses cardHolder as the return area in one-time mode. clearCards
 * destroys every child and resets the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class cardPanelManager : MonoBehaviour
{
    public GameObject cardHolder,card, bonusCard;
    public runicsAtlas theAtlas;
    public GameObject runic;
    public playerManager player;
    int itemscount;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameObject generateCard(carddata cd, float hoverScale = 2f)
    {
        GameObject newCard = Instantiate(card,cardHolder.transform);
        newCard.GetComponent<cardManager>().atlas = theAtlas;
        // atlas must be assigned before setItem, since resetItemInfo reads it.
        newCard.GetComponent<cardManager>().setItem(cd);
        newCard.GetComponent<cardManager>().player = player;
        newCard.GetComponent<cardManager>().hoverScale = hoverScale;

        if(cd is runicCarddata)
        {
            // The command is not stored; the closures registered on the event triggers keep it
            // alive.
            new DragCardCommand(newCard, runic, cardHolder,0,_dragEnd: () => { }, canBack : false);
        }
        itemscount++;
        return newCard;
    }
    public GameObject generateCard(Bonus bonus, float hoverScale = 2f, bool interactable = true)
    {
        
        GameObject newCard = Instantiate(bonusCard, cardHolder.transform);
        newCard.GetComponent<cardManager>().atlas = theAtlas;
        newCard.GetComponent<abstractBonusCard>().setBonus(bonus);
        newCard.GetComponent<cardManager>().player = player;
        newCard.GetComponent<cardManager>().hoverScale = hoverScale;
        newCard.GetComponent<abstractBonusCard>().interactable = interactable;
        itemscount ++;
        return newCard;
    }

    public void clearCards()
    {
        // Iterates backwards because DestroyImmediate removes each child at once and shifts the
        // indices.
        for (int i = cardHolder.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(cardHolder.transform.GetChild(i).gameObject);
        }
        // The count tracks generateCard calls, not the holder's current child count.
        itemscount = 0;
    }

    public int getItemCount()
    {
        return itemscount;
    }
}
