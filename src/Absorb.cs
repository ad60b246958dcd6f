using UnityEngine;

public class absorb : power
{
    private void Awake()
    {
        id = "Absorb";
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
    public override void triggerEndOfSecond()
    {
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.green;
    }
    /// <summary>
    /// Caps any single hit at a tenth of max health, using up one stack for each capped hit.
    /// </summary>
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Hits below the cap pass through unchanged and use no stack.
        if (amount < owner.getMaxHealth() * 0.1f)
        {
            return amount;
        }
        amount = owner.getMaxHealth() * 0.1f;
        stacks -= 1;
        // The hit that brings stacks to zero is still capped, and then the power is removed.
        if (stacks <= 0)
        {
            removePower();
        }
        return amount;
    }
}
