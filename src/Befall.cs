using UnityEngine;

/// <summary>
/// Passive that gives attack grantees when a round ends.
/// </summary>
public class Befall : skill
{
    private void Awake()
    {
        bulletSprite = Resources.Load("bulletEffects/arrow", typeof(Sprite)) as Sprite;
        //increase grantee[] by value, when a round ends, if enemy killed.
        specialAttackGrantee = new float[] { 0, 0, 0, 1, 0, 0 };
        //damage bonus.
        xAmount = new float[] { 2, 3, 4, 5};
        specialBulletSpeed = 10;
        Start();
        // Set after Start, so Start does not yet see this flag.
        hasAttackGrantees = true;
    }

    void Update()
    {
    }

    public override float[] getAttackGranteeBonus()
    {
        return specialAttackGrantee;
    }
}
