/*
 * Marksman kind adds yAmount to stat 3. It multiplies stat 0 by 1 plus xAmount, then by the
 * HunterSoul relic's xAmount when the player holds that relic.
 */
using UnityEngine;

public class Marksman : abstractKind
{
    protected void Awake()
    {
        kindID = "Marksman";
        xAmount = new float[]{0.4f, 0.8f, 1.2f};
        yAmount = new float[]{0.3f, 0.6f, 1f};
        threshold = new int[]{3,5,7};
        
        xDescriptionMult = 100f;
        base.Awake();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public override float getStatsBonus(int statIndex){
        if (kindLevel == 0){
            return 0;
        }
        if(statIndex == 3){
            return yAmount[kindLevel - 1];
        }
        return 0;
    }
    public override float getStatsMult(int statIndex){
        float res = 1f;
        if (kindLevel == 0){
            res = 1f; 
        }else if (statIndex == 0){
            // At level 2, 1 + 0.8 gives 1.8.
            res = 1f + (xAmount[kindLevel - 1]);
        }else{
            res = 1f;
        }
        // The relic factor is applied at every level, including 0, so stat 0 can differ from 1
        // while the kind is inactive.
        if(statIndex == 0){
            //multiply damage by hunter soul's bonus
            relicBonus curRelic = playermanager.getRelic("HunterSoul");
            if(curRelic != null){
                res *= curRelic.xAmount;
            }
        }
        return res;
    }

}
