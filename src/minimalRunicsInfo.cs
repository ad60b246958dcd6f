/*
 * Fills a runic summary card: frame colour by tier, frame sprite by star, a quantity, and an icon
 * titled with the name and stars. The card can also show an auto-purchase toggle that writes the
 * choice back to the runics atlas. The atlas is looked up by the "atlasManager" object when not
 * assigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class minimalRunicsInfo : MonoBehaviour
{
    public iconHolder runicIconHolder; //符文图标生成
    public TextMeshProUGUI QuantityText; //数量
    public Toggle autoPurchase;//自动购买设置
    public runicData managingData;//手动设置时，持有符文数据
    public runicsAtlas atlas;//符文数据库
    public Image bgImage;//符文背景图
    public Button minusButton;//设置阈值的减号
    public Button plusButton;//设置阈值的加号
    public int editCost;//修改花费
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void initializeByRunicData(runicData r, int quantity = 1, bool autoPurchaseToggleOn = false)
    {
        if (atlas == null)
        {
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        }
        // Tier is 1-based: tier 1 uses qualityColors[0], and tier 0 would throw.
        bgImage.color = runic.qualityColors[r.tier - 1];
        // Loads Resources/runicFrames/<star>; a missing sprite gives null.
        bgImage.sprite = Resources.Load("runicFrames/" + r.star, typeof(Sprite)) as Sprite;
        QuantityText.text = "x" + quantity;
        generateRunicIcon(r);
        autoPurchase.gameObject.SetActive(autoPurchaseToggleOn);
        managingData = r;
        if (autoPurchaseToggleOn)
        {
            autoPurchase.isOn = r.autoPurchase;
        }
        // Example: star 2, tier 3 gives (2+1)*3 = 9.
        editCost = (r.star + 1) * r.tier;
    }
    public void generateRunicIcon(runicData rd)
    {
        var runicIcon = runicIconHolder.generateIcon(rd);
        var iconManager = runicIcon.GetComponent<iconManager>();
        iconManager.title.gameObject.SetActive(true);
        // The title text comes from the atlas entry for this runicID, treated as a description.
        iconManager.title.text = (atlas.runicTextAtlas[rd.runicID] as description).name + utils.generateStarStr(rd.star);
    }
    public void toggleAutoPurchase()
    {
        var toggleOn = autoPurchase.isOn;
        if (atlas == null)
        {
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        }
        // Before initializeByRunicData has run, the toggle changes nothing in the atlas.
        if (managingData != null)
        {
            atlas.setAtlasAutoPurchase(managingData.runicID, managingData.tier, toggleOn);
        }

    }
    public void activeEditButtons(bool active)
    {
        minusButton.gameObject.SetActive(active);
        plusButton.gameObject.SetActive(active);
    }
}
