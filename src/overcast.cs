/*
 * A stackable debuff that raises each incoming hit by 1% per stack without spending stacks.
 */
using UnityEngine;

public class overcast : power
{
    private void Awake()
    {
        id = "Overcast";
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
        return Color.black;
    }
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Example: 25 stacks turn a hit of 40 into 50.
        return amount * (1 + stacks/100f);
    }
}
