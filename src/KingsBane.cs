/*
 * Strikes each boss as it spawns, while the owner is valid, with attack times 30 to 240 by level.
 * The strike is an instant-arrive red cross aimed at the boss, and non-boss spawns are ignored.
 */
using UnityEngine;

public class KingsBane : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/Blade", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 30f, 60f, 120f, 240f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e);
        // The boss check comes first, so getValidity is queried only for bosses.
        if (!e.isBoss)
        {
            return;
        }
        if (!Owner.getValidity())
        {
            return;
        }
        attackmodifier mod = Owner.getAttackModifier();

        // Level 3 with attack 10 deals 10 × 120 = 1200 base damage.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], mod, e.gameObject, false, true, false, new bulletEffect(Color.red, specialBulletSpeed, Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive, true));
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.white, 15f, bulletSprite, bulletMoveType.moveTowards, true); }
}
