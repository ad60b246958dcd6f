using UnityEngine;

public class neutralSubNode : subRootNode
{

    // Start is called before the first frame update
    public void Start()
    {
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        // nodeID is not set here, so the existing value is used for description lookups.
        base.Start();
        maxLevel = 0;
        // A buff of 1 with max level 0 keeps this group always on.
        buffAmount = 1;
    }
}
