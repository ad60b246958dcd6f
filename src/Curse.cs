/*
 * On activation, an owner above half health adds weak stacks to the attack, and splash is raised
 * to at least 2 in every case. If that attack goes through while weak was added, the owner loses
 * 10% of max health. Each debuff reported through onAppliedPowerTo on an Enemy also adds one
 * random negative power from runicsAtlas.
 */
using System;
using UnityEngine;

public class Curse : skill
{
    // Start is called before the first frame update
    void Start()
    {

        bulletSprite = Resources.Load("bulletEffects/bladeWind", typeof(Sprite)) as Sprite;

        damageBonus = new float[] { 1f, 1f, 1f, 1f };

        // 每次攻击削弱x幻层
        xAmount = new float[] { 3, 4, 5, 6 };

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        attackmodifier mod = Owner.getAttackModifier();
        // Records whether weak was added, so the health cost applies only to attacks that carried
        // it.
        bool active = false;
        if (Owner.currentHealth > Owner.health * 0.5f)
        {
            power p = ScriptableObject.CreateInstance<weak>();
            p.stacks = (int)xAmount[level - 1];
            p.source = Owner;
            mod.powerApplied.Add(p);
            active = true;
        }
        // Max keeps any larger splash already on the modifier and only raises smaller values to 2.
        mod.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] = Mathf.Max(mod.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH], 2);

        // The cost is charged only when attackAction returns true; with max health 100 the owner
        // loses 10.
        if (Owner.attackAction(Owner.attack * damageBonus[level - 1], mod, null, true, false, true, new bulletEffect(Color.red, 10f)))
        {
            if (active)
            {
                Owner.loseHealth(Owner.health * 0.1f, null);
            }
        }



        base.activate();
    }
    public override void onAppliedPowerTo(power p, creature c)
    {
        base.onAppliedPowerTo(p, c);
        if (c is Enemy && p.isDebuff)
        {
            // The int overload of Random.Range excludes the upper bound, so any list entry can be
            // picked and none beyond the end.
            int index = UnityEngine.Random.Range(0, runicsAtlas.negativePowers.Count);
            power new_power = runicsAtlas.negativePowers[index].makecopy();
            new_power.stacks = new_power.defaultStacks(Owner.attack);
            new_power.source = Owner;
            ((Enemy)c).applyPower(new_power, false);
        }
    }


    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.gray, 10f, bulletSprite, bulletMoveType.moveTowards, false); }
}
