/*
 * Knight kind cuts incoming damage by 20%, 40% or 60%, plus any node X bonus.
 */
using UnityEngine;

public class Knight : abstractKind
{
    protected void Awake()
    {
        kindID = "Knight";
        xAmount = new float[]{0.20f, 0.40f, 0.60f};
        
        xDescriptionMult = 100f;

        threshold = new int[]{2, 4, 5};
        
        base.Awake();
    }

    public override float calculateDamageTaken(float amount){
        if(kindLevel == 0){
            return amount;
        }
        float damageFactor = (1 - xAmount[kindLevel - 1]);
        amount *= damageFactor;
        if(playermanager.hasRelic("KnightSoul")){
            // KnightSoul repeats the cut each time a roll lands under 0.5. At level 2, 100 damage
            // becomes 60, then 36 after one more success.
            while(UnityEngine.Random.Range(0f,1f) < 0.5f){
                amount *= damageFactor;
            }
        }
        return amount;
    }
}
