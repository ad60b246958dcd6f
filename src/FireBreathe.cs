using UnityEngine;

public class FireBreathe : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;

        damageBonus = new float[] { 4f, 5f, 6f, 7f };

        // 灼烧伤害百分比
        xAmount = new float[] { 15, 20, 25, 30 };

        specialBulletSpeed = 10;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        float damage = Owner.attack * damageBonus[level - 1];

        attackmodifier mod = Owner.getAttackModifier();
        power p = ScriptableObject.CreateInstance<burn>();
        // Burn stacks are a percentage of the skill damage. Attack 10 at level 1 gives damage 40, so
        // 15% gives 6 stacks.
        p.stacks = (int)(xAmount[level - 1] / 100f * damage);
        p.source = Owner;
        mod.powerApplied.Add(p);

        mod.scaleMult = 15f;
        // Raises grantee slot 5 to at least 5 and never lowers it.
        mod.specialAttackGrantee[5] = Mathf.Max(mod.specialAttackGrantee[5], 5f);

        Owner.targetlessAttack(damage, 5f, 0, mod, true, new bulletEffect(Color.red, 5f));

        base.activate();
    }
    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.red, 10f, bulletSprite, bulletMoveType.moveTowards, true); }
}
