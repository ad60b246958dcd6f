/*
 * Tech-tree node whose purchases raise a bonus level: increaseLevel adds one to buffAmount, and
 * getBonusWSLevel reports it as an int.
 */
using UnityEngine;

public class WSSoulPW : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        // Must be assigned before base.Start, because base.Start looks up the description texts by
        // this ID.
        nodeID = "WSSoulPW";

        isrootNode = false;

        base.Start();

        maxLevel = 500;
        // The price grows as (price + 50) × 1.15 per level, so the first purchase turns 50 into
        // 115.
        soulPrice = 50;
        levelUpAdder = 50;
        levelUpMult = 1.15f;


        minesPrice = new float[5];

        buffAmount = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (hovered)
        {
            if (Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(0))
            {

                selectOrUnselect();


            }

        }

    }

    #region data

    public override void increaseLevel()
    {
        base.increaseLevel();
        buffAmount += 1;
    }

    public override int getBonusWSLevel() { return (int)buffAmount; }
    #endregion
}
