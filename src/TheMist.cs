/*
 * At the end of every second, restores mana to every owned runic. The amount grows with level and
 * with vitality boost thresholds.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TheMist : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 0.25f, 0.5f, 0.75f, 1f };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public override void triggerEndOfSec()
    {
        float toRegen = xAmount[level - 1];
        // Each bonus is half of the unboosted amount, so the three bonuses do not compound.
        float originalValue = toRegen;
        //Check buff
        float vitalityLevel = Owner.getSkillBoost();
        if (vitalityLevel > Elemental.vitalityBuffThresholds[(int)buffLevel.LOW])
        {
            toRegen += 0.5f * originalValue;
        }
        if (vitalityLevel > Elemental.vitalityBuffThresholds[(int)buffLevel.MEDIUM])
        {
            toRegen += 0.5f * originalValue ;
        }
        // Passing all three thresholds doubles the base plus a half. At level 2 that is 0.5 + 0.75
        // = 1.25 mana per runic.
        if (vitalityLevel > Elemental.vitalityBuffThresholds[(int)buffLevel.MAX])
        {
            toRegen += 0.5f * originalValue;
        }
        foreach (runic r in playermanager.ownedRunics)
        {
            r.regenMana(toRegen);
        }
    }
}
