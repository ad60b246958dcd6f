/*
 * Terrain skill that, when asked to affect a grid cell, adds frenzy equal to the magnitude times
 * 10 to 40 by level. Start fills gridEffects with the eight neighbouring offsets plus the centre.
 */
using UnityEngine;

public class FiveStarCommenter : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/bullet", typeof(Sprite)) as Sprite;

        xAmount = new float[] { 10, 20, 30, 40 };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.yellow, 15f, bulletSprite, bulletMoveType.moveTowards, false); }

    public override void applyTerrainEffectToGrid(baseGrid g, int magnitude)
    {
        // Magnitude 2 at level 3 adds 2 × 30 = 60.
        g.frenzyApplied += magnitude * xAmount[level - 1];
    }
}
