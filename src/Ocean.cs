/*
 * Ocean race kind: from two members it supplies Tidal Call ability data, passing the linked node's
 * Y amount and 1 plus its X amount.
 */
using UnityEngine;

public class Ocean : abstractKind
{

    protected void Awake()
    {
        yAmount = new float[]{1,2,3};
        kindtype = kindType.raceKind;
        kindID = "Ocean";
        threshold = new int[]{2,4,6};
        base.Awake();
    }


    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0){
            return new AbilityBonusData("Tidal Call",kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount() , 0);
        } else {
            return null;
        }
    }
}
