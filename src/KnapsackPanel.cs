/*
 * Sets up a tabbed bag. Start finds the scroll group and Switch toggle, collects the page toggles,
 * then makes every icon already under each scroll view's Viewport/Content draggable with the
 * placeable template. Ending any of those drags turns Switch on. Toggle i shows or hides scroll
 * view i. Adding runics or equipment and clearing the bag are passed to contentPanel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Toggle = UnityEngine.UI.Toggle;


public class KnapsackPanel : MonoBehaviour
{

    private GameObject to;
    private GameObject sv;
    private GameObject im;
    private GameObject toggle;
    private List<GameObject> scrollList = new List<GameObject>();
    private List<Toggle> toggles = new List<Toggle>();
    private GameObject scrollView;

    private Toggle Switch;
    public GameObject runicitem;
    public GameObject equipmentItem;
    public GameObject placableobject;
    public GameObject equipment;

    public itemPanel contentPanel;
    public GameObject[] contents;
    // Start is called before the first frame update
    public void Start()
    {
        scrollView = transform.Find("GameObject/ScrollGroup/Scroll View").gameObject;
        Switch = transform.Find("GameObject/BG/Switch").GetComponent<Toggle>();
        Image switchImage = transform.Find("GameObject/BG/Switch/Background/Arrow").GetComponent<Image>();
        // The page toggles are the panel's other toggles, one per scroll view, in the same order.
        foreach (Toggle t in GetComponentsInChildren<Toggle>(true))
        {
            if (t != Switch)
            {
                toggles.Add(t);
            }
        }
        CreateKnapsack();
    }

    public void CreateKnapsack()
    {
        // Passing true includes inactive scroll views, which keeps their order aligned with the
        // toggles.
        ScrollRect[] scrollRects = transform.Find("GameObject/ScrollGroup").GetComponentsInChildren<ScrollRect>(true);
        for (int i = 0; i < scrollRects.Length; i++)
        {
            scrollList.Add(scrollRects[i].gameObject);
            Transform content = scrollRects[i].transform.Find("Viewport/Content");
            for (int j = 0; j < content.childCount; j++)
            {
                // No reference is kept; the event-trigger closures hold the command.
                new DragGameCommand(content.GetChild(j).gameObject, placableobject, j, () => Switch.isOn = true);
            }
        }
        for (int i = 0; i < toggles.Count; i++)
        {
            // A per-iteration copy is needed because the lambdas would otherwise all capture the
            // shared loop variable and read toggles.Count.
            int j = i;
            toggles[i].onValueChanged.RemoveAllListeners();
            toggles[i].onValueChanged.AddListener((arg) =>
            {
                // There must be at least as many scroll views as toggles, or this index is out of
                // range.
                scrollList[j].SetActive(arg);
            });
        }
    }
    public void getItem(runicData rd)
    {
        contentPanel.getItem(rd);
    }
    public void getItem(equipmentData ed)
    {
        contentPanel.getItem(ed);
    }
    public void removeAllItems()
    {
        contentPanel.removeAllItems();
    }
}
