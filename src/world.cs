/*
 * Eleven-level tech-tree node. It overrides increaseLevel without calling the base version and
 * scales its own prices each level. It reports buffAmount, one per level, as extra slots.
 */
using UnityEngine;

public class world : abstractNode
{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "world";
        isrootNode = false;
        base.Start();
        maxLevel = 11;
        soulPrice = 1200;
        levelUpMult = 3f;
        minesPrice = new float[] { 100, 100, 100, 0, 0 };
        buffAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        level = level + 1;
        soulPrice += levelUpAdder;
        soulPrice *= levelUpMult;
        for (int i = 0; i < minesPrice.Length; i++)
        {
            // Prices triple before the fixed additions. So from level 0, by level 4 entries 0 to 4
            // all reach 8100: 100 tripled four times, 900 tripled twice, and 8100 added.
            minesPrice[i] *= 3;
        }
        if (level == 2)
        {
            minesPrice[3] += 900;
        }
        if (level == 4)
        {
            minesPrice[4] += 8100;
        }
        lighten();
        buffAmount++;
    }
    public override int getExtraSlots()
    {
        return (int)buffAmount;
    }
}
