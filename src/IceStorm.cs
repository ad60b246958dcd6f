/*
 * On activation it fires a fan of 9 to 15 targetless arrows by level, each at attack times 2 to 5.
 * Every attack from this skill carries freeze and one frostbite stack. specialAttackGrantee holds
 * 4 in slot 3 and is returned by getAttackGranteeBonus, and the terrain hook adds freeze to grid
 * cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class IceStorm : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/arrow", typeof(Sprite)) as Sprite;
        specialAttackGrantee = new float[] { 0, 0, 0, 4, 0, 0 };
        damageBonus = new float[] { 2f, 3f, 4f, 5f };

        // 冰冻层数
        xAmount = new float[] { 10, 15, 20, 25 };

        // 箭矢数量
        yAmount = new float[] { 9, 11, 13, 15 };

        specialBulletSpeed = 15f;
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        attackmodifier mod = Owner.getAttackModifier();
        for (int i = 0; i < yAmount[level - 1]; ++i)
        {
            // Centres the fan on zero: with 9 arrows, 9/2 truncates to 4, so offsets run -4 to 4
            // and angles span -24° to 24° in 6° steps, converted to radians.
            int barrage = i - (int)(yAmount[level - 1] / 2);
            // The same modifier object is passed to every arrow in the loop.
            Owner.targetlessAttack(Owner.attack * damageBonus[level - 1], specialBulletSpeed, (barrage * 6) * Mathf.Deg2Rad, mod);
        }
        base.activate();
    }

    public override List<power> getPowerInAttack()
    {
        List<power> powerApplied = new List<power>();

        power p = ScriptableObject.CreateInstance<freeze>();
        p.stacks = (int)xAmount[this.level - 1];
        p.source = Owner;
        powerApplied.Add(p);


        power p2 = ScriptableObject.CreateInstance<frostbite>();
        p2.stacks = 1;
        p2.source = Owner;
        powerApplied.Add(p2);

        return powerApplied;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.cyan, 8f, bulletSprite, bulletMoveType.moveTowards, true); }
    public override float[] getAttackGranteeBonus()
    {
        // Returns the field itself, an array reference, so a caller that writes to it changes this
        // skill's bonus.
        return specialAttackGrantee;
    }
    public override void applyTerrainEffectToGrid(baseGrid g, int magnitude)
    {
        g.freeze += magnitude;
    }
}
