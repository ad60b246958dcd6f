/*
 * Builds the powers this skill attaches to an attack, both credited to the owner. The first is a
 * blinded power whose stacks come from the level table plus bonuses from the owner's skill boost.
 * The second is a single blindImmune stack. Start fills the table before base Start runs.
 */
using System.Collections.Generic;
using UnityEngine;

public class BrilliantLight : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 2f, 3f, 4f, 5f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override List<power> getPowerInAttack()
    {
        List<power> tempPowerApplied = new List<power>();

        power p = ScriptableObject.CreateInstance<blinded>();
        // xAmount holds whole numbers, so the cast loses nothing; level 2 starts at 3 stacks.
        p.stacks = (int)xAmount[this.level - 1];

        // The three checks are independent and cumulative: above LOW adds 1, above MEDIUM 1 more,
        // above MAX 2 more, so level 2 past all three gives 3+1+1+2 = 7.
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
            p.stacks += 2;
        }
        p.source = Owner;

        tempPowerApplied.Add(p);

        power p2 = ScriptableObject.CreateInstance<blindImmune>();
        p2.stacks = 1;
        p2.source = Owner;
        tempPowerApplied.Add(p2);

        return tempPowerApplied;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.yellow, 12f, bulletSprite, bulletMoveType.moveTowards, true); }
}
