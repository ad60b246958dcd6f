/*
 * Transcendence race kind: thresholds 1, 2 and 5 give level 1 at one member, level 2 at two to
 * four members, and level 3 at five or more.
 */
using UnityEngine;

public class Transcendence : abstractKind
{

    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Transcendence";
        xAmount = new float[]{1.5f};

        threshold = new int[]{1,2,5};
        base.Awake();

    }
    // hard-coded. no need to shrink range.
    public override float getStatsMult(int statIndex){
        // At level 2, and at level 3 when the node's Y amount is 0, every stat stays at 1.
        // Otherwise stats 0, 1 and 2 use xAmount[0], which is 1.5 plus any node X.
        if(kindLevel == 2 || (kindLevel == 3 && relatedKindNode.getYAmount() == 0)){
            return 1;
        }
        if(statIndex == 0 || statIndex == 1 || statIndex == 2){
            return xAmount[0];
        }
        return 1;
    }
    public override bool activated(){
        // The kind is active at exactly one member, or at five or more when the node's Y amount is
        // positive.
        return kindLevel == 1 || (kindLevel == 3 && relatedKindNode.getYAmount() > 0);
    }
    public override string getKindThresholdString(bool addHighlight = false){
        if(relatedKindNode.getYAmount() > 0){
            // This ignores addHighlight and shows 1|5 only when the node's Y amount is positive.
            return "1|5";
        }
        return "1";
    }
}
