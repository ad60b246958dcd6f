/*
 * Adds a level-scaled amount, raised by the owner's skill boost, to slot 2 of each attack
 * modifier's specialAttackGrantee. The attack is shown as a fast yellow projectile. Awake sets the
 * fields before it calls Start.
 */
using UnityEngine;

public class ChainLightning : skill
{

    // Start is called before the first frame update
    void Awake()
    {
        hasAttackGrantees = true;

        specialAttackGrantee = new float[] { 0, 0, 0, 0, 0, 0 };

        xAmount = new float[] { 1, 2, 3, 4 };

        specialBulletSpeed = 50f;

        Start();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public override attackmodifier editModifier(attackmodifier modifier)
    {

        // The base is 1 to 4 by level, and the boost thresholds add 1, 1 and 2 independently, so
        // level 4 past every threshold gives 8.
        int amount = (int)xAmount[this.level - 1];
        float vitality = Owner.getSkillBoost();
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.LOW])
        {
            amount += 1;
        }
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.MEDIUM])
        {
            amount += 1;
        }
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.MAX])
        {
            amount += 2;
        }
        // Added rather than assigned, so earlier contributions to slot 2 remain.
        modifier.specialAttackGrantee[2] += amount;

        return modifier;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.yellow, 50f, bulletSprite, bulletMoveType.moveTowards, true); }
}
