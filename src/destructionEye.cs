/*
 * A stackable buff that raises each outgoing hit by 25% per stack without spending stacks, and
 * decays with the wave.
 */
using UnityEngine;

public class destructionEye : power
{
    private void Awake()
    {
        id = "destructionEye";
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
        return new Color(255,0,255);
    }
    public override float calculateDamageDealt(float amount)
    {
        if (stacks < 0)
        {
            removePower();
        }
        // Example: 3 stacks turn 10 damage into 17.5. Negative stacks count as zero and queue
        // removal.
        return amount*(1+0.25f*Mathf.Max(stacks, 0));
    }
}
