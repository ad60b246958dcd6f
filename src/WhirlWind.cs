/*
 * Casting this skill fires a spinning blade attack that splashes and makes targets vulnerable. Its
 * damage and vulnerable stacks both rise with level.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class WhirlWind : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/bladeWind", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 2, 3, 4, 5 };
        xAmount = new float[] { 4, 5, 6, 7 };
        specialBulletSpeed = 30;
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    public override void activate()
    {
        power powerToApply = ScriptableObject.CreateInstance("vulnerable") as vulnerable;
        // Vulnerable stacks come from the table: 4 at level 1 and 7 at level 4.
        powerToApply.stacks = (int)xAmount[level - 1];
        powerToApply.source = Owner;

        attackmodifier attackModifier = Owner.getAttackModifier();
        attackModifier.powerApplied.Add(powerToApply);
        // Splash is raised to at least 2. A larger splash already on the modifier is kept.
        attackModifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] = Mathf.Max(attackModifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH], 2f);
        // Damage is attack times the bonus, so level 4 with attack 10 deals 50.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], attackModifier, null, true, false, false, new bulletEffect(Color.yellow, 10));
        base.activate();
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red,8,bulletSprite, bulletMoveType.moveTowards, true);
    }
}
