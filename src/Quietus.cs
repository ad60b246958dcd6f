/*
 * Casting this skill fires a multi-attack. The attack's modifier carries a percentage damage value
 * taken from the skill level. Ordinary shots from this skill use a black slash bullet.
 */
using UnityEngine;

public class Quietus : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/slash", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 25, 50, 75, 100 };
        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void activate()
    {
        attackmodifier attackModifier = Owner.getAttackModifier();
        // Level indexes the table from 1, so level 2 stores 50 here. A level of 0 or above 4 falls
        // outside the four entries.
        attackModifier.percentageDamage = xAmount[level - 1];
        Owner.doMultiAttack(0,attackModifier, 1, 999, true, true, new bulletEffect(Color.red, specialBulletSpeed,  Resources.Load("bulletEffects/Cross", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive, true));
        base.activate();
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black,10,bulletSprite, bulletMoveType.moveTowards, false);
    }
}
