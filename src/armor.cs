/*
 * A stackable buff that absorbs incoming damage point for point from its stacks, passes on only
 * what exceeds them, and removes itself once broken.
 */
using UnityEngine;

public class armor : power
{
    private void Awake()
    {
        id = "Armor";
        base.Awake();
        isDebuff = false;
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
        return Color.grey;
    }
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        if (amount < stacks)
        {
            // Fractional damage is truncated here, so a hit of 0.9 against 5 stacks is fully
            // absorbed but costs no stack.
            stacks -= (int)amount;
            return 0;
        }
        // A hit equal to the stacks also lands here: 10 against 10 stacks passes 0 through and
        // still removes the armor.
        float newamount = amount - stacks;
        stacks = 0;
        removePower();
        return newamount;
    }

    public override int defaultStacks(float applierAttack)
    {
        return Mathf.Max(1, (int)(applierAttack * 0.3f));
    }
}
