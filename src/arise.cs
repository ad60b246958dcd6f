/*
 * One-time node (maxLevel 1, isBoolean) costing 8000 souls and 1500 of each of the first four
 * mines; buying it sets buffAmount to 5, which getMiningAbility reports.
 */
using UnityEngine;

public class arise : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        nodeID = "arise";
        isrootNode = false;
        base.Start();
        maxLevel = 1;
        soulPrice = 8000;
        minesPrice = new float[] { 1500, 1500, 1500, 1500, 0 };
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
        // Assigned rather than added, so the value is 5 once the node is bought and 0 before.
        buffAmount = 5;
    }

    public override int getMiningAbility()
    {
        return (int)buffAmount;
    }
    #endregion
}
