/*
 * A passive skill that lowers attack speed by 0.2 on top of statsBonus[1]. It also adds grantee
 * points to slot 5 of every attack modifier it edits, and the amount grows with the owner's total
 * skill boost.
 */
using UnityEngine;

public class BoulderThrowing : skill
{
    private void Awake()
    {
        skillID = "BoulderThrowing";
        xAmount = new float[] { -0.2f, -0.2f, -0.2f, -0.2f };
        yAmount = new float[] { 4, 5, 6 , 7 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // The base points come from yAmount, and each vitality threshold strictly exceeded adds
        // one. Passing MAX sets the total to 10 outright, so at level 1, passing LOW and MEDIUM
        // but not MAX gives 4 + 1 + 1 = 6.
        float extraStrGrantee = yAmount[level - 1];
        float totalSkillBonus = Owner.getSkillBoost();
        if (totalSkillBonus > Elemental.vitalityBuffThresholds[(int)buffLevel.LOW])
        {
            extraStrGrantee += 1;
        }
        if (totalSkillBonus > Elemental.vitalityBuffThresholds[(int)buffLevel.MEDIUM])
        {
            extraStrGrantee += 1;
        }
        if (totalSkillBonus > Elemental.vitalityBuffThresholds[(int)buffLevel.MAX])
        {
            extraStrGrantee = 10;
        }
        modifier.specialAttackGrantee[5] += extraStrGrantee;
        return modifier;
    }

    public override float getAttackSpeedBonus()
    {
        return statsBonus[1] + xAmount[level - 1];
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color32(191, 71, 0, 255), 8, bulletSprite, bulletMoveType.moveTowards, true);
    }
}
