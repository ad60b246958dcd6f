/*
 * Supplies a freeze power per attack, with 10 to 25 stacks by level raised by the owner's skill
 * boost. Its terrain hook also adds freeze to grid cells. gridEffects covers the owner's cell and
 * its eight neighbours.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrostShot : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/shard", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 10, 15, 20, 25 };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override List<power> getPowerInAttack()
    {
        List<power> tempPowerApplied = new List<power>();

        power p = ScriptableObject.CreateInstance<freeze>();
        p.stacks = (int)xAmount[this.level - 1];

        // Thresholds add 3, 4 and 5 stacks independently, so level 1 past all three gives 10+3+4+5
        // = 22.
        float vitality = Owner.getSkillBoost();
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.LOW])
        {
            p.stacks += 3;
        }
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.MEDIUM])
        {
            p.stacks += 4;
        }
        if (vitality > Elemental.vitalityBuffThresholds[(int)buffLevel.MAX])
        {
            p.stacks += 5;
        }
        p.source = Owner;
        tempPowerApplied.Add(p);

        return tempPowerApplied;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.cyan, 8f, bulletSprite, bulletMoveType.moveTowards, true); }

    public override void applyTerrainEffectToGrid(baseGrid g, int magnitude)
    {
        // Terrain freeze ignores level and adds only the magnitude.
        g.freeze += magnitude;
    }
}
