/*
 * Passive skill that raises the attack multiplier by a level-based percentage and lowers the
 * attack speed bonus by a flat 0.1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class BattleAxe : skill
{

    private void Awake()
    {
        xAmount = new float[] {50,75, 100,125 };

        type = SkillTriggerType.passive;
        hasStatsBonus = true;

        Start();
    }

    public override float getAttackMult()
    {
        // Level counts from 1, so level 2 reads 75 and adds 0.75; level must lie in 1 to 4.
        return statsMult[0] + xAmount[level-1] / 100;
    }

    public override float getAttackSpeedBonus()
    {
        return statsBonus[1]-0.1f;
    }
    

}
