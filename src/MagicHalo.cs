/*
 * On activation it gives every runic in the owner's cell and its eight neighbours armor and
 * thorns. Each power gets attack times 0.3 to 0.6 stacks by level. Neighbouring cells come from
 * adding each gridEffects offset to the owner's grid position through utils.calculateEffectGrid,
 * and a result holding -1 is skipped.
 */
using UnityEngine;

public class MagicHalo : skill
{
    // Start is called before the first frame update
    void Start()
    {
        bulletSprite = Resources.Load("bulletEffects/slash", typeof(Sprite)) as Sprite;
        damageBonus = new float[] { 0.3f, 0.4f, 0.5f, 0.6f };

        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }


    public override void activate()
    {

        // Nine offset pairs, including (0,0) for the owner's own cell.
        for (int i = 0; i < gridEffects.GetLength(0); ++i)
        {
            // 以玩家为中心展开矩阵坐标
            int[] currentCoord = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] playerCoord = { Owner.placedgrid.x, Owner.placedgrid.y };
            int[] effectCoord = utils.calculateEffectGrid(currentCoord, playerCoord);
            // Both coordinates are checked for -1 before mapGrids is indexed, and empty cells are
            // skipped.
            if (effectCoord[0] != -1 && effectCoord[1] != -1 && gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject != null)
            {
                if (gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject is runic)
                {
                    power p = ScriptableObject.CreateInstance<armor>();
                    // The multiplier is below 1, so small attacks truncate: attack 5 at level 1
                    // gives (int)1.5 = 1 stack, and attack 3 gives 0.
                    p.stacks = (int)(damageBonus[level - 1] * Owner.attack);
                    p.source = Owner;

                    ((runic)gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject).applyPower(p);

                    // A fresh instance replaces p, so thorns and armor are separate power objects.
                    p = ScriptableObject.CreateInstance<thorns>();
                    p.stacks = (int)(damageBonus[level - 1] * Owner.attack);
                    p.source = Owner;

                    ((runic)gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject).applyPower(p);
                }


            }
        }



        base.activate();
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(new Color(0, 1, 1), 10f, bulletSprite, bulletMoveType.moveTowards, false); }
}
