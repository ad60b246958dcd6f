/*
 * Activation fires a fan of targetless black arrows, xAmount of them at the current level. Each
 * arrow deals attack times damageBonus, and all of them share one attack modifier.
 */
using UnityEngine;

public class BoneShot : skill
{
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/arrow", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 2, 3, 4, 5}; //damage dealt by attack multiplier to power bonus.
        xAmount = new float[] { 9, 11, 13, 15 }; //number of bullets fired.
        specialBulletSpeed = 15;
        base.Start();
    }

    void Update()
    {
    }

    public override void activate()
    {
        attackmodifier atkmodifier = Owner.getAttackModifier();
        for (int i = 0; i < xAmount[level - 1]; i++)
        {
            // The shift centres the fan: with 9 bullets, 9/2 truncates to 4, so shifts run from -4
            // to 4 and the angles from -24 to 24 degrees in 6-degree steps.
            int shift = i - (int)(xAmount[level - 1] / 2 );
            Owner.targetlessAttack(Owner.attack * damageBonus[level - 1] , specialBulletSpeed, shift * 6 * Mathf.Deg2Rad, atkmodifier, false, new bulletEffect(Color.black, 8, bulletSprite, bulletMoveType.moveTowards, true));
        }
        base.activate();
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black, 10, bulletSprite, bulletMoveType.moveTowards, true);
    }
}
