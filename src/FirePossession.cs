/*
 * Passive skill that adds 2 to 8 to the owner's attack multiplier by level. Through editModifier
 * it also adds its burn and vulnerable powers to each attack modifier, makes the owner the
 * rotation source and sets specialAttackGrantee slot 5 to 4. Awake sets the passive type and
 * hasStatsBonus before Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class FirePossession : skill
{
    // Start is called before the first frame update
    void Awake()
    {
        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 200f, 400f, 600f, 800f };
        yAmount = new float[] { 5, 10, 15, 20 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override float getAttackMult()
    {
        // xAmount holds percentages, so level 1 adds 200/100 = 2 to statsMult[0].
        return statsMult[0] + xAmount[level - 1] / 100f;
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        foreach (power p in getPowerInAttack())
        {
            modifier.powerApplied.Add(p);
        }
        modifier.rotateFrom = Owner.gameObject;
        // Plain assignment, so any other value in slot 5, larger or smaller, is replaced by 4.
        modifier.specialAttackGrantee[5] = 4f;
        return modifier;
    }

    public override List<power> getPowerInAttack()
    {
        List<power> tempPowerApplied = new List<power>();
        power burnPower = ScriptableObject.CreateInstance<burn>();
        // Burn stacks equal the owner's attack truncated to an int at every level; only vulnerable
        // scales with level, from 5 to 20.
        burnPower.stacks = (int)(Owner.attack);
        burnPower.source = Owner;
        tempPowerApplied.Add(burnPower);

        power p = ScriptableObject.CreateInstance<vulnerable>();
        p.stacks = (int)yAmount[level - 1];
        p.source = Owner;
        tempPowerApplied.Add(p);

        return tempPowerApplied;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.red, 10f, bulletSprite, bulletMoveType.moveTowards, true); }
}
