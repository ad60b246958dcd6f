/*
 * A stackable debuff that raises each incoming hit by 50% plus 1% per stack, spends one stack per
 * hit and removes itself when the stacks run out.
 */
using UnityEngine;

public class vulnerable : power
{
    private void Awake()
    {
        id = "Vulnerable";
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
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Stacks are read before they are spent: 10 stacks turn a hit of 20 into 32.
        float newamount = amount * (1.5f + stacks/100f);
        stacks--;
        if (stacks <= 0)
        {
            removePower();
        }
        return newamount;
    }
}
