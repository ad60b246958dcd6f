/*
 * Adds 0.1 to 0.4 to the attack multiplier by level. Once applied to a runic, it gives the owner
 * an intangible power, and its projectiles use the yellow bullet sprite.
 */
using UnityEngine;

public class FlyingWatchtower : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/bullet", typeof(Sprite)) as Sprite;

        xAmount = new float[] { 10, 20, 30, 40 };
        specialBulletSpeed = 10;

        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float getAttackMult()
    {
        return statsMult[0] + xAmount[level - 1] / 100f;
    }

    public override void onApplyedToRunic()
    {
        // No stacks are set before applyPower, so the power keeps the count it was created with.
        power p = ScriptableObject.CreateInstance<intangible>();
        Owner.applyPower(p);
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.yellow, 15f, bulletSprite, bulletMoveType.moveTowards, false); }
}
