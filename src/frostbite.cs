/*
 * A unique debuff that raises each hit its owner takes by 1% per stack of the owner's Freeze
 * power. Damage is unchanged when no Freeze is present, and Frostbite's own stacks play no part.
 */
using UnityEngine;

public class frostbite : power
{
    private void Awake()
    {
        id = "Frostbite";
        base.Awake();
        isDebuff = true;
        stacktype = StackType.unique;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void triggerEndOfSecond()
    {
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.blue;
    }
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        power p = owner.findPowerByStr("Freeze");
        if (p == null)
        {
            return amount;
        }
        // Example: 30 Freeze stacks turn a hit of 20 into 26.
        return amount * (1 + p.stacks/100f);
    }

    public override int defaultStacks(float applierAttack)
    {
        return 1;
    }
}
