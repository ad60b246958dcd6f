/*
 * A cell for crafting. Placement goes straight through baseGrid, and craftObject pays the object's
 * sell price to the player, destroys it and removes it from ownedRunics.
 */
using System.Collections.Generic;
using UnityEngine;
using Excel;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class craftingGrid : baseGrid
{
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    public override void acceptObject(placeableObject po)
    {
        base.acceptObject(po);
        
            
    }

    public void craftObject(placeableObject po)
    {

        playermanager.getCash(po.calculateSellPrice());
        Destroy(po.gameObject);
        playermanager.ownedRunics.Remove(po);
    }
}
