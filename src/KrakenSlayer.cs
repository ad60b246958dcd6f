/*
 * Passive skill that raises the attack multiplier by a level-based percentage and doubles every
 * third damage value it is asked to adjust.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class KrakenSlayer : skill
{
    private int count;
    private void Awake()
    {
        xAmount = new float[] { 20, 30, 40, 50 };

        type = SkillTriggerType.passive;
        hasStatsBonus = true;

        Start();
    }

    public override float getAttackMult()
    {
        return statsMult[0] + xAmount[level - 1] / 100;
    }
    

    public override float calculateDamageDealt(float damage)
    {
        count++;
        if (count%3==0)
        {
            // Subtracting 3 returns count to 0, so calls 3, 6 and 9 double the damage and the
            // counter stays between 0 and 2.
            count = count - 3;
            return damage * 2;

        }

        return damage;
    }

}
