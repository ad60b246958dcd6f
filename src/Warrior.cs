/*
 * Warrior kind raises stat 1 by a flat 3, 6 or 12 and multiplies it by 1.3, 1.45 or 1.6. Other
 * stats are untouched.
 */
using UnityEngine;

public class Warrior : abstractKind
{
    protected void Awake()
    {
        kindID = "Warrior";
        xAmount = new float[]{3, 6, 12};
        yAmount = new float[]{0.3f, 0.45f, 0.6f};
        threshold = new int[]{3,5,7};

        // Descriptions show 0.3 as 30.
        yDescriptionMult = 100f;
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
        if(statIndex == 1){
            return xAmount[kindLevel - 1];
        }
        return 0;
    }
    public override float getStatsMult(int statIndex){
        if (kindLevel == 0){
            return 1f; 
        }
        if(statIndex == 1){
            // At level 3, 1 + 0.6 gives 1.6, plus any node Y bonus.
            return 1f + (yAmount[kindLevel - 1]);
        }
        return 1f;
    }
}
