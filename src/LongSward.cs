/*
 * Passive skill that adds 30 to 75 percent, for levels 1 to 4, to the attack multiplier held in
 * statsMult[0].
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class LongSward : skill
{

    private void Awake()
    {
        xAmount = new float[] { 30, 45, 60, 75 };

        type = SkillTriggerType.passive;
        hasStatsBonus = true;

        Start();
    }

    public override float getAttackMult()
    {
        return statsMult[0] + xAmount[level - 1] / 100;
    }



}
