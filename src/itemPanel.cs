/*
 * Fills a grid of bag icons under contents. Each getItem overload counts the item, instantiates
 * the icon prefab for its type under contents and loads the data into it. For runics and equipment
 * it always adds a DragGameCommand with the matching world template; for runes it does so only on
 * request. increaseItemCount grows the content rect one row at a time when needExpansion is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Toggle = UnityEngine.UI.Toggle;

public class itemPanel : MonoBehaviour
{
    private GameObject to;
    private GameObject sv;
    private GameObject im;
    private GameObject toggle;
    private List<GameObject> scrollList = new List<GameObject>();
    private List<Toggle> toggles = new List<Toggle>();
    private GameObject scrollView;

    private Toggle Switch;
    public GameObject contents;
    public GameObject spoilsItem;
    public GameObject runesItem;
    public GameObject runicitem;
    public GameObject equipmentItem;
    public GameObject placableobject;
    public GameObject equipment;
    public GameObject rune;

    public int itemsCount;
    public Vector3 basePosition = new Vector3(0,-37,0);
    public float Baseheight = 102;
    public float expandRowSizeAdder = 10;
    public float expandRowYMult = 2.5f;
    public int cols;
    public int screenRows;
    public int expandedRows = 0;
    public bool needExpansion = false;
    // Start is called before the first frame update
    public void Start()
    {
        CreateKnapsack();
    }

    public void CreateKnapsack()
    {
        return;
    }
    public void getItem(spoilData sd)
    {
        increaseItemCount();
        var item = Instantiate(spoilsItem, contents.transform);
        item.GetComponent<spoilItem>().setItem(sd);
    }
    /// <summary>
    /// With destruct the icon is still built and filled, then destroyed at frame end, and the rune
    /// template is returned instead of the icon.
    /// </summary>
    public GameObject getItem(runeData rd, bool dragable = false, bool destruct = false)
    {
        increaseItemCount();
        var item = Instantiate(runesItem, contents.transform);
        if (dragable)
        {
            // Without canBack, only force-dragged rune copies are taken back by this panel's
            // scroll view.
            new DragGameCommand(item, rune, 0, () => { });
        }
        item.GetComponent<runeItem>().setItem(rd);
        if (!destruct)
        {
            return item;
        }
        Destroy(item.gameObject);
        return rune;
    }
    public void getItem(runicData rd)
    {
        increaseItemCount();
        var item = Instantiate(runicitem, contents.transform);
        new DragGameCommand(item, placableobject, 0, () => { });
        item.GetComponent<runicItem>().setItem(rd);
    }
    public void getItem(equipmentData ed)
    {
        increaseItemCount();
        var item = Instantiate(equipmentItem, contents.transform);
        new DragGameCommand(item, equipment, 0, () => { });
        item.GetComponent<equipmentItem>().setItem(ed);
    }
    public void increaseItemCount()
    {
        // 根据背包展开逻辑决定增加行数
        itemsCount += 1;
        if (needExpansion)
        {
            // Example: cols 5, screenRows 4, expandedRows 0. The 21st item exceeds 20, so
            // expandedRows becomes 1, y becomes -37 - 10*2.5*1 = -62 and height 102 + 10 = 112.
            // The next row is added after 25 items.
            if (itemsCount > cols * (screenRows + expandedRows))
            {
                expandedRows += 1;
                contents.transform.localPosition = basePosition + new Vector3(0, (expandRowSizeAdder * expandRowYMult) * -1 * expandedRows, 0);
                GameObject factory = contents.GetComponent<RectTransform>().gameObject;
                factory.GetComponent<RectTransform>().sizeDelta = new Vector2(factory.GetComponent<RectTransform>().sizeDelta.x, Baseheight + expandRowSizeAdder * expandedRows);
            }
            else if (itemsCount < cols * screenRows)
            {
                // Below a full screen the grid returns to its base. Exactly cols*screenRows items,
                // or any count with needExpansion off, leaves it unchanged.
                resetPosition();
            }
        }

    }

    public void resetPosition()
    {
        // 尝试把背包reset在初始位置
        contents.transform.localPosition = basePosition;
        contents.GetComponent<RectTransform>().sizeDelta = new Vector2(contents.GetComponent<RectTransform>().sizeDelta.x, Baseheight);
    }
    public void removeAllItems()
    {
        itemsCount = 0;
        expandedRows = 0;
        resetPosition();
        Transform content = contents.transform;
        // Destroy is deferred to frame end, so childCount stays fixed during the loop and every
        // child is reached.
        for (int j = 0; j < content.childCount; j++)
        {
            Destroy(content.GetChild(j).gameObject);
        }
    }
}
