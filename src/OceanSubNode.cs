using UnityEngine;

public class OceanSubNode : subRootNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Ocean0";
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        // Flags are set before base.Start so it already sees the group as a boolean subroot.
        base.Start();
        maxLevel = 0;
        // A buff of 1 with max level 0 keeps this group always on.
        buffAmount = 1;
    }
}
