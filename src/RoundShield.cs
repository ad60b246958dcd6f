/*
 * Passive skill that adds 30 to 75 percent, for levels 1 to 4, to the health multiplier held in
 * statsMult[2].
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class RoundShield : skill
{

    private void Awake()
    {
        xAmount = new float[] { 30, 45, 60, 75 };

        type = SkillTriggerType.passive;
        hasStatsBonus = true;

        Start();
    }

    public override float getHealthMult()
    {
        return statsMult[2] + xAmount[level - 1] / 100;
    }

}
