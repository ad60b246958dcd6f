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

    /// <summary>
    /// Only runic cards get a drag command, which spawns the runic prefab and charges the card's
    /// cost when dropped outside the holder.
    /// </summary>
    public GameObject generateCard(carddata cd, float hoverScale = 2f)
    {
        GameObject _Card = Instantiate(card,cardHolder.transform);
        _Card.GetComponent<cardManager>().atlas = theAtlas;
        _Card.GetComponent<cardManager>().setItem(cd);
        _Card.GetComponent<cardManager>().player = player;
        _Card.GetComponent<cardManager>().hoverScale = hoverScale;

        if(cd is runicCarddata)
        {
            new DragCardCommand(_Card, runic, cardHolder,0,_dragEnd: () => { }, canBack : false);
        }
        itemscount++;
        return _Card;
    }
    public GameObject generateCard(Bonus bonus, float hoverScale = 2f, bool interactable = true)
    {
        
        GameObject _Card = Instantiate(bonusCard, cardHolder.transform);
        _Card.GetComponent<cardManager>().atlas = theAtlas;
        // setBonus runs before player is assigned, so at that point the card's player reference is
        // still whatever the prefab holds.
        _Card.GetComponent<abstractBonusCard>().setBonus(bonus);
        _Card.GetComponent<cardManager>().player = player;
        _Card.GetComponent<cardManager>().hoverScale = hoverScale;
        _Card.GetComponent<abstractBonusCard>().interactable = interactable;
        itemscount ++;
        return _Card;
    }

    public void clearCards()
    {
        // Loops in reverse because DestroyImmediate removes each child at once and shifts later
        // indices.
        for (int i = cardHolder.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(cardHolder.transform.GetChild(i).gameObject);
        }
        itemscount = 0;
    }

    public int getItemCount()
    {
        return itemscount;
    }
}
