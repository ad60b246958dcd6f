/*
 * A skill that, when activated, gives its owner an absorb power sized by level and then runs the
 * base activation; its bullets are cyan bladeWind sprites that move toward the target.
 */
using UnityEngine;

public class AstralBody : skill
{
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/bladeWind", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 3, 4, 5, 6 }; //ability increased after this amount times of attack actions
        base.Start();
    }

    void Update()
    {
    }

    public override void activate()
    {
        power newPower = ScriptableObject.CreateInstance<absorb>();
        // level is 1-based, so level 1 reads xAmount[0] for 3 stacks and level 4 reads xAmount[3]
        // for 6.
        newPower.stacks = (int)xAmount[level - 1];
        newPower.source = Owner;
        Owner.applyPower(newPower);
        base.activate();
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(new Color(0, 1, 1), 10, bulletSprite, bulletMoveType.moveTowards, false);
    }
}
