using UnityEngine;

public class WarriorSubNode : subRootNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Warrior0";
        isrootNode = false;
        isSubRootNode = true;
        isBoolean = true;
        // The flags come before base.Start so it already treats this as a boolean group.
        base.Start();
        maxLevel = 0;
        // A buff of 1 with max level 0 makes this group always on.
        buffAmount = 1;
    }
}
