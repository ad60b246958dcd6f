/*
 * Five-level tech-tree node. Each increaseLevel adds 3 to buffAmount and adds 100 to the next mine
 * price entry at levels 1 to 4. calcBonusStats adds buffAmount into slot 1 of the stats array.
 */
using UnityEngine;

public class OceanDec3 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Ocean3";
        isrootNode = false;
        base.Start();
        maxLevel = 5;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        enemyShardPrice = 50;
        levelUpMult = 1.4f;
        buffSign = "-";
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        // Starting from 0, five levels bring buffAmount to 15.
        buffAmount += 3;
        // Entries 1 to 4 open one per level here, rather than every other level as in the
        // ten-level nodes.
        if (level == 1)
        {
            minesPrice[1] += 100;
        }
        if (level == 2)
        {
            minesPrice[2] += 100;
        }
        if (level == 3)
        {
            minesPrice[3] += 100;
        }
        if (level == 4)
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
