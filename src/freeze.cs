/*
 * A stackable debuff that slows its owner's movement by 1% per stack, up to 67%, and loses one
 * stack each second. With the IceCube relic it also cuts the owner's outgoing hits by the same
 * percent, down to no less than 33%.
 */
using UnityEngine;

public class freeze : power
{
    private void Awake()
    {
        id = "Freeze";
        base.Awake();
        isDebuff = true;
        stacktype = StackType.stackable;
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
        stacks--;
        // Removal waits until stacks go below zero, so a freeze with 2 stacks is queued for
        // removal on the third tick.
        if (stacks < 0)
        {
            removePower();
        }
    }
    public override float calcMovementMult(float movement)
    {
        int slowPercent = Mathf.Min(67,stacks);
        // Example: 40 stacks leave 60% of movement; 90 stacks hit the cap and leave 33%.
        return movement * (1 - (slowPercent / 100f));
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.blue;
    }

    public override int defaultStacks(float applierAttack)
    {
        return 10;
    }
    public override float calculateDamageDealt(float amount)
    {
        if (gamemanager.playermanager.hasRelic("IceCube"))
        {
            return amount * Mathf.Max(0.33f, 1-(stacks/100f));
        }
        else
        {
            return amount;
        }
    }
}
