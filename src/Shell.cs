using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Shell : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] {50, 60, 70, 80 };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

     
    public override float calculateDamageTaken(float damage)
    {
        // The reduction applies only below half health, where damage taken is scaled to xAmount
        // percent; at level 1, 100 becomes 50.
        if (Owner.currentHealth < Owner.health / 2f)
        {
            return damage * xAmount[level - 1]/100;
        }
        else
        {
            return damage;
        }
    }
}
