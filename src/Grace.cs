using UnityEngine;

public class Grace : skill
{
    // Start is called before the first frame update
    void Start()
    {
        
        damageBonus = new float[] {2, 3, 4, 5 };
        specialBulletSpeed = 10;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        power p = ScriptableObject.CreateInstance<regen>();
        // Regen stacks equal the skill damage. Attack 7 at level 2 gives 21.
        p.stacks = (int)(Owner.attack*damageBonus[level-1]);
        p.source = Owner;
        attackmodifier mod = Owner.getAttackModifier();
        mod.powerApplied.Add(p);
        Owner.attackAction(Owner.attack*damageBonus[level-1], mod, null, true, false, true);
        base.activate();
    }
}
