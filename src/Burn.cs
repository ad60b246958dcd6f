/*
 * A debuff that makes its owner lose health equal to its stacks each second, after a 0.01 second
 * delay. It then halves the stacks and removes itself at zero; its mirror is regeneration.
 */
using UnityEngine;

public class burn : power
{
    private void Awake()
    {
        id = "Burn";
        base.Awake();
        isDebuff = true;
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
            owner.delayLoseHealth(stacks,0.01f,source);
        }

        // Integer halving: 5 stacks deal 5, then 2, then 1, and after that last tick the power is
        // queued for removal.
        stacks = stacks / 2;
        if (stacks <= 0)
        {
            removePower();
        }
    }
    public override power mirror()
    {
        regen mirrored = ScriptableObject.CreateInstance<regen>();
        mirrored.stacks = stacks;
        mirrored.source = source;
        return mirrored;
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.red;
    }

    public override int defaultStacks(float applierAttack)
    {
        return Mathf.Max(1, (int)(applierAttack*0.2f));
    }
}
