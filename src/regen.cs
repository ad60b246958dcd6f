/*
 * A buff that heals its owner by its stack count each second, then halves the stacks and removes
 * itself at zero. Its mirror is burn, while burn, poison and bleed all mirror into regen.
 */
using UnityEngine;

public class regen : power
{
    private void Awake()
    {
        id = "Regen";
        base.Awake();
        isDebuff = false;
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
        if (owner != null)
        {
            owner.heal(stacks);
        }
        // Example: 6 stacks heal 6, then 3, then 1, and then the power is queued for removal.
        stacks /= 2;
        if (stacks <= 0)
        {
            removePower();

        }
    }
    public override power mirror()
    {
        burn mirrored = ScriptableObject.CreateInstance<burn>();
        mirrored.stacks = stacks;
        mirrored.source = source;
        return mirrored;
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.green;
    }

    public override int defaultStacks(float applierAttack)
    {
        return Mathf.Max(1, (int)(applierAttack*0.3f));
    }
}
