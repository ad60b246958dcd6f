/*
 * Judger kind adds 100, 300 or 900 to global stat 2 at levels 1 to 3.
 */
using UnityEngine;

public class Judger : abstractKind
{
    protected void Awake()
    {
        kindID = "Judger";
        xAmount = new float[]{100,300,900};
        threshold = new int[]{2,4,6};
        base.Awake();
    }

    //calculate global power here.
    public override float[] calcGlobalStatsBonus(float[] stats){
        if(kindLevel == 0){
            return stats;
        }
        stats[2] += xAmount[kindLevel - 1];
        if(playermanager.hasRelic("JudgerSoul")){
            // JudgerSoul adds 3 to the power of level − 1 to stat 0, giving 1, 3 or 9.
            stats[0] += Mathf.Pow(3f, (kindLevel - 1));
        }
        return stats;
    }
}
