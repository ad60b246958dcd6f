/*
 * Tech-tree node that turns bought levels into a bonus level count: each increaseLevel adds one to
 * buffAmount, and getBonusWSLevel returns that count.
 */
using UnityEngine;

public class WSCashPW : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        // Set before base.Start, which reads this node's texts from the atlas by nodeID.
        nodeID = "WSCashPW";

        isrootNode = false;

        base.Start();

        maxLevel = 500;
        // Each level changes the soul price to (price + 50) × 1.15, so 50 becomes 115 and then
        // 189.75.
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
