using UnityEngine;

/// <summary>
/// Passive heal for all owned runics at each second's end.
/// </summary>
public class Blessing : skill
{
    void Start()
    {
        type = SkillTriggerType.passive;
        float[] hAm = {2, 4, 8, 16}; //amount of heal after a round
        healAmount = hAm;
        // xAmount and healAmount point to one array, so changing one changes both.
        xAmount = hAm;
        //converts healing amount of xAmount to bonus healing
        healBonus = new float[] {0.01f, 0.01f, 0.01f, 0.01f };
        base.Start();
    }

    void Update()
    {
    }

    public override void triggerEndOfSec()
    {
        foreach(runic r in playermanager.ownedRunics)
        {
            // Heal = flat amount + 1% of owner health; health 500 at level 1 gives 2 + 5 = 7.
            r.heal(healAmount[level - 1] + Owner.health * healBonus[level - 1]);
        }
    }
}
