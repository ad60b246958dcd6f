/*
 * Strengthens the owner's attack modifiers by adding this skill's attack powers and a level-based
 * boost to the dpm value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class SunChasing : skill
{
    void Awake()
    {
        // The tables are set after Start runs, so whatever Start sets is then overwritten by these
        // values.
        Start();
        xAmount = new float[] {400, 600, 800, 1000};
        specialBulletSpeed = 8;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(1f,0.41568627450980394f,0f), 8,bulletSprite, bulletMoveType.moveTowards, true);
    }


    public override attackmodifier editModifier(attackmodifier modifier)
    {

        List<power> powersToCheck = getPowerInAttack();
        foreach(power p in powersToCheck)
        {
            modifier.powerApplied.Add(p);
        }
        // Level 1 adds 400 / 100 = 4 to dpm, and level 4 adds 10.
        modifier.dpm += xAmount[level - 1] / 100;
        return modifier;
    }
}
