/*
 * Passive skill that adds level-based percentages to the health multiplier, taken from xAmount,
 * and to the armor multiplier, taken from yAmount.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class HolyShield : skill
{

    private void Awake()
    {
        xAmount = new float[] { 10, 15, 20, 25 };
        yAmount = new float[] { 20, 30,40,50 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;

        Start();
    }

    public override float getHealthMult()
    {
        return statsMult[2] + xAmount[level - 1] / 100;
    }

    public override float getArmorMult()
    {
        // At level 3 the armor multiplier gains 40 / 100 = 0.4 on top of statsMult[1].
        return statsMult[1] + yAmount[level - 1] / 100;
    }



}
