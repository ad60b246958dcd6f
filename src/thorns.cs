/*
 * A stackable buff that, on a hit from a known source, deals its stack count back to that source
 * and halves its stacks. The incoming damage passes through unchanged.
 */
using UnityEngine;

public class thorns : power
{
    private void Awake()
    {
        id = "Thorns";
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
        return Color.green;
    }

    public override float calculateDamageTaken(float amount, creature source = null)
    {
        if (source != null)
        {
            source.takeDamage(stacks);
            stacks /= 2;
            // Integer halving goes 5, 2, 1, 0, and only 0 triggers removal. Hits with no source
            // cost nothing.
            if (stacks == 0)
            {
                removePower();
            }
        }
        return amount;
    }
    public override int defaultStacks(float applierAttack)
    {
        return Mathf.Max(1, (int)(applierAttack*0.3f));
    }
}
