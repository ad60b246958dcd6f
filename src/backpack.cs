using UnityEngine;
using UnityEngine.EventSystems;
public class backpack : MonoBehaviour
{
    public GameObject slot;

    private GameObject[] items;

    public int slotnum = 25;
    public GameObject slotHolder;

    // Start is called before the first frame update
    public void Awake(){
        // Needs at least slotnum children on this object; otherwise GetChild throws.
        items = new GameObject[slotnum];
        for (int i = 0; i < slotnum; i++)
        {
            items[i] = transform.GetChild(i).gameObject;
            // Slots are renamed by child order, giving slot0 to slot24 for the default count.
            items[i].name = "slot"+i;
        }
    }
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
