/*
 * On activation it gives 3 to 6 focus stacks by level to every runic in the owner's cell or its
 * eight neighbours. Each cell is found by offsetting the owner's grid position by a gridEffects
 * pair through utils.calculateEffectGrid. Its bullet effect is a red claw sprite.
 */
using UnityEngine;

public class Howl : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/claw_twisted", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 3, 4, 5, 6 };

        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, {0,0} };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {

        for (int i = 0; i < gridEffects.GetLength(0); ++i)
        {
            // 以玩家为中心展开矩阵坐标
            int[] currentCoord = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] playerCoord = { Owner.placedgrid.x, Owner.placedgrid.y };
            int[] effectCoord = utils.calculateEffectGrid(currentCoord, playerCoord);
            // Both coordinates are tested for -1 before mapGrids is indexed, so off-map results
            // and empty cells are skipped.
            if (effectCoord[0] != -1 && effectCoord[1] != -1 && gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject != null)
            {
                if (gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject is runic)
                {
                    power p = ScriptableObject.CreateInstance<focus>();
                    // A new instance is made per runic, so runics never share a power object;
                    // level 2 gives 4 stacks.
                    p.stacks = (int)xAmount[this.level - 1];
                    ((runic)gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject).applyPower(p);
                }


            }
        }


        base.activate();
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.red, 12f, bulletSprite, bulletMoveType.moveTowards, false); }
}
