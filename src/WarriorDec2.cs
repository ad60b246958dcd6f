/*
 * Ten-level tech-tree node. increaseLevel adds a flat 2 to buffAmount and 100 to mine price
 * entries 1 to 4 at levels 2, 4, 6 and 8. calcBonusStats adds buffAmount into slot 1 of the stats
 * array.
 */
using UnityEngine;

public class WarriorDec2 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Warrior2";
        isrootNode = false;
        base.Start();
        maxLevel = 10;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        enemyShardPrice = 25;
    }
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        // Starting from 0, ten levels give 20.
        buffAmount += 2;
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
