/*
 * Adds bleed to every edited attack. Each time damage lands on a living enemy, the skill also
 * sends one or two small curving blades at it. Both the bleed and the blades scale with level and
 * attack.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class bladeWeather : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/blade", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 0.06f, 0.09f, 0.12f, 0.15f };
        xAmount = new float[] { 1, 2, 4, 8 };
        yAmount = new float[] { 1, 1, 2, 2 };
        specialBulletSpeed = 10;
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public override attackmodifier editModifier(attackmodifier modifier)
    {
        power bleedPower = ScriptableObject.CreateInstance("Bleed") as Bleed;
        // The two parts are cut to integers separately. For example, level 3 with attack 50 gives
        // 6 + 4 = 10 bleed stacks.
        bleedPower.stacks = (int)(damageBonus[level - 1] * Owner.attack) +(int) xAmount[level - 1];
        bleedPower.source = Owner;
        modifier.powerApplied.Add(bleedPower);
        return modifier;
    }

    public override void onDamageDealt(float amount, Enemy taker = null, bool isCritical = false)
    {
        float[] curveMovements = { -7.5f, 7.5f, -15, 15 };
        // Damage without a taker, or on a target that is already basically dead, fires no blades.
        if (taker == null) return;
        if (taker.isBasicallyDead) return;
        // Levels 1 and 2 fire one blade and levels 3 and 4 fire two. Only the first two curve
        // offsets, -7.5 and 7.5, are reached.
        for (int i = 0; i < yAmount[level - 1]; i++)
        {
            attackmodifier attackModifierHit = Owner.getAttackModifier();
            attackModifierHit.curveMovementFreq = curveMovements[i];
            // Each extra blade's modifier has canIterate cleared before it is fired.
            attackModifierHit.canIterate = false;
            // Each blade deals damageBonus times attack. For example, 0.12 * 50 gives 6 at level
            // 3.
            Owner.attackAction(damageBonus[level - 1] * Owner.attack, attackModifierHit, taker.gameObject, false, false, false, new bulletEffect(Color.white,20, bulletSprite, bulletMoveType.moveTowards, true));
        }
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.white, 15, bulletSprite, bulletMoveType.moveTowards, true);
    }
}
