/*
 * One-time node (maxLevel 1, isBoolean) costing 1600 souls and 300 of each of the first two mines;
 * buying it sets buffAmount to 3, returned by getMiningAbility.
 */
using UnityEngine;

public class astral : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        nodeID = "astral";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 1600;
        minesPrice = new float[] { 300, 300, 0, 0, 0 };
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
        // A fixed value, not a sum: repeated calls still leave 3.
        buffAmount = 3;
    }
    public override int getMiningAbility()
    {
        return (int)buffAmount;
    }
    #endregion
}
