/*
 * Passive skill that raises the attack multiplier by a level-based percentage and adds a flat
 * level-based amount to the range bonus.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.UI;

public class MoonChaser : skill
{

    private void Awake()
    {
        xAmount = new float[] { 20, 30, 40, 50 };
        yAmount = new float[] { 1, 1.1f,1.2f,1.3f };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;

        Start();
    }

    public override float getAttackMult()
    {
        return statsMult[0] + xAmount[level - 1] / 100;
    }

    public override float getRangeBonus()
    {
        // Unlike xAmount, yAmount is not divided by 100, so level 1 adds a full 1 to
        // statsBonus[3].
        return statsBonus[3] + yAmount[level - 1];
    }



}
