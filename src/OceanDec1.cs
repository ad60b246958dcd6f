/*
 * Ten-level tech-tree node. Every increaseLevel adds 0.1 to buffAmount, and at levels 2, 4, 6 and
 * 8 mine price entries 1, 2, 3 and 4 each gain 100. calcBonusStats adds buffAmount into slot 1 of
 * the stats array.
 */
using UnityEngine;

public class OceanDec1 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Ocean1";
        isrootNode = false;
        base.Start();
        maxLevel = 10;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        enemyShardPrice = 50;
        isPercentage = true;
    }

    // Update is called once per frame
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
        // Changes the caller's array in place and hands back the same reference, so the array
        // needs at least two entries.
        bonusStats[1] += buffAmount;
        return bonusStats;
    }
}
