/*
 * Tech-tree node with a lower cap of 150 levels; every purchase adds one to buffAmount, which
 * getBonusWSLevel returns.
 */
using UnityEngine;

public class WSattackspeed : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        // Set before base.Start, since base.Start uses it to look up the node's texts.
        nodeID = "WSattackspeed";

        isrootNode = false;

        base.Start();

        // Capped at 150 levels; the 20-soul price becomes (20 + 10) × 1.1 = 33 after one level.
        maxLevel = 150;
        soulPrice = 20;
        levelUpAdder = 10;
        levelUpMult = 1.1f;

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
