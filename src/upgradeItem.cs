/*
 * Drives one purchasable upgrade's UI row. Its level is bought with cash through playerManager.
 * The price comes from cashrequired, offset by a base level, and the stat grows linearly with the
 * level plus any extra levels. Every level change redraws the three texts and asks playerManager
 * to recompute its stats. onGameStart resets the base level from the linked node before play.
 */
using UnityEngine;
using TMPro;

public class upgradeItem : MonoBehaviour {

    /// <summary>
    /// Indexed by currentlevel + 1 - baseLevel. Its length also fixes maxLevel at Length - 1.
    /// </summary>
    public float[] cashrequired = new float[0];
    /// <summary>
    /// Only element 1 is read, as the per-level increment.
    /// </summary>
    public float[] stat = new float[0];
    public string postFix = " %";
    private int baseLevel;
    private int currentlevel;
    private int maxLevel;
    public int extraLevel;

    private GameObject implicitPlayer;
	private playerManager pm;
    
    public TextMeshProUGUI priceText;
    public TextMeshProUGUI statsText;
    public TextMeshProUGUI levelText;

    public abstractNode correspondingNode;


    // Start is called before the first frame update
    void Start() {
		implicitPlayer = GameObject.Find("implicitPlayer");
        pm = implicitPlayer.GetComponent<playerManager>();
		setLevel(baseLevel);
        // maxLevel is still 0 while setLevel refreshes above, so the texts are drawn again once it
        // is known.
        maxLevel = cashrequired.Length - 1;
        updateTexts();
    }

    // Update is called once per frame
    void Update() {
        
    }

    public void onGameStart() {
        if (correspondingNode != null) {
            setBaseLevel(correspondingNode.getBonusWSLevel());
        } else {
            setBaseLevel(0);
        }
        setLevel(baseLevel);
        setExtraLevel(0);
    }

    private void updateTexts() {
        if (getRequiredCash() == -1) {
            priceText.text = "MAX";
        } else {
            priceText.text = "$ " + utils.floatToStr(getRequiredCash(), true, true);
        }
        
        statsText.text = "+" + utils.floatToStr(getStat(), true, true) + postFix;
        levelText.text = "x " + currentlevel.ToString() + " + " + extraLevel.ToString();
    }

    public void upgrade() {
        // useCash is evaluated first, so it is called even at maxLevel, where it receives -1. The
        // level rises only if it returns true and a level remains.
        if ( pm.useCash(getRequiredCash()) && currentlevel < maxLevel) {
            setLevel(currentlevel + 1);
        }
    }

    public void setLevel(int level) {
        currentlevel = level;
        updateTexts();
        if (pm == null)
        {
            pm = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        pm.updateRunicStats();
    }

    public void setExtraLevel(int level)
    {
        extraLevel = level;
        updateTexts();
        if (pm == null)
        {
            pm = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        pm.updateRunicStats();
    }

    public void gainExtraLevel(int level) {
        setExtraLevel(level + extraLevel);
    }

    public void setBaseLevel(int level) {
        baseLevel = level;
    }

    /// <summary>
    /// Raising base and current levels by the same amount keeps the price index currentlevel + 1 -
    /// baseLevel unchanged.
    /// </summary>
    public void increamentBaseLevel(int level) {
        setBaseLevel(baseLevel + level);
        setLevel(currentlevel + level);
    }

    public float getRequiredCash() {
        // Returns -1 at or above maxLevel, and updateTexts shows that value as "MAX".
        if (currentlevel < maxLevel) {
            // For example, with baseLevel 2 and currentlevel 2 this reads cashrequired[1].
            return cashrequired[currentlevel + 1 - baseLevel];
        }
        return -1;
    }

    public float getStat() {
        // For example, stat[1] = 5 with current level 3 and extra level 1 gives 20.
        return stat[1] * (currentlevel + extraLevel);
    }

    public void setPrice(float[] priceArr) {
        cashrequired = priceArr;
        maxLevel = cashrequired.Length - 1;
        updateTexts();
    }

    public void setStat(float[] statsArr)
    {
        stat = statsArr;
        // Recomputed from cashrequired, not from the new stat array.
        maxLevel = cashrequired.Length - 1;
        updateTexts();
    }
}
