/*
 * Casting this skill fires a heavy blade-wind shot that also stuns. The hit's damage and the
 * stun's stack count both grow with level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Smash : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/bladeWind", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 4, 5, 6, 7 };
        xAmount = new float[] { 3, 4, 5, 6 };
        specialBulletSpeed = 30;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power powerToApply = ScriptableObject.CreateInstance("stun") as stun;
        // Stun stacks come straight from the table, so level 1 stuns for 3 stacks and level 4 for
        // 6.
        powerToApply.stacks = (int)xAmount[level - 1];
        powerToApply.source = Owner;

        attackmodifier attackModifier = Owner.getAttackModifier();
        attackModifier.powerApplied.Add(powerToApply);
        // Damage is attack times the bonus. At level 1 with attack 10 the hit deals 40, together
        // with the stun.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], attackModifier, null, true, false, false, new bulletEffect(Color.red, 30, bulletSprite, bulletMoveType.moveTowards, false));
        base.activate();
    }

    
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(1f,0.41568627450980394f,0f),10,bulletSprite, bulletMoveType.moveTowards, false);
    }
}
