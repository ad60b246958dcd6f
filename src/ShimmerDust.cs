/*
 * Casting this skill throws a poison projectile that also splashes. The poison strength comes from
 * the owner's attack. The shot itself deals a base damage of 1.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class ShimmerDust : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 0.2f, 0.3f, 0.4f, 0.5f };
        xAmount = new float[] { 1f, 2f, 3f, 4f };
        specialBulletSpeed = 20;
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
     public override void activate()
    {
        // Apply poison power itself
        power powerToApply = ScriptableObject.CreateInstance("poison") as poison;
        // The poison is cut to an integer. For example, level 2 with attack 25 gives 0.3 * 25 =
        // 7.5, which becomes 7 stacks.
        powerToApply.stacks = (int)(damageBonus[level - 1] * Owner.attack);
        powerToApply.source = Owner;

        attackmodifier attackModifier = Owner.getAttackModifier();
        attackModifier.powerApplied.Add(powerToApply);
        // Splash is raised to at least 1.5. A larger splash already on the modifier is kept.
        attackModifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] = Mathf.Max(1.5f, attackModifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH]);
        Owner.attackAction(1, attackModifier, null, true, false, false, new bulletEffect(Color.green, specialBulletSpeed, Resources.Load("bulletEffects/Pastery", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive, true));
        base.activate();
    }


    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.green,10,bulletSprite, bulletMoveType.moveTowards, true);
    }
}
