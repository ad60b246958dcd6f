/*
 * Casting this skill fires one strong arrow. Its damage is the owner's attack scaled by the level
 * table, and it flies as a green arrow bullet.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class RapidShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/arrow", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 4, 5, 6, 7 };
        specialBulletSpeed = 30;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public override void activate()
    {
        attackmodifier attackModifier = Owner.getAttackModifier();
        // Damage is attack times the bonus, so level 1 with attack 10 deals 40. No target object
        // is passed.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], attackModifier, null, true, false, false, new bulletEffect(Color.green, 30, bulletSprite, bulletMoveType.moveTowards, true));
        base.activate();
    }
}
