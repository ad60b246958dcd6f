/*
 * Mech race kind: from two members it supplies Battle Front ability data, built from the linked
 * node's Y amount and 1 plus its X amount.
 */
using UnityEngine;

public class Mech : abstractKind
{
    protected void Awake()
    {
        yAmount = new float[]{1,2,3};
        kindtype = kindType.raceKind;
        kindID = "Mech";
        threshold = new int[]{2,4,5};
        base.Awake();
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0){
            if(relatedKindNode == null){
            // With no linked node the values are 0, 1 and 0.
            return new AbilityBonusData("Battle Front",kindLevel, 0, 1 , 0);
            } else {
            return new AbilityBonusData("Battle Front",kindLevel, relatedKindNode.getYAmount(), 1 + relatedKindNode.getXAmount() , 0);
            }
        } else {             
            return null;
        }
    }
}
