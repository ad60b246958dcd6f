/*
 * Tech-tree node capped at three levels. Each increaseLevel adds 1 to buffAmount and adds larger
 * mine costs early. calcBonusStats adds buffAmount into slot 1 of the stats array.
 */
using UnityEngine;

public class MageDec2 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Mage2";
        isrootNode = false;
        base.Start();
        maxLevel = 3;
        soulPrice = 300;
        minesPrice = new float[] { 200, 0, 0, 0, 0 };
        buffAmount = 0;
        enemyShardPrice = 100;
        buffSign = "-";
        levelUpMult = 2;

    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount++;
        // Level 1 adds 400 to entries 1 and 2, and level 2 adds 800 to entries 3 and 4, so all
        // four are raised within the first two levels.
        if (level == 1)
        {
            minesPrice[1] += 400;
        }
        if (level == 1)
        {
            minesPrice[2] += 400;
        }
        if (level == 2)
        {
            minesPrice[3] += 400 * 2;
        }
        if (level == 2)
        {
            minesPrice[4] += 400 * 2;
        }
        lighten();
    }
    public override float[] calcBonusStats(float[] bonusStats)
    {
        bonusStats[1] += buffAmount;
        return bonusStats;
    }
}
