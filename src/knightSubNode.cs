using UnityEngine;

public class knightSubNode : subRootNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Knight0";
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        // The flags come before base.Start so it already sees the boolean group.
        base.Start();
        maxLevel = 0;
        // A buff of 1 with max level 0 makes this group count as always on.
        buffAmount = 1;
    }
}
