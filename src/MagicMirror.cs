/*
 * Active skill that, on activation, gives the owner 1 to 4 mirror stacks by level. Through
 * getArmorMult it also adds 0.2 to 0.5 to the armor multiplier.
 */
using UnityEngine;

public class MagicMirror : skill
{
    // Start is called before the first frame update
    void Awake()
    {

        xAmount = new float[] { 20, 30, 40, 50 };
        yAmount = new float[] { 1, 2, 3, 4 };
        type = SkillTriggerType.active;
        hasStatsBonus = true;
        Start();
    }


    public override void activate()
    {

        power p = ScriptableObject.CreateInstance<mirror>();
        p.stacks=(int)yAmount[level - 1];
        p.source=Owner;
        Owner.applyPower(p);        base.activate();
    }

    public override float getArmorMult()
    {
        // Level 3 adds 40/100 = 0.4 to statsMult[1].
        return statsMult[1] + xAmount[level - 1] / 100f;
    }
}
