/*
 * One-time node (maxLevel 1, isBoolean) costing 6000 souls plus 1200, 1000 and 800 of the first
 * three mines; buying it makes getMiningAbility return 4.
 */
using UnityEngine;
public class bright : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        nodeID = "bright";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 6000;
        minesPrice = new float[] { 1200, 1000, 800, 0, 0 };
        buffAmount = 0;
        isBoolean = true;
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
        // Overwrites instead of adding, so buffAmount is either 0 or 4.
        buffAmount = 4;
    }
    public override int getMiningAbility()
    {

        return (int)buffAmount;
    }
    #endregion
}
