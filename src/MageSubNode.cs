using UnityEngine;

public class MageSubNode : subRootNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Mage0";
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        // isBoolean and isSubRootNode are set before base.Start so it already sees them.
        base.Start();
        maxLevel = 0;
        // A buff of 1 with max level 0 makes this group always on.
        buffAmount = 1;
    }
}
