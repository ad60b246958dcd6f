/*
 * Three-level node that adds 10 starting cash per level. increaseLevel raises buffAmount by 10 and
 * asks the player to recalculate, and calculateStartingCash adds buffAmount to the value passed
 * in.
 */
using UnityEngine;

public class climb : abstractNode
{
    // Start is called before the first frame update
    public new void Start()
    {
        nodeID = "climb";
        isrootNode = false;
        base.Start();
        maxLevel = 3;
        soulPrice = 400;
        // levelUpAdder and levelUpMult are not set here, so the component's own values apply.
        minesPrice = new float[] { 200, 100, 0, 0, 0 };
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
        buffAmount += 10;
        // Runs after buffAmount changes; at level 3, calculateStartingCash adds 30.
        techtreemanager.player.calculateStartingCash();
    }

    public override float calculateStartingCash(float startingCash)
    {
        return startingCash + buffAmount;
    }
    #endregion
}
