/*
 * A debuff that makes its owner lose health equal to its stacks each second, after a 0.01 second
 * delay. Unlike burn, it never changes its stacks or removes itself. Its mirror is regeneration.
 */
using UnityEngine;

public class poison : power
{
    private void Awake()
    {
        id = "Poison";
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
            owner.delayLoseHealth(stacks, 0.01f, source);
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
        return Color.green;
    }

    public override int defaultStacks(float applierAttack)
    {
        // An applier attack of 35 gives 3 stacks; anything below 20 still gives 1.
        return Mathf.Max(1, (int)(applierAttack*0.1f));
    }
}
