/*
 * A debuff that makes its owner unavailable while present and loses one stack each second.
 */
using UnityEngine;

public class stun : power
{
    private void Awake()
    {
        id = "Stun";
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
        stacks--;
        // Removal waits until stacks go below zero, so a stun with 1 stack is queued on the second
        // tick.
        if (stacks < 0)
        {
            removePower();
        }
    }
    public override bool getAvalibility()
    {
        return false;
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.yellow;
    }
}
