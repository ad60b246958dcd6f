/*
 * Tech-tree node with ten levels. Each increaseLevel adds 0.01 to buffAmount and adds 100 to one
 * more mine price entry at levels 2, 4, 6 and 8. calcBonusStats adds buffAmount into slot 1 of the
 * caller's stats array.
 */
using UnityEngine;
public class KnightDec2 : abstractNode
{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Knight2";
        isrootNode = false;
        base.Start();
        maxLevel = 10;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        isPercentage = true;
        enemyShardPrice = 50;

    }
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        // Starting from 0, ten calls leave buffAmount near 0.1, give or take float rounding.
        buffAmount += 0.01f;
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
