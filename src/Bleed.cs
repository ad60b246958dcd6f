/*
 * A debuff that adds its stack count as flat damage to each hit its owner takes, and adds it a
 * second time while the player holds the Barb relic; its mirror is regeneration.
 */
using UnityEngine;

public class Bleed : power
{
    private void Awake()
    {
        id = "Bleed";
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
    public override float calculateDamageTaken(float amount, creature source = null)
    {
        // Example: a hit of 20 with 3 stacks becomes 23, or 26 with Barb. Hits do not spend
        // stacks.
        float result = amount+stacks;
        if (gamemanager.playermanager.hasRelic("Barb"))
        {
            result += stacks;
        }
        return result;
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
        return Mathf.Max(1, (int)(applierAttack*0.1f));
    }
}
