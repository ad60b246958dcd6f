/*
 * Base behaviour of a card in the backpack. setItem stores the carddata, copies runic data and
 * stars when it is a runicCarddata, shows the cost and calls resetItemInfo, which fills name,
 * description and sprite for runic cards. Hovering scales the card by hoverScale relative to
 * baseSize, and exit restores it. doneUsed reports the card to the player and destroys it;
 * DragCardCommand calls it after a paid drop.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class cardManager : backpackItem,IPointerEnterHandler,IPointerExitHandler,
    IDragHandler,IEndDragHandler,IPointerClickHandler
{
    public TextMeshProUGUI cardName;
    public runicsAtlas atlas;
    /// <summary>
    /// Only set when setItem receives a runicCarddata.
    /// </summary>
    public runicData runicItemInfo;
    public carddata carddata;
    public cardType type;
    public int stars;
    /// <summary>
    /// Default replaced by the carddata cost in setItem.
    /// </summary>
    public int cost = 4;
    public TextMeshProUGUI costText;

    public TextMeshProUGUI descriptionText;
    public Image cardImage;
    public Image additionalImage;
    public Vector3 baseSize = new Vector3(0.18f, 0.18f, 1);
    public float hoverScale = 2f;
    public playerManager player;

    public bool interactable = true;
    public bool hovered = false;
    // Start is called before the first frame update
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void OnDrag(PointerEventData eventData)
    {

    }

    public void OnEndDrag(PointerEventData eventData)
    {
    }

    public virtual void OnPointerExit(PointerEventData eventData)
    {
        transform.localScale = baseSize;
        hovered = false;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
        
    }

    public virtual void OnPointerEnter(PointerEventData eventData)
    {
        // Example: 0.18 x 2 gives 0.36 on x and y; z stays 2 since baseSize.z is 1.
        transform.localScale = baseSize * hoverScale;
        hovered = true;
    }

    public override void resetItemInfo()
    {
        if (type == cardType.runicCard)
        {
            // Text atlas entries are keyed by runicID, and the sprite is loaded from
            // "runicResources/<runicID>".
            cardName.text = ((description)atlas.runicTextAtlas[runicItemInfo.runicID]).name;
            descriptionText.text = ((description)atlas.runicTextAtlas[runicItemInfo.runicID]).simple_description;
            cardImage.sprite = Resources.Load("runicResources/" + runicItemInfo.runicID, typeof(Sprite)) as Sprite;
            additionalImage.gameObject.SetActive(false);
        }
    }
    public override void setItem(carddata data)
    {
        carddata = data;
        if (data is runicCarddata)
        {
            this.runicItemInfo = ((runicCarddata)data).runicdata;
            this.stars = ((runicCarddata)data).stars;
            type = cardType.runicCard;
        }
        // Cost is copied for every carddata type, not only runic ones.
        this.cost = data.cost;
        costText.text = cost.ToString();
        resetItemInfo();
    }
    public void doneUsed()
    {
        player.onUseCard(this);
        Destroy(gameObject);

    }

}
