/*
 * Awake loads the strike sprite, runs Start and then fills the per-level table. editModifier later
 * adds that level's value to the splash slot of each modifier passed in, and getBulletEffect gives
 * an orange projectile.
 */
using UnityEngine;

public class BreathOfDestruction : skill
{
    // Start is called before the first frame update
    void Awake()
    {
        bulletSprite = Resources.Load("bulletEffects/strike", typeof(Sprite)) as Sprite;
        Start();
        hasAttackGrantees = true;

        specialAttackGrantee = new float[] { 0, 0, 0, 0, 0, 0 };

        xAmount = new float[] { 1.25f, 1.5f, 1.75f, 2f };

        specialBulletSpeed = 8;
    }

    // Update is called once per frame
    void Update()
    {

    }


    public override attackmodifier editModifier(attackmodifier modifier)
    {
        // The value is added, so splash from other sources stays; level 3 adds 1.75, and level
        // must be 1 to 4 to index xAmount.
        modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] += xAmount[level - 1];

        return modifier;
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(1, 106f / 255f, 0), 8, bulletSprite, bulletMoveType.moveTowards, false);
    }
}
