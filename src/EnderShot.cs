/*
 * Fires an attack carrying one instance of every negative power in runicsAtlas, at attack times 3
 * to 6 by level. It fires on activation. It also fires on enemy spawn while the owner is valid:
 * always for bosses, and for other enemies with a 25% to 40% chance by level.
 */
using System;
using UnityEngine;

public class EnderShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/arrow", typeof(Sprite)) as Sprite;

        damageBonus = new float[] { 3, 4, 5, 6};

        xAmount = new float[] { 25, 30, 35, 40 };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        if (!Owner.getValidity())
        {
            return;
        }
        // Bosses skip the roll; at level 2 a non-boss is attacked only when the roll is below 0.3.
        if (!e.isBoss && UnityEngine.Random.Range(0f, 1f) >= xAmount[level - 1] / 100f)
        {
            return;
        }
        attackmodifier mod = Owner.getAttackModifier();
        foreach (power negativePower in runicsAtlas.negativePowers)
        {
            power p = utils.DeepCopy(negativePower);
            // Stacks come from each power's own defaultStacks for the owner's attack, so the
            // amount can differ per power type.
            p.stacks = p.defaultStacks(Owner.attack);
            p.source = Owner;
            mod.powerApplied.Add(p);
        }

        // The spawned enemy's GameObject is the target here, while activate passes null instead.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], mod, e.gameObject, false, true, false, new bulletEffect(Color.white, 30f, bulletSprite, bulletMoveType.moveTowards, true));


    }

    public override void activate()
    {
        attackmodifier mod = Owner.getAttackModifier();
        foreach (power negativePower in runicsAtlas.negativePowers)
        {
            power p = utils.DeepCopy(negativePower);
            p.stacks = p.defaultStacks(Owner.attack);
            p.source = Owner;
            mod.powerApplied.Add(p);
        }

        Owner.attackAction(Owner.attack * damageBonus[level - 1], mod, null, false, true, false, new bulletEffect(Color.white, 30f));


        base.activate();
    }
}
