/*
 * Five-level tech-tree node whose per-level gain comes from the public bonusAdder field.
 * increaseLevel adds it to buffAmount and adds 100 to mine price entries 1 to 4 at levels 1 to 4.
 * calcBonusStats adds buffAmount into slot 1 of the stats array.
 */
using UnityEngine;

public class neutralCoolDown: abstractNode
{
    /// <summary>
    /// Unity serializes public fields, so a value set on the component replaces this default; with
    /// 1, five levels give 5.
    /// </summary>
    public float bonusAdder = 1;

    // Start is called before the first frame update
    public void Start()
    {
 
        isrootNode = false;
        base.Start();
        maxLevel = 5;
        soulPrice = 300;
        minesPrice = new float[] { 100, 0, 0, 0, 0 };
        buffAmount = 0;
        enemyShardPrice = 100;
        levelUpMult = 1.4f;
        buffSign = "-";
    }
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount += bonusAdder;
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
