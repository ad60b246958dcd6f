/*
 * A claw skill. Activation builds a Bleed power sized from the owner's attack and attaches it to
 * the owner's attack modifier. It then fires one red claw that arrives instantly, for attack times
 * damageBonus, before the base activation runs.
 */
using UnityEngine;

public class Bite : skill
{
    private void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/claw_twisted", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 1, 2, 3, 4 }; //attack damage bonus percentage
        xAmount = new float[] { 10, 15, 20, 25 };//bleed stacks
        specialBulletSpeed = 20;
        base.Start();
    }

    void Update()
    {
    }

    public override void activate()
    {
        power newPower = ScriptableObject.CreateInstance<Bleed>();
        // Stacks are xAmount percent of attack, truncated, with a floor of 1: attack 30 at level 1
        // gives 10*30/100 = 3, and attack 5 gives 0.5, which is raised to 1.
        newPower.stacks = Mathf.Max((int)(xAmount[level - 1] * Owner.attack / 100), 1);
        newPower.source = Owner;
        attackmodifier atkmodifier = Owner.getAttackModifier();
        atkmodifier.powerApplied.Add(newPower);
        Owner.attackAction(Owner.attack * damageBonus[level - 1], atkmodifier, null, true, false, true, new bulletEffect(Color.red, specialBulletSpeed, Resources.Load("bulletEffects/Claw", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive, true), 0, 1f);
        base.activate();
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.white, 12, bulletSprite, bulletMoveType.moveTowards, false);
    }
}
