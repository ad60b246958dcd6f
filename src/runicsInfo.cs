/*
 * A panel that shows one runic: its portrait, a frame tinted by tier and chosen by star count, its
 * name and simple description, up to three class and race icons, its own icon, and a fresh copy of
 * its skill with that skill's icon. initializeByRunicData drives everything, and the atlas is
 * found through the atlasManager object when unassigned. The auto-purchase toggle appears only on
 * request, and changing it writes the choice back to the atlas for the managed runic's id and
 * tier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class runicsInfo : MonoBehaviour
{
    public iconHolder runicIconHolder;
    public Image runicImage;
    public TextMeshProUGUI runicName;
    public TextMeshProUGUI simpleDescription;
    public iconHolder skillIconHolder;
    public iconHolder [] kindsIconHolder;
    public Toggle autoPurchase;
    /// <summary>
    /// The runic last passed to initializeByRunicData; toggleAutoPurchase relies on it.
    /// </summary>
    public runicData managingData;
    public runicsAtlas atlas;
    /// <summary>
    /// The skill instance currently parented to this panel, replaced on each initialization that
    /// finds a prefab.
    /// </summary>
    public skill holdSkill;
    public Image bgImage;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void initializeByRunicData(runicData r, bool autoPurchaseToggleOn = false)
    {
        if (atlas == null){
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        }
        runicImage.sprite = Resources.Load("runicResources/" + r.runicID, typeof(Sprite)) as Sprite;
        // tier is 1-based, so tier 1 takes qualityColors[0].
        bgImage.color = runic.qualityColors[r.tier - 1];
        bgImage.sprite = Resources.Load("runicFrames/" + r.star.ToString(), typeof(Sprite)) as Sprite;
        // When the atlas has no text for this runic, the name and description keep their earlier
        // values.
        if (atlas.runicTextAtlas.ContainsKey(r.runicID))
        {
            runicName.text = ((description)atlas.runicTextAtlas[r.runicID]).name;
            simpleDescription.text = ((description)atlas.runicTextAtlas[r.runicID]).simple_description;
        }
        // Classes fill the kind slots first, then races; anything past the third slot is dropped
        // by generateKindIcon.
        int counter = 0;
        // Every kind slot is hidden first so slots from a previously shown runic don't linger.
        foreach (iconHolder ih in kindsIconHolder)
        {
            ih.gameObject.SetActive(false);
        }
        foreach (abstractKind kind in getRunicClass(r))
        {
            generateKindIcon(counter, kind);
            counter++;
        }
        foreach (abstractKind kind in getRunicRace(r))
        {
            generateKindIcon(counter, kind);
            counter++;
        }
        generateRunicIcon(r);
        // A fresh skill is instantiated under this panel on every call, in place of the earlier one.
        skill skillPrefab = Resources.Load<skill>("skillsPrefab/" + r.skillName);
        // If no prefab exists for skillName, the earlier skill and its icon stay.
        if (skillPrefab != null)
        {
            if (holdSkill != null)
            {
                Destroy(holdSkill.gameObject);
            }
            // The copy is parented to this panel, and skillID is assigned before Init is called.
            holdSkill = Instantiate(skillPrefab, transform.position, Quaternion.identity, transform);
            holdSkill.skillID = r.skillName;
            holdSkill.Init();
            skillIconHolder.generateIcon(holdSkill).GetComponent<iconManager>().enableTitle(holdSkill.skillName);
        }
        autoPurchase.gameObject.SetActive(autoPurchaseToggleOn);
        managingData = r;
        if (autoPurchaseToggleOn)
        {
            // The toggle is loaded from the stored flag only when it is shown.
            autoPurchase.isOn = r.autoPurchase;
        }
    }

    IEnumerator generateSkillIconAfterDelay()
    {
        yield return new WaitForSeconds(0.01f);
        skillIconHolder.generateIcon(holdSkill);
    }

    public void generateRunicIcon(runicData rd)
    {
        iconManager iconM = runicIconHolder.generateIcon(rd).GetComponent<iconManager>();
        iconM.title.gameObject.SetActive(true);
        // The icon's title is switched on and set to the runic's name from the text atlas.
        iconM.title.text = ((description)atlas.runicTextAtlas[rd.runicID]).name;
    }

    public void generateKindIcon(int count, abstractKind kind)
    {
        // Only counts 0 to 2 are drawn: with two classes and two races, the second race arrives as
        // count 3 and is dropped.
        if (count > 2)
        {
            return;
        }
        kindsIconHolder[count].gameObject.SetActive(true);
        kindsIconHolder[count].generateIcon(kind);
    }

    public List<abstractKind> getRunicClass(runicData r)
    {
        List<abstractKind> result = new List<abstractKind>();
        // Empty strings are skipped, and each other entry is looked up in kindsAtlas and cast to
        // abstractKind.
        foreach (string s in r.runicClass)
        {
            if (s == "")
            {
                continue;
            }
            abstractKind kind = (abstractKind)atlas.kindsAtlas[s];
            result.Add(kind);
        }
        return result;
    }

    public List<abstractKind> getRunicRace(runicData r)
    {
        List<abstractKind> result = new List<abstractKind>();
        // Works like getRunicClass, but reads runicRace.
        foreach (string s in r.runicRace)
        {
            if (s == "")
            {
                continue;
            }
            abstractKind kind = (abstractKind)atlas.kindsAtlas[s];
            result.Add(kind);
        }
        return result;
    }

    public void toggleAutoPurchase()
    {
        // Reads the toggle's new state and stores it in the atlas under the runic's id and tier,
        // so managingData must already be set.
        bool toggleOn = autoPurchase.isOn;
        if (atlas == null)
        {
            atlas = GameObject.Find("atlasManager").GetComponent<runicsAtlas>();
        }
        atlas.setAtlasAutoPurchase(managingData.runicID, managingData.tier, toggleOn);
    }
}
