/*
 * Ten-level tech-tree node with a shard price of 25. increaseLevel adds 0.1 to buffAmount and adds
 * 100 to mine price entries 1 to 4 at levels 2, 4, 6 and 8. calcBonusStats adds buffAmount into
 * slot 1 of the stats array.
 */
using UnityEngine;
public class PriestDec2 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        // These two are assigned before base.Start() runs, while the settings below are assigned
        // after it.
        nodeID = "Priest2";
        isrootNode = false;
        base.Start();
        maxLevel = 10;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        isPercentage = true;
        enemyShardPrice = 25;
    }
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount += 0.1f;
        if (level == 2)
        {
            minesPrice[1] += 100;
        }
        if (level == 4)
        {
            minesPrice[2] += 100;
        }
        if (level == 6)
        {
            minesPrice[3] += 100;
        }
        if (level == 8)
        {
            minesPrice[4] += 100;
        }
        lighten();
    }

    public override float[] calcBonusStats(float[] bonusStats)
    {
        bonusStats[1] += buffAmount;
        return bonusStats;
    }
}
