/*
 * A stackable debuff that spends a stack on each outgoing hit and scales the hit to 75% minus 1%
 * per remaining stack, never below 33%. Its mirror is focus.
 */
using UnityEngine;

public class weak : power
{
    private void Awake()
    {
        id = "weak";
        isDebuff = true;
        base.Awake();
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
        return Color.green;
    }
    public override float calculateDamageDealt(float amount)
    {
        stacks--;
        if (stacks <= 0)
        {
            removePower();
        }
        // Example: 11 stacks drop to 10, so a hit of 20 deals 20 × 0.65 = 13.
        return amount * (Mathf.Max(0.33f, 0.75f - stacks / 100f));
    }
    public override power mirror()
    {
        focus f = ScriptableObject.CreateInstance<focus>();
        f.stacks = stacks;
        f.source = source;
        return f;
    }
}
