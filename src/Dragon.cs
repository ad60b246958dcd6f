/*
 * Dragon race kind: from two members it supplies Golden Board ability data, passing the linked
 * node's Y amount and 1 plus its X amount.
 */
using UnityEngine;

public class Dragon : abstractKind
{

    protected void Awake()
    {
        yAmount = new float[]{1, 2, 3};
        kindtype = kindType.raceKind;
        kindID = "Dragon";
        threshold = new int[]{2,4,5};
        base.Awake();
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0){
            return new AbilityBonusData("Golden Board",kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount(), 0);
        } else {
            return null;
        }
    }
}
