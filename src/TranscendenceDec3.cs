/*
 * Single-level tech-tree node whose full mine cost is set up front in Start. Its one increaseLevel
 * adds 5 to buffAmount, and calcBonusStats adds that into slot 1 of the stats array.
 */
using UnityEngine;

public class TranscendenceDec3 : abstractNode
{

    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "Transcendence3";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 2000;
        minesPrice = new float[] { 1200, 1200, 1200,1000, 0 };
        buffAmount = 0;
        enemyShardPrice = 500;
        levelUpMult = 1.4f;
        buffSign = "=";
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        // Unlike the multi-level nodes, no mine price entry changes on level-up.
        buffAmount += 5;
        lighten();
    }
    public override float[] calcBonusStats(float[] bonusStats)
    {
        bonusStats[1] += buffAmount;
        return bonusStats;
    }
}
