/*
 * A passive skill with a stats bonus. Its attack multiplier adds xAmount percent to the first
 * stats multiplier. Every hit it takes gives the owner focus stacks from yAmount, and it counts as
 * available only while the owner holds focus.
 */
using UnityEngine;

public class Awaken : skill
{
    private void Awake()
    {
        bulletSprite = Resources.Load("bulletEffects/bladeWind", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 50, 75, 100, 125 }; //increase buff effect by xx% after a round
        yAmount = new float[] { 5, 10, 15, 20};   // converts % of x amount into focusing
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        // Start is called here, after the arrays, trigger type and bonus flag are set.
        Start();
    }
    public override float getAttackMult()
    {
        // At level 2 with statsMult[0] of 1 this gives 1 + 75/100 = 1.75.
        return statsMult[0] + (xAmount[level - 1] / 100);
    }

    public override float calculateDamageTaken(float damage)
    {
        power newPower = ScriptableObject.CreateInstance<focus>();
        // Level 1 gives 5 focus stacks and level 4 gives 20.
        newPower.stacks = Mathf.FloorToInt(yAmount[level - 1]);
        newPower.source = Owner;
        Owner.applyPower(newPower);
        // The damage passes through unchanged; this hook only adds focus.
        return damage;
    }

    public override bool getAvalibility()
    {
        return Owner.hasPower("focus");
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.white, 10, bulletSprite, bulletMoveType.moveTowards, false);
    }
}
