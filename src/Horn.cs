/*
 * Passive skill that adds 0.2 to 0.5 to the attack multiplier by level. When taken down, it gives
 * every owned runic 1 to 4 focus stacks credited to the owner.
 */
using UnityEngine;

public class Horn : skill
{
    // Start is called before the first frame update
    void Awake()
    {

        xAmount = new float[] { 20, 30, 40, 50 };
        yAmount = new float[] { 1, 2, 3, 4 };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }


    public override float getAttackMult()
    {
        return statsMult[0] + xAmount[level - 1] / 100f;
    }


    public override void onTakeDown()
    {
        foreach (runic r in playermanager.ownedRunics)
        {
            power p = ScriptableObject.CreateInstance<focus>();
            // Each runic gets its own instance, created inside the loop.
            p.stacks = (int)yAmount[level - 1];
            p.source = Owner;
            r.applyPower(p);
        }
    }
}
