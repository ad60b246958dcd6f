/*
 * Draws a fill-based health bar that can show more than 100% as stacked layers of color, plus a
 * row of power icons. init records the Images' starting colors as the base look. It runs from
 * Awake or lazily from the first setHealthBar call, whichever comes first, and the inited flag
 * keeps it from running twice.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class healthBarManager : MonoBehaviour
{
    public Image healthBar;
    public Image healthBarBG;
    public Color healthBarBaseColor;
    public Color BGBaseColor;
    public List<GameObject> allPowerIndicateImages = new List<GameObject>();
    public GameObject powersIndicator;
    public GameObject powersIndicateImage;
    /// <summary>
    /// Layer colors for overflowing health; init overwrites index 0 with the bar's base color.
    /// </summary>
    Color[] colorStacks = new Color[] { Color.green,new Color32(255,0,211,128), new Color32(0, 255, 14,128), Color.yellow, new Color(1, 127f / 255f, 0,128f / 255f) };

    public bool inited=false;
    // Start is called before the first frame update
    void Awake()
    {

        if (!inited)
        {
            init();
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void init()
    {
        healthBarBaseColor = healthBar.color;
        BGBaseColor = healthBarBG.color;
        colorStacks[0] = healthBarBaseColor;

        inited = true;
    }

    public void setHealthBar(float percentage)
    {
        if (!inited)
        {
            init();
        }

        if (percentage <= 1)
        {
            healthBar.fillAmount = percentage;
            healthBar.color = healthBarBaseColor;
            healthBarBG.color = BGBaseColor;
        }
        else {
            // Past a full bar, the whole part picks the layer and the fraction sets the fill. For
            // 2.5 the fill is 0.5 and the bar uses colorStacks[2] over a colorStacks[1]
            // background. For an exact 2.0 the fill becomes 1 and the index drops to 1, so a full
            // layer-1 bar sits over the base color.
            healthBar.fillAmount = percentage % 1;
            if (percentage % 1 == 0) { healthBar.fillAmount = 1; percentage--; }
            int colorIndex = (int)percentage;
            // Capped at the last entry, so 5.0 and above all show the top two colors.
            if (colorIndex > 4) { colorIndex = 4; }
            healthBarBG.color = colorStacks[colorIndex - 1];
            healthBar.color = colorStacks[colorIndex];
        }
    }

    public void setHealthBar(float percentage, List<power> powers,bool showStacks=false)
    {
        setHealthBar(percentage);

        // Indicators from the previous call are destroyed first, so the row is rebuilt rather than
        // appended to.
        foreach (GameObject g in allPowerIndicateImages)
        {
            Destroy(g.gameObject);
        }
        allPowerIndicateImages.Clear();

        if (powers != null) {

            foreach (power p in powers)
            {
                GameObject indicator = Instantiate(powersIndicateImage, powersIndicator.transform);
                allPowerIndicateImages.Add(indicator);
                indicator.GetComponent<Image>().sprite = p.powerSprite;
                indicator.GetComponent<Image>().color = p.getPowerIndicatorColor();
                GameObject stacks = indicator.transform.Find("stacks").gameObject;
                if (showStacks)
                {
                    stacks.SetActive(true);
                    stacks.GetComponent<TMPro.TextMeshProUGUI>().text = utils.floatToStr(p.stacks, true, true, false, 2);
                }
                else {
                    stacks.SetActive(false);
                }
            }
        }
    }

    public void setBarColor(Color color)
    {
        healthBar.color = color;
        healthBarBaseColor = color;
    }
}
