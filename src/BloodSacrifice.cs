/*
 * A skill that mines each time its owner is healed, using a minePower taken from xAmount for the
 * current level.
 */
using UnityEngine;

public class BloodSacrifice : skill
{
    private void Awake()
    {
        bulletSprite = Resources.Load("bulletEffects/slash", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 4, 6, 8, 10 }; //xAmount default = 4 mine count: 4
        minePower = xAmount[level];
        Start();
    }

    void Update()
    {
        
    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        // This uses the 1-based entry, so level 3 sets minePower to 8.
        minePower = xAmount[this.level - 1];
    }

    public override void onHealed(float amount)
    {
        // Base heal handling runs before mine() uses minePower.
        base.onHealed(amount);
        mine();
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.black, 10, bulletSprite, bulletMoveType.moveTowards, false);
    }
}
