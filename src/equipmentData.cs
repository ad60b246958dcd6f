/*
 * Plain record of one equipment item: its sprite ID, skill ID, origin flag, level and mana
 * requirement, which abstractEquipment.applyEquipmentData copies. It also builds UI icons and
 * looks up the skill's title and short description in runicsAtlas by skillid.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class equipmentData:ScriptableObject, visible
{
    public bool isFromRunic;
    public string id = "";
    public string skillid = "";
    public int level = 1;
    public int manaReq = -1;
    /// <summary>
    /// A manaReq of -1 stands for no requirement, and applyEquipmentData then leaves maxMana
    /// unchanged.
    /// </summary>
    public equipmentData(string id, string skillid, bool isFromRunic = false, int level = 1, int manaReq = -1)
    {
        
        this.id = id;
        this.skillid = skillid;
        this.isFromRunic = isFromRunic;
        this.level = level;
        this.manaReq = manaReq;
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        GameObject icon = Instantiate(Resources.Load("UIResources/icon") as GameObject, targetPosition, Quaternion.identity, parent);
        icon.GetComponent<iconManager>().setIconInfo(this);
        
        return icon;
    }

    public string getSkillTitle()
    {
        // skillid must be a key in skillsTextAtlas, and the entry is cast to description.
        return ((description)runicsAtlas.skillsTextAtlas[skillid]).name;
    }

    public string getSkillSimpleDescription()
    {
        return ((description)runicsAtlas.skillsTextAtlas[skillid]).simple_description;
    }
}
