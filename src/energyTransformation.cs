/*
 * Outside an enchant, each damage calculation adds a crystal mark to the owner and leaves the
 * damage unchanged. Casting the skill starts an enchant and turns the stored marks into
 * destruction eye stacks. Those stacks are removed when the enchant ends.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class energyTransformation : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 5, 10, 15, 20 };
        yAmount = new float[] {1,2,3,4 };
        specialBulletSpeed = 20;
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    public override float calculateDamageDealt(float damage)
    {
        // One mark is added per call while no enchant is active. The damage value itself is always
        // returned unchanged.
        if (!isEnchanting)
        {
            power crystalMarkPower = ScriptableObject.CreateInstance("crystalMark") as crystalMark;
            crystalMarkPower.stacks = 1;
            Owner.applyPower(crystalMarkPower);
        }
        return damage;
    }

    public override void activate()
    {
        startEnchant(xAmount[level - 1]);
        power p = Owner.findPowerByStr("crystalMark");
        // With no crystalMark power present, the multiplier stays 0 and the destruction eye gets 0
        // stacks.
        int multiplier = 0;
        if (p != null)
        {
            multiplier = p.stacks;
        }
        power destroyPower = ScriptableObject.CreateInstance("destructionEye") as destructionEye;
        // Marks times the level value sets the stack count. For example, 5 marks at level 2 give
        // 10 stacks.
        destroyPower.stacks = multiplier * (int)yAmount[level - 1];
        Owner.applyPower(destroyPower);
        // The marks are removed only after they are counted, so the next cycle builds up from
        // zero.
        Owner.removePowerByStr("crystalMark");
        base.activate();
    }

    public override void endEnchant()
    {
        base.endEnchant();
        Owner.removePowerByStr("destructionEye");
    }
    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black, 20, bulletSprite, bulletMoveType.moveTowards, true);
    }
}
