/*
 * Casting this skill starts an enchant of 5 at every level. Enchant stacks build on the owner
 * while it lasts. When the enchant ends, all stacks are spent on one area hit around the owner.
 * That hit grows in damage and size with the stack count.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SealedSun : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 2, 3, 4, 5 };
        xAmount = new float[] {5, 5, 5, 5 };
        specialBulletSpeed = 30;
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    
    public override void activate()
    {
        startEnchant(xAmount[level - 1]);
        base.activate();
    }

    public override void endEnchant()
    {
        base.endEnchant();
        // The stack count is read before the Enchant power is removed. Reversing these two lines
        // would lose the count.
        int enchantStack = Owner.findPowerByStr("Enchant").stacks;
        Owner.removePowerByStr("Enchant");
        attackmodifier attackModifier = Owner.getAttackModifier();
       
        // Both damage and radius scale by 1 + stacks / 8. At level 1, with attack 10 and 8 stacks,
        // the hit deals 10 * 2 * 2 = 40 with a size of 2.4.
        Owner.hitboxAttack(Owner.attack * damageBonus[level - 1] * (1+enchantStack / 8f), new Vector3(0,0,0), 1.2f * (1+enchantStack/8f), attackModifier);

    }

    public override void furtherEnchant(float amount)
    {
        power enchantPower = ScriptableObject.CreateInstance<enchant>();
        // The amount is split into whole stacks and a fractional remainder. For example, 2.7
        // becomes 2 stacks plus a remainder of about 0.7.
        enchantPower.stacks = Mathf.FloorToInt(amount);
        enchantPower.source = Owner;
        ((enchant)enchantPower).remainder = amount - Mathf.FloorToInt(amount);
        Owner.applyPower(enchantPower);
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.red, 10,bulletSprite, bulletMoveType.moveTowards, true);
    }
}
