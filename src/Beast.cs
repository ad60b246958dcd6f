/*
 * Beast race kind: from two members it supplies Flashing Orb ability data, built from the kind
 * level and the linked tech-tree node's amounts.
 */
using UnityEngine;

public class Beast : abstractKind
{

    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Beast";

        yAmount = new float[]{1, 2, 3};
        
        threshold = new int[]{2,4,6};

        base.Awake();
    }

    public override AbilityBonusData getCorrespondingAbilityData()
    {
        if (kindLevel > 0){
            if(relatedKindNode == null){
            // With no linked node the values are 0, 1 and 0.
            return new AbilityBonusData("Flashing Orb",kindLevel, 0, 1 , 0);
            } else {
            return new AbilityBonusData("Flashing Orb",kindLevel, 0, 1 + relatedKindNode.getXAmount() , (int)relatedKindNode.getYAmount());
            }
        } else {             
            return null;
        }
    }
}
