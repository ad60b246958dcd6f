/*
 * A stackable debuff that spends one stack on each outgoing hit of its owner and forces that hit
 * to 1 damage whatever the incoming amount; it removes itself when the stacks run out.
 */
using UnityEngine;

public class blinded : power
{
    private void Awake()
    {
        id = "Blinded";
        base.Awake();
        isDebuff = true;
        stacktype = StackType.stackable;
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
        return Color.white;
    }
    public override float calculateDamageDealt(float amount)
    {
        stacks--;
        if (stacks <= 0)
        {
            removePower();
        }
        return 1;

    }
}
