/*
 * On activation it fires 5 to 11 cyan hits through doMultiAttack, each at attack times 5 to 8 by
 * level, and then runs the base activate.
 */
using UnityEngine;

public class MeteorShower : skill
{
    // Start is called before the first frame update
    void Start()
    {

        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;

        damageBonus = new float[] { 5f, 6f, 7f, 8f };

        // 攻击次数
        xAmount = new float[] { 5, 7, 9, 11 };

        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        attackmodifier mod = Owner.getAttackModifier();
        // Level 2 fires 7 hits of attack × 6; this burst uses the projectile move type at speed
        // 20, while getBulletEffect uses moveTowards at 8.
        Owner.doMultiAttack(Owner.attack * damageBonus[level - 1], mod, (int)xAmount[level - 1], 999, true, true, new bulletEffect(Color.cyan, specialBulletSpeed, bulletSprite, bulletMoveType.projectile, true));


        base.activate();
    }
    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.cyan, 8f, bulletSprite, bulletMoveType.moveTowards, true); }
}
