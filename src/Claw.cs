/*
 * When activated, this active skill fires a burst of red instant-arrive claw hits, each at the
 * owner's attack times the level multiplier, with the hit count taken from the level table. It
 * then calls the base activate.
 */
using UnityEngine;

public class Claw : skill
{

    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/claw_twisted", typeof(Sprite)) as Sprite;

        damageBonus = new float[] { 3f, 4f, 5f, 6f };

        xAmount = new float[] { 3, 4, 5, 6 };

        specialBulletSpeed = 20f;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        attackmodifier mod = Owner.getAttackModifier();
        // Level 2 gives 4 hits, each of attack × 4; the claw sprite is loaded on every activation.
        Owner.doMultiAttack(Owner.attack * damageBonus[level - 1], mod, (int)xAmount[level - 1], 999, true, true, new bulletEffect(Color.red, specialBulletSpeed, Resources.Load("bulletEffects/Claw", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive, true));

        base.activate();
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.yellow, 12f, bulletSprite, bulletMoveType.moveTowards, false); }
}
