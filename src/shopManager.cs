using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Lays out itemNumber slots 18 units apart and fills them with random runics.
/// </summary>
public class shopManager : MonoBehaviour
{
    public int itemNumber = 5;
    public shopSlot slot;
    Vector3 startPoint;
    public List<shopSlot> slots = new List<shopSlot>();
    public runicsAtlas theAtlas;
    // Start is called before the first frame update
    void Start()
    {
        // (itemNumber - 1) / 2 is integer division, so even counts lean off centre; 5 gives x =
        // -36.
        startPoint = new Vector3(-(itemNumber - 1) / 2 * 18, 0, 0);
        Vector3 iteratePoint = startPoint;
        for (int i = itemNumber - 1; i >= 0; i--)
        {
            shopSlot newSlot = Instantiate(slot, iteratePoint, Quaternion.identity, transform);
            newSlot.theAtlas = theAtlas;
            //since instantiating is not immediate,so it needs to manually set the transform.position. Important!
            newSlot.transform.localPosition = iteratePoint;
            slots.Add(newSlot);
            iteratePoint = iteratePoint + new Vector3(18, 0, 0);
        }
        refresh();
    }

    // Update is called once per frame
    void Update()
    {
        // Key "d" re-rolls every slot, including bought ones.
        if (Input.GetKeyUp("d"))
        {
            refresh();
        }
    }

    public void refresh()
    {
        foreach (shopSlot s in slots)
        {
            // Slots hidden by purchase are shown again before restocking.
            s.gameObject.SetActive(true);
            s.refreshSlot();
        }
    }
}
