/*
 * Gives the owner's attacks fire effects. Normal attacks add a burn only when the skill boost
 * passes the top threshold. Each enemy spawn triggers one direct burn shot at that enemy. The
 * modifier edit also marks attacks to explode on burnt targets.
 */
using System.Collections.Generic;
using UnityEngine;

public class RageFire : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 1, 1.5f, 2, 2.5f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public override List<power> getPowerInAttack()
    {
        List<power> valueToReturn = new List<power>();
        // Check elemental buff
        if (Owner.getSkillBoost() > Elemental.vitalityBuffThresholds[(int)buffLevel.MAX])
        {
            power powerToApply = ScriptableObject.CreateInstance("burn") as burn;
            // The burn is a third of the spawn burn's base, cut to an integer. For example, level
            // 3 with attack 30 gives 2 * 30 / 3 = 20 stacks.
            powerToApply.stacks = (int)(damageBonus[level - 1] * Owner.attack / 3);
            powerToApply.source = Owner;
            valueToReturn.Add(powerToApply);
        }
        return valueToReturn;
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // This is set before the base call, so the base edit already sees the explosion value.
        modifier.explodeOnBurntTarget = 1.5f;
        modifier = base.editModifier(modifier);
        return modifier;
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red, 8,bulletSprite, bulletMoveType.moveTowards, true);
    }

    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        if (!Owner.getValidity()) return; //Ignore when no longer owned
        

        attackmodifier attackModifierHit = Owner.getAttackModifier();
        power burnPower = ScriptableObject.CreateInstance("burn") as burn;
        // The burn scales with level and attack. For example, level 1 with attack 10 gives 10
        // stacks before any boost.
        burnPower.stacks = (int)(damageBonus[level - 1] * Owner.attack);
        float vitalityLevel = Owner.getSkillBoost();
        // Check vitality buff
        if(vitalityLevel > Elemental.vitalityBuffThresholds[(int)buffLevel.LOW])
        {
            burnPower.stacks += (int)(0.2f * Owner.attack);
        }
        if (vitalityLevel > Elemental.vitalityBuffThresholds[(int)buffLevel.MEDIUM])
        {
            burnPower.stacks += (int)(0.3f * Owner.attack);
        }
        burnPower.source = Owner;
        attackModifierHit.powerApplied.Add(burnPower);
        // The shot is aimed at the spawned enemy's object, not at a target chosen by the owner.
        Owner.attackAction(1, attackModifierHit, e.gameObject, false, true, false, new bulletEffect(Color.red, 10));
    }
}
