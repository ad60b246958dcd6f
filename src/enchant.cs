/*
 * A stackable buff whose merging also adds up a fractional remainder carried on each enchant
 * instance and turns whole units of it into extra stacks. Limited and unique merges follow the
 * base rules.
 */
using UnityEngine;

public class enchant : power
{
    public float remainder;
    private void Awake()
    {
        id = "Enchant";
        base.Awake();
        stacktype = StackType.stackable;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void stackPower(power p)
    {
        if (p.stacktype == StackType.stackable)
        {
            if (maxAcquiredStacks == -1)
            {
                maxAcquiredStacks = Mathf.Max(stacks, p.stacks);

            }
            else
            {
                maxAcquiredStacks = Mathf.Max(maxAcquiredStacks, p.stacks);
            }
            stacks += p.stacks;

            // The incoming power must be an enchant, or the cast throws. Example: remainders 0.6
            // and 0.7 make 1.3, which adds 1 stack and keeps 0.3.
            remainder += ((enchant)p).remainder;
            if (remainder >=1)
            {
                stacks += Mathf.FloorToInt(remainder);
                remainder -= Mathf.FloorToInt(remainder);
            }
            return;
        }
        if(p.stacktype == StackType.limited)
        {
            stacks = Mathf.Min(p.stacks + stacks,2*p.stacks);
            return;
        }
        if (p.stacktype == StackType.unique)
        {
            stacks = Mathf.Max(p.stacks, stacks);
            return;
        }

    }
    public override Color getPowerIndicatorColor()
    {
        return Color.blue;
    }
}
