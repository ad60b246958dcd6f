/*
 * An output cell that gates removal. An object the player already owns leaves freely, while an
 * unowned runic must pass checkCanAcquire and then acquireRunic. A false return keeps the object
 * on this cell.
 */
using UnityEngine;

public class resultingGrid : baseGrid
{
    
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void acceptObject(placeableObject po)
    {
        base.acceptObject(po);
    }

    public override bool loseObject(placeableObject po)
    {
        if(playermanager.ownedRunics.Contains(po))
        {
            return base.loseObject(po);
        }
        else if(po is runic)
        {
            if(!playermanager.checkCanAcquire((runic)po))
            {
                return false;
            }
            else 
            {
                if(!playermanager.acquireRunic((runic)po)) 
                { 
                    return false;
                }
            }
        }
        // Unowned non-runic objects fall through to the base release.
        return base.loseObject(po);
    }
}
