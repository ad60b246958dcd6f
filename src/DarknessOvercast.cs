/*
 * Supplies one overcast power per attack, credited to the owner. Its stacks come from a level
 * table that doubles each level (2, 4, 8, 16) and are raised by the owner's skill boost.
 */
using System.Collections.Generic;
using UnityEngine;

public class DarknessOvercast : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 2, 4, 8, 16 };
        base.Start();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override List<power> getPowerInAttack()
    {
        List<power> powerApplied = new List<power>();

        power p = ScriptableObject.CreateInstance<overcast>();
        p.stacks = (int)xAmount[this.level - 1];

        // Passing LOW and MEDIUM adds one stack each, but passing MAX doubles the running total
        // afterwards, so level 3 past all three gives (8+1+1)×2 = 20.
        float vitality = Owner.getSkillBoost();
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.LOW])
        {
            p.stacks += 1;
        }
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.MEDIUM])
        {
            p.stacks += 1;
        }
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.MAX])
        {
            p.stacks *= 2;
        }
        p.source = Owner;

        powerApplied.Add(p);
        return powerApplied;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.black, 12f, bulletSprite, bulletMoveType.moveTowards, true); }
}
