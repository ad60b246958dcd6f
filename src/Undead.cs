/*
 * Undead race kind supplies haste as a percent.
 */
using UnityEngine;

public class Undead : abstractKind
{

    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Undead";
        xAmount = new float[]{0.2f, 0.3f, 0.5f};

        threshold = new int[]{2, 4, 6};

        xDescriptionMult = 100;

        base.Awake();

    }
    public override float getHaste(){
        if(kindLevel == 0){
            return 0;
        }
        // An entry of 0.2 gives 20, and the node X bonus is scaled the same way.
        return xAmount[kindLevel - 1] * 100;
    }
    
}
