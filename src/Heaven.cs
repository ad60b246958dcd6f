/*
 * On activation it walks the 3×3 block of cells around the owner and gives each runic there regen
 * and armor. Each power gets attack times 1 to 4 stacks by level. When a buff lands on a runic
 * through onAppliedPowerTo, it adds one random positive power from runicsAtlas, with stacks from
 * defaultStacks and credited to the owner. Cells come from utils.calculateEffectGrid, and results
 * holding -1 are skipped.
 */
using System;
using UnityEngine;

public class Heaven : skill
{
    // Start is called before the first frame update
    void Start()
    {

        damageBonus = new float[] { 1, 2, 3, 4 };
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {



        // GetLength(0) is 9, one row per offset pair including (0,0), so the owner's own cell is
        // checked too.
        for (int i = 0; i < gridEffects.GetLength(0); ++i)
        {
            // 以玩家为中心展开矩阵坐标
            int[] currentCoord = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] playerCoord = { Owner.placedgrid.x, Owner.placedgrid.y };
            int[] effectCoord = utils.calculateEffectGrid(currentCoord, playerCoord);
            // The -1 tests come first and && short-circuits, so mapGrids is never indexed with -1,
            // and empty cells are skipped.
            if (effectCoord[0] != -1 && effectCoord[1] != -1 && gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject != null)
            {
                if (gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject is runic)
                {
                    power p = ScriptableObject.CreateInstance<regen>();
                    // Attack 10 at level 2 gives 20 regen and then 20 armor; the cast drops any
                    // fraction.
                    p.stacks = (int)(damageBonus[level - 1] * Owner.attack);
                    p.source = Owner;

                    ((runic)gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject).applyPower(p);

                    // p is given a new instance, so the armor power is a separate object from the
                    // regen just applied.
                    p = ScriptableObject.CreateInstance<armor>();
                    p.stacks = (int)(damageBonus[level - 1] * Owner.attack);
                    p.source = Owner;

                    ((runic)gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject).applyPower(p);



                }


            }



        }



        base.activate();
    }



    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.yellow, 8f, bulletSprite, bulletMoveType.moveTowards, true); }


    public override void onAppliedPowerTo(power p, creature c)
    {
        base.onAppliedPowerTo(p, c);
        if (c is runic && !p.isDebuff)
        {
            int index = UnityEngine.Random.Range(0, runicsAtlas.positivePowers.Count);
            power new_power = runicsAtlas.positivePowers[index].makecopy();
            new_power.stacks = new_power.defaultStacks(Owner.attack);
            // Writes the runic id and the chosen power id to the console each time a bonus power
            // is added.
            print(((runic)c).runicID + " "+ new_power.id);
            new_power.source = Owner;
            ((runic)c).applyPower(new_power, false);
        }
    }
}
