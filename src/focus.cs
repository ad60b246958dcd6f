/*
 * A stackable buff that spends a stack on each outgoing hit and multiplies the hit by 1.5 plus 1%
 * per remaining stack; its mirror is a weak debuff with the same stacks.
 */
using UnityEngine;

public class focus : power
{
    private void Awake()
    {
        id = "focus";
        base.Awake();
        stacktype = StackType.stackable;
        decayWithWave = true;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }
    public override float calculateDamageDealt(float amount)
    {
        stacks--;
        if (stacks <= 0)
        {
            removePower();
        }
        // The stack is spent first, so with 11 stacks a hit of 10 becomes 10 × 1.6 = 16.
        return amount * (1.5f + stacks / 100f);
    }
    public override power mirror()
    {
        weak m = ScriptableObject.CreateInstance<weak>();
        m.stacks = stacks;
        m.source = source;
        return m;
    }
}
