/*
 * Holds at most one icon object under this transform. Each generateIcon call destroys the previous
 * icon, then builds a new one either from a visible object or from the shared icon prefab with the
 * given sprite, and returns it.
 */
using UnityEngine;

public class iconHolder : MonoBehaviour
{
    // Start is called before the first frame update
    public GameObject icon;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameObject generateIcon(visible v)
    {
        if (icon != null)
        {
            Destroy(icon);
        }
        icon = v.getIcon(transform.position, transform);
        return icon;
    }

    public GameObject generateIcon(Sprite s)
    {
        if (icon != null)
        { 
            Destroy(icon);
        }
        GameObject iconPrefab = Resources.Load("UIResources/icon") as GameObject;
        icon = Instantiate(iconPrefab, transform.position, Quaternion.identity, transform);
        icon.GetComponent<iconManager>().icon.sprite = s;
        return icon;
    }
}
