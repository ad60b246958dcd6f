/*
 * Drives one icon slot. Each setIconInfo overload takes one kind of game object, sets the icon
 * sprite and in some cases a title or subtext, and builds a hover panel: it loads a display prefab
 * from Resources, clones it at the icon, reparents it, fills its text and hides it. Hovering shows
 * the panel, through OnMouseOver for collider input or OnPointerEnter for UI input. The pointer
 * path first runs shiftHoveredFrame. On first use, that method scales the panel to the screen and,
 * when k holds a kind, fills the panel with that kind's runics. It then places the panel beside
 * the icon, on the side away from the cursor.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class iconManager : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    public Image icon;
    public Image emptyImage;
    public Sprite runicFrame;
    /// <summary>
    /// When false, pointer entry shows no panel; the runic icons nested inside a kind's panel are
    /// made non-interactive this way.
    /// </summary>
    public bool interactable = true;
    /// <summary>
    /// When false, shiftHoveredFrame leaves the panel where it was spawned.
    /// </summary>
    public bool hoveredFrameNeedsShift = true;

    public TextMeshProUGUI title;
    public TextMeshProUGUI description;
    public TextMeshProUGUI subtext;

    public GameObject hoveredFrame;
    public GameObject targetHoveredFrame;



    /// <summary>
    /// Set once by initializeHoveredFrame, so the screen scaling and the runic list are applied
    /// only on the first pointer entry.
    /// </summary>
    public bool initialized=false;

    public bool hovered = false;

    public playerManager playermanager;

    /// <summary>
    /// Kind whose runics are listed in the panel on first hover; null for other icons.
    /// </summary>
    [SerializeField]
    public abstractKind k;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void enableTitle(string titleText)
    {
        title.gameObject.SetActive(true);
        title.text = titleText;
    }

    public void setIconInfo(skill s)
    {
        // Every overload follows the same steps: load the panel prefab, clone it at the icon,
        // reparent it with worldPositionStays true so it keeps its world position and scale, fill
        // it, then hide it until hover.
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = s.skillImage;
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(s.skillName, s.skillDescription);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(Bonus b)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = b.getBonusImage();
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(b.bonusDescription.name, b.bonusDescription.simple_description);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(achievement a,bool needTitleText=false)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = a.getBonusImage();
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(a.achievementDescription.name, a.achievementDescription.simple_description);
        if (needTitleText) {
            // The title shows the name inside a larger size tag, with the description on the next
            // line.
            enableTitle("<size=20>" + a.achievementDescription.name + "</size>" + "\n" + a.achievementDescription.simple_description);
        }
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(achievement a, bool completed = false,bool needTitleText = false)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = a.getBonusImage(completed);

        // An unfinished achievement gets a faded icon at 25% opacity; a completed one keeps the
        // icon's current color.
        if (!completed) {
            icon.color = new Color(1, 1, 1, 0.25f);
        }
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(a.achievementDescription.name, a.achievementDescription.simple_description);
        if (needTitleText)
        {
            enableTitle("<size=20>" + a.achievementDescription.name + "</size>" + "\n" + a.achievementDescription.simple_description);
        }
        else {
            // Without a title request the title is hidden, unlike the two-argument overload, which
            // leaves the title as it was.
            title.gameObject.SetActive(false);
        }
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(description d,Color iconColor,Sprite s=null,bool isSmallText=false)
    {
        // The small display gets name and description joined as "name: text" in its first field,
        // with an empty second field; the normal display gets them separately.
        if (isSmallText)
        {
            targetHoveredFrame = Resources.Load("UIResources/displays/SmallTextDisplay") as GameObject;
        }
        else {
            targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        }
        // A null sprite keeps whatever sprite the icon already has; the color is applied either
        // way.
        if (s != null)
        {
            icon.sprite = s;
        }
        icon.color = iconColor;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        if (isSmallText)
        {
            hoveredFrame.GetComponent<textDisplay>().updateDisplay(d.name + ": " +d.simple_description, "");
        }
        else {
            hoveredFrame.GetComponent<textDisplay>().updateDisplay(d.name, d.simple_description);
        }
        
        hoveredFrame.SetActive(false);
    }

    public void setIconInfo(runic r)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/RunicsDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = r.objectImage.GetComponent<SpriteRenderer>().sprite;
        hoveredFrame.GetComponent<runicDisplayManager>().updateDisplayByRunic(r);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(runicData r)
    {
        // Clearing k stops an icon that shows a single runic from building a kind's runic list
        // when first hovered.
        k = null;
        targetHoveredFrame = Resources.Load("UIResources/displays/RunicsDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = r.image;
        hoveredFrame.GetComponent<runicDisplayManager>().updateDisplay(r);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(equipmentData e)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        // Shrinks the panel in x and y only, by 0.066/0.12/0.9, which is about 0.61.
        hoveredFrame.transform.localScale = new Vector3(
            hoveredFrame.transform.localScale.x * 0.066f/0.12f/0.9f, hoveredFrame.transform.localScale.y * 0.066f/0.12f/0.9f, hoveredFrame.transform.localScale.z); 
        // The sprite is loaded by equipment id from one of two Resources folders, chosen by
        // whether the equipment comes from a runic.
        if (e.isFromRunic)
        {
            icon.sprite = (Resources.Load("runicResources/" + e.id, typeof(Sprite)) as Sprite);
        }
        else {
            icon.sprite = (Resources.Load("equipmentImages/" + e.id, typeof(Sprite)) as Sprite);
        }
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(e.getSkillTitle()+"I", e.getSkillSimpleDescription());
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(abstractEquipment e)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = e.equipmentSprite.sprite;
        // The name gets one "I" per level, so level 3 shows "III"; the equipmentData overload
        // always appends a single "I".
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(e.appliedSkill.skillName+ new string('I',e.level), e.appliedSkill.skillDescription);
        hoveredFrame.SetActive(false);
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(abstractKind k)
    {
        // addBonusToXY is called before parseDescription. k is stored so that the first hover can
        // list this kind's runics.
        k.addBonusToXY();
        this.k = k;
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = k.kindImage;
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(k.kindName, k.parseDescription());
        hoveredFrame.SetActive(false);
        title.gameObject.SetActive(true);
        title.text = k.kindName;
        // With a nonzero count, the title gets "[count]" and the small threshold text. When the
        // kind is activated the whole title is blue; otherwise only the threshold part is.
        if (k.getCount() != 0) {
            if (k.activated())
            {
                title.text = "<color=#0000ff>" + title.text + "[" + k.getCount().ToString() + "]" + "<size=12>" + k.getKindThresholdString(false)+"</size></color>";
            }
            else {
                title.text = title.text + "[" + k.getCount().ToString() + "]" + "<color=#0000ff><size=12>" + k.getKindThresholdString(false) + "</size></color>";
            }
        }
        // needSubText receives the label, and its result decides whether the label is shown.
        subtext.gameObject.SetActive(k.needSubText(subtext));
    }

    public void setIconInfo(abstractAbility a)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        icon.sprite = a.abilityImage;
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(a.abilityName, a.parseDescription());
        hoveredFrame.SetActive(false);
        title.gameObject.SetActive(true);
        // The title shows the ability's current cooldown followed by " S".
        title.text = utils.floatToStr(a.currentCooldown,true,true,false,2) + " S";
        subtext.gameObject.SetActive(false);
    }

    public void setIconInfo(runeData rd)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        // The panel title comes from the spoils text atlas entry for the rune's spoil id, cast to
        // description.
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(((description)runicsAtlas.spoilsTextAtlas[rd.runeSpoilID]).name, rd.parseRuneDescription(20));
        hoveredFrame.SetActive(false);
        icon.sprite = rd.getRuneSprite();
        icon.color = rd.getRuneColor();
    }

    public void setIconInfo(spoilData sd)
    {
        targetHoveredFrame = Resources.Load("UIResources/displays/TextDisplay") as GameObject;
        hoveredFrame = Instantiate(targetHoveredFrame, transform.position, Quaternion.identity);
        hoveredFrame.transform.SetParent(transform, true);
        hoveredFrame.GetComponent<textDisplay>().updateDisplay(sd.spoilDescriptions.name, sd.spoilDescriptions.simple_description);
        hoveredFrame.SetActive(false);
        icon.sprite = sd.getSpoilSprite();
        icon.color = sd.spoilImageColor;
        // The subtext shows the spoil's quantity.
        subtext.gameObject.SetActive(true);
        subtext.text = utils.floatToStr(sd.quantity, true, true, false, 2);
    }

    /// <summary>
    /// Collider-based hover shows the panel without the interactable check and without
    /// repositioning; the null check covers icons that were never given info.
    /// </summary>
    public void OnMouseOver()
    {
        hovered = true;
        if (hoveredFrame != null)
        {
            hoveredFrame.SetActive(true);
        }
    }

    public void OnMouseExit()
    {
        hovered = false;
        if (hoveredFrame != null)
        {
            hoveredFrame.SetActive(false);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (interactable)
        {
            // Expects a setIconInfo call to have created hoveredFrame.
            hoveredFrame.SetActive(true);
            shiftHoveredFrame();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Hides the panel even when interactable is false.
        hoveredFrame.SetActive(false);
    }

    /// <summary>
    /// x and y are multiplied, so repeated calls compound; z is reset to 1 rather than scaled.
    /// </summary>
    public void scaleHoveredFrame(float fact)
    {
        hoveredFrame.transform.localScale = new Vector3(
            hoveredFrame.transform.localScale.x * fact,
            hoveredFrame.transform.localScale.y * fact,1);
    }

    /// <summary>
    /// Runs once, from the first shiftHoveredFrame call. It adapts the panel to the screen and
    /// builds the kind's runic list.
    /// </summary>
    public void initializeHoveredFrame()
    {
        // Scales by Screen.width / 1700, computed in float. A 1920-wide screen enlarges the panel
        // by about 1.13, and a 1280-wide one shrinks it to about 0.75.
        hoveredFrame.transform.localScale = new Vector3(
            hoveredFrame.transform.localScale.x * Screen.width / 1700,
            hoveredFrame.transform.localScale.y * Screen.width / 1700, hoveredFrame.transform.localScale.z);
        if (playermanager == null) {
            // Found by object name when no player manager was assigned in the scene.
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        initialized = true;
        if (k != null)
        {
            GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;

            List<runicData> allrunics = runicsAtlas.getAllRunicsOfAKind(k.kindID);
            // The panel prefab must have a child named Holder; each runic adds a frame, with an
            // icon inside it, under that child.
            GameObject holder = hoveredFrame.gameObject.transform.Find("Holder").gameObject;
            foreach (runicData r in allrunics)
            {
                GameObject frameObject = Instantiate(emptyImage, hoveredFrame.transform.position, Quaternion.identity).gameObject;
                frameObject.GetComponent<Image>().sprite = runicFrame;
                // Tier is 1-based, so tier 1 uses qualityColors[0].
                frameObject.GetComponent<Image>().color = runic.qualityColors[r.tier - 1];
                frameObject.transform.SetParent(holder.transform);
                // The frame is stretched 2.75 wide by 3 high, and the runic icon inside it is
                // halved.
                frameObject.transform.localScale = new Vector3(frameObject.transform.localScale.x * 2.75f, frameObject.transform.localScale.y *3f, frameObject.transform.localScale.z);
                GameObject g = Instantiate<GameObject>(iconPrefab, hoveredFrame.transform.position, Quaternion.identity);
                // k is cleared and the icon made non-interactive before setIconInfo runs. The
                // nested icon therefore neither builds its own list nor shows a panel on pointer
                // entry.
                g.GetComponent<iconManager>().k = null;
                g.GetComponent<iconManager>().interactable = false;
                g.transform.SetParent(frameObject.transform);
                g.transform.localScale = new Vector3(g.transform.localScale.x * 0.5f, g.transform.localScale.y * 0.5f, g.transform.localScale.z);
                g.GetComponent<iconManager>().setIconInfo(r);
                g.GetComponent<iconManager>().title.gameObject.SetActive(false);

                // The player's copy of this kind, looked up by kind id, tells which runics the
                // player owns.
                var ownedKind = (abstractKind)playermanager.kindsList[k.kindID];

                // A runic the player lacks gets a frame at 0.8 alpha and an icon at 0.3 alpha;
                // when the kind isn't held, every runic is treated this way. An owned runic keeps
                // the tier color and the icon's own color.
                if (ownedKind == null || !ownedKind.uniqueRunicIDs.Contains(r.runicID))
                {
                    Color c = runic.qualityColors[r.tier - 1];
                    c.a = 0.8f;
                    frameObject.GetComponent<Image>().color = c;
                    g.GetComponent<iconManager>().icon.color = new Color(
                        g.GetComponent<iconManager>().icon.color.r,
                        g.GetComponent<iconManager>().icon.color.g,
                        g.GetComponent<iconManager>().icon.color.b,
                        0.3f);

                }
            }
        }
    }

    public void shiftHoveredFrame()
    {
        if (!initialized)
        {
            initializeHoveredFrame();
        }
        // Placement is instant: the DOTween moves have zero duration, and SetUpdate(true) lets
        // them run even when Time.timeScale is zero.
        Vector3 mousePosition = Input.mousePosition;
        RectTransform frameRect = hoveredFrame.transform.GetComponent<RectTransform>();
        RectTransform iconRect = this.transform.GetComponent<RectTransform>();

        if (hoveredFrameNeedsShift)
        {
            // A cursor on the right half puts the panel to the left, and one on the top half puts
            // it below. The offset is half the scaled panel size plus half the scaled icon size,
            // so their edges meet. For a 400-wide panel at scale 0.5 beside a 100-wide icon at
            // scale 1, the move is 100 + 50 = 150 units.
            if (mousePosition.x > Screen.width / 2)
            {
                hoveredFrame.transform.DOLocalMoveX(-frameRect.rect.width * hoveredFrame.transform.localScale.x / 2 - iconRect.rect.width * this.transform.localScale.x / 2, 0, false).SetUpdate(true);
            }
            else
            {
                hoveredFrame.transform.DOLocalMoveX(frameRect.rect.width * hoveredFrame.transform.localScale.x / 2 + iconRect.rect.width * this.transform.localScale.x / 2, 0, false).SetUpdate(true);
            }

            if (mousePosition.y > Screen.height / 2)
            {
                hoveredFrame.transform.DOLocalMoveY(-frameRect.rect.height * hoveredFrame.transform.localScale.y / 2 - iconRect.rect.height * this.transform.localScale.y / 2, 0, false).SetUpdate(true);
            }
            else
            {
                hoveredFrame.transform.DOLocalMoveY(frameRect.rect.height * hoveredFrame.transform.localScale.y / 2 + iconRect.rect.height * this.transform.localScale.y / 2, 0, false).SetUpdate(true);
            }
        }
    }
}
