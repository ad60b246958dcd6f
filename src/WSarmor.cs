/*
 * Tech-tree node counting its purchased levels: each increaseLevel adds one to buffAmount, and
 * getBonusWSLevel reports it, up to 500 levels.
 */
using UnityEngine;

public class WSarmor : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        // Assigned before base.Start, which needs it to fetch this node's texts.
        nodeID = "WSarmor";

        isrootNode = false;

        base.Start();

        maxLevel = 500;
        // Each level makes the price (price + 10) × 1.03, so 40 becomes 51.5 after the first
        // purchase.
        soulPrice = 40;
        levelUpAdder = 10;
        levelUpMult = 1.03f;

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
