/*
 * Human race kind: from three members it supplies Golden Finger ability data, passing the linked
 * node's Y amount and 1 plus its X amount.
 */
using UnityEngine;

public class Human : abstractKind
{
    protected void Awake()
    {
        threshold = new int[]{3, 6, 8};
        yAmount = new float[]{1, 2, 3};
        
        kindtype = kindType.raceKind;
        kindID = "Human";

        base.Awake();
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0){
            return new AbilityBonusData("Golden Finger",kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount() , 0);
        } else {
            return null;
        }
    }
}
