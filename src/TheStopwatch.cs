/*
 * A passive skill that gives each edited attack a small level-based chance of gaining double
 * strike.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TheStopwatch : skill
{
    private void Awake()
    {
        skillID = "TheStopwatch";
        xAmount = new float[] { 1, 2, 3, 4 };
        type = SkillTriggerType.passive;
        // Start is called only after the identifier, table and type are set.
        Start();
    }
    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // The roll is a float from 0 to 100, so level 1 gives a 1% chance and level 4 gives 4%.
        if(Random.Range(0,100f) < xAmount[level - 1])
        {
            modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.DOUBLE_STRIKE] = 99;
        }
        return modifier;
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.blue, 50, bulletSprite, bulletMoveType.moveTowards, true);
    }

}
