/*
 * Ten-level tech-tree node. increaseLevel adds a flat 3 to buffAmount and adds 100 to mine price
 * entries 1 to 4 at levels 2, 4, 6 and 8. calcBonusStats adds buffAmount into slot 1 of the stats
 * array.
 */
using UnityEngine;
public class WarlockDec2 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Warlock2";
        isrootNode = false;
        base.Start();
        maxLevel = 10;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        enemyShardPrice = 50;
    }
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        // Starting from 0, ten levels give 30.
        buffAmount += 3;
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
