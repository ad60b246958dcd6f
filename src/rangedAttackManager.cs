/*
 * Forwards Front and FriendlyCreature trigger events from this collider to the parent Enemy, so
 * targets inside this collider are picked up as if they touched the enemy itself. Home and halo
 * contacts are not forwarded, so those still depend on the enemy's own collider.
 */
using UnityEngine;

public class rangedAttackManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnTriggerStay(Collider other)
    {
        if(other.transform.tag == "Front")
        {
            GetComponentInParent<Enemy>().OnTriggerStay(other);
        }
        if(other.transform.tag == "FriendlyCreature")
        {
            GetComponentInParent<Enemy>().OnTriggerStay(other);
        }
    }

    public void OnTriggerExit(Collider other)
    {
        if (other.transform.tag == "Front")
        {
            GetComponentInParent<Enemy>().OnTriggerExit(other);
        }
        if (other.transform.tag == "FriendlyCreature")
        {
            GetComponentInParent<Enemy>().OnTriggerExit(other);
        }
    }
}
