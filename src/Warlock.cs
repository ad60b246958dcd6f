/*
 * Warlock kind heals the dealing runic by 10, 20 or 40, plus any node X, on each damage event it
 * receives.
 */
using UnityEngine;

public class Warlock : abstractKind
{
    protected void Awake()
    {
        kindID = "Warlock";
        xAmount = new float[]{10, 20, 40};
        threshold = new int[]{2,4,5};
        
        base.Awake();
    }

    public override void onDamageDealt(float amount, runic dealer = null, Enemy taker = null, bool isCritical = false){
        if(kindLevel == 0){
            return;
        }
        // Damage with no dealer heals nothing.
        if(dealer != null){
            dealer.heal(xAmount[kindLevel - 1]);
        }
    }
}
