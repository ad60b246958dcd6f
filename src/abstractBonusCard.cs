/*
 * A card that presents a Bonus rather than a runic. setBonus stores the bonus, fills the quantity
 * and cost texts, then calls resetItemInfo to take name, description and images from it. For runic
 * bonuses that step also builds a hidden hover frame showing the runic. On pointer enter the frame
 * is placed beside the card, and the card gets its own overriding Canvas so it draws on top;
 * pointer exit hides the frame and removes the Canvas. A click calls the bonus's onSelected when
 * the card is interactable.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class abstractBonusCard : cardManager
{
    [SerializeField]
    public Bonus bonus;
    public TextMeshProUGUI quantityText;

    [SerializeField]
    public GameObject HoveredFrame;
    [SerializeField]
    public GameObject targetHoveredFrame;

    /// <summary>
    /// Keeps the screen-width scaling in initializeHoveredFrame to one application per card, since
    /// it multiplies the current scale.
    /// </summary>
    public bool hoveredFrameInitialized = false;
    public playerManager playermanager;
    /// <summary>
    /// Non-null only while the pointer is over the card.
    /// </summary>
    public Canvas cardCanvas;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void randomDecide()
    {
        bonus.randomDecide();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (interactable)
        {
            onselected();
        }
    }

    public override void OnPointerEnter(PointerEventData eventData)
    {

        // HoveredFrame exists only if resetItemInfo found a targetHoveredFrame; otherwise hover
        // just scales the card.
        if (HoveredFrame != null)
        {
            shiftHoveredFrame();
            HoveredFrame.SetActive(true);
        }
        base.OnPointerEnter(eventData);
        
        // Add Canvas for better sorting control
        if (cardCanvas == null)
        {
            // sortingOrder 100 with overrideSorting draws the card above its siblings; the
            // GraphicRaycaster lets the card keep receiving pointer events under its own Canvas.
            cardCanvas = gameObject.AddComponent<Canvas>();
            cardCanvas.overrideSorting = true;
            cardCanvas.sortingOrder = 100;
            gameObject.AddComponent<GraphicRaycaster>();
            
            // Force text mesh refresh to ensure proper rendering
            if (descriptionText != null)
            {
                descriptionText.ForceMeshUpdate();
                descriptionText.UpdateGeometry(descriptionText.mesh, 0);
            }
        }
    }

    public override void OnPointerExit(PointerEventData eventData)
    {

        if (HoveredFrame != null)
        {
            HoveredFrame.SetActive(false);
        }
        base.OnPointerExit(eventData);
        
        // Remove Canvas to restore normal rendering behavior
        if (cardCanvas != null)
        {
            // GraphicRaycaster depends on a Canvas, so it is removed before the Canvas.
            DestroyImmediate(gameObject.GetComponent<GraphicRaycaster>());
            DestroyImmediate(cardCanvas);
            cardCanvas = null;
        }
    }

    public virtual void onselected()
    {
        bonus.onSelected(player);
    }

    public override void resetItemInfo()
    {
        if (type == cardType.bonusCard)
        {
            cardName.text = bonus.bonusDescription.name;
            descriptionText.text = bonus.bonusDescription.simple_description;
            cardImage.sprite = bonus.getBonusImage();
            Sprite additionalSprite = bonus.getBonusAdditionalImage();
            if (additionalSprite != null)
            {
                additionalImage.gameObject.SetActive(true);
                additionalImage.sprite = additionalSprite;
                // With a frame sprite shown, the runic image is shrunk to a third to sit inside
                // the frame.
                cardImage.gameObject.transform.localScale = new Vector3(0.33f, 0.33f);
            }
            else
            {
                additionalImage.gameObject.SetActive(false);
            }
            bonus.specialAppliesOnResetInfo(this);

            if (targetHoveredFrame != null)
            {
                // Each call makes a new frame; only for a runicBonus is it filled, parented under
                // the card keeping its world position, and hidden.
                HoveredFrame = GameObject.Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
                if (bonus is runicBonus)
                {
                    HoveredFrame.GetComponent<runicDisplayManager>().updateDisplay(((runicBonus)bonus).runicGiven);
                    HoveredFrame.transform.SetParent(this.transform, true);
                    HoveredFrame.SetActive(false);
                }
            }

        }
    }
    public void setBonus(Bonus bonus)
    {
        this.bonus = bonus;
        // Example: xAmount 3 with xAsQuantity shows "x 3"; an amount of 1 shows nothing.
        if(bonus.xAmount > 1 && bonus.xAsQuantity)
        {
            quantityText.text = "x " + this.bonus.xAmount.ToString();
        }
        else
        {
            quantityText.text = "";
        }
        type = cardType.bonusCard;
        cost = 0;
        costText.text = cost.ToString();
        resetItemInfo();

    }
    public void initializeHoveredFrame()
    {
        // Scales by Screen.width/3400, so on a 1700-pixel-wide screen the frame is halved.
        HoveredFrame.transform.localScale = new Vector3(HoveredFrame.transform.localScale.x * Screen.width/ 3400f,
            HoveredFrame.transform.localScale.y * Screen.width / 3400f, HoveredFrame.transform.localScale.z);
        if (playermanager == null)
        {
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        hoveredFrameInitialized = true;
    }
    public void shiftHoveredFrame()
    {
        if (hoveredFrameInitialized == false)
        {
            initializeHoveredFrame();
        }
        Vector3 point = Input.mousePosition;
        RectTransform rectTransform = HoveredFrame.transform.GetComponent<RectTransform>();
        RectTransform thisTransform = transform.GetComponent<RectTransform>();
        // Mouse on the left half moves the frame left by its scaled width plus the card's.
        // Example: frame 200 wide at 0.5, card 100 at 1 gives x = -200. Duration 0 with
        // SetUpdate(true) applies at once even when time scale is 0.
        if (point.x < Screen.width / 2)
        {
            HoveredFrame.transform.DOLocalMoveX(-rectTransform.rect.width * HoveredFrame.transform.localScale.x -
            thisTransform.rect.width * transform.localScale.x, 0f).SetUpdate(true);
        }
        else
        {
            HoveredFrame.transform.DOLocalMoveX(rectTransform.rect.width * HoveredFrame.transform.localScale.x + 
            thisTransform.rect.width * transform.localScale.x, 0f).SetUpdate(true);
        }
    }
}
