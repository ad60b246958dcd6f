/*
 * A stackable buff that cuts each incoming hit to 1% of its amount and spends one stack per hit.
 * It removes itself when the stacks run out and decays with the wave.
 */
using UnityEngine;

public class eternity : power
{
    private void Awake()
    {
        id = "Eternity";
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
        return new Color(255, 0, 255);
    }

    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Example: a hit of 500 becomes 5.
        float reduced = amount * 0.01f;
        stacks--;
        if(stacks <= 0)
        {
            removePower();
        }
        return reduced;
    }
}
