/*
 * A stackable buff that sends each incoming hit back in full to an Enemy source, while the owner
 * takes nothing. It spends a stack per hit and decays with the wave.
 */
using UnityEngine;

public class mirror : power
{
    private void Awake()
    {
        id = "mirror";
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
    public override void triggerEndOfSecond()
    {
    }
    public override Color getPowerIndicatorColor()
    {
        return new Color(1,0,1);
    }

    public override float calculateDamageTaken(float amount, creature source = null)
    {
        if (source != null && source is Enemy)
        {
            // When the owner is a runic, it is passed as the damage source to the reflected hit.
            if (owner is runic)
            {
                ((Enemy)source).takeDamage(amount, (runic)owner, false, false, true);
            }
            else
            {
                ((Enemy)source).takeDamage(amount);
            }
        }
        // Hits from a null or non-Enemy source are still blocked and still cost a stack.
        stacks--;
        if (stacks <= 0)
        {
            removePower();
        }
        return 0;
    }
}
