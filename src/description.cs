/*
 * A serializable text record for an in-game entry, identified by key, holding a name and simple,
 * full and favour descriptions. It can spawn an icon of itself or fill an existing one. textSet
 * groups these records into one array per category, the shape that runner turns into JSON.
 */
using UnityEngine;


[System.Serializable]
public class description : visible
{
    public string key;
    public string name;
    public string simple_description;
    public string full_description;
    public string favour_description;

    /// <summary>
    /// Every parameter defaults to empty, so a bare constructor call gives a record of empty
    /// strings.
    /// </summary>
    public description(string key = "", string name = "", string simple_description ="", string full_description = "", string favour_description = "")
    {
        this.key = key;
        this.name = name;
        this.simple_description = simple_description;
        this.full_description = full_description;
        this.favour_description = favour_description;
    }

    public GameObject getIcon(Vector3 targetPosition, Transform parent)
    {
        // Instantiates the icon prefab through gameManager.authorizeInstantiate at the given
        // position under parent, then fills it with this record in white with no sprite.
        GameObject result = gameManager.authorizeInstantiate((Resources.Load("UIResources/icon") as GameObject), targetPosition, Quaternion.identity, parent);
        result.GetComponent<iconManager>().setIconInfo(this, Color.white, null, false);
        return result;
    }

    public void setIconInfo(iconManager icon, Color color, Sprite sprite)
    {
        // Unlike getIcon, this fills an existing icon with a caller-chosen colour and sprite.
        icon.GetComponent<iconManager>().setIconInfo(this, color, sprite, false);
    }
}


/// <summary>
/// JsonUtility maps each array field name to a JSON key of the same name.
/// </summary>
[System.Serializable]
public class textSet
{
    public description[] runic_descriptions;
    public description[] skills_descriptions;
    public description[] kinds_descriptions;
    public description[] node_descriptions;
    public description[] equipment_descriptions;
    public description[] ability_descriptions;
    public description[] enemy_descriptions;
    public description[] item_descriptions;
    public description[] rune_entries_descriptions;
    public description[] cards_descriptions;
    public description[] achievements_descriptions;
    public description[] grids_descriptions;
    public description[] goods_descriptions;
}
