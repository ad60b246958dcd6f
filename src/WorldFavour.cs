/*
 * Casting this skill gives positive powers to runics near the owner. It walks a 3 by 3 set of
 * offsets that includes the owner's own cell. Each offset is turned into a map cell, and any runic
 * found on a valid cell gets a fresh copy of every positive power. Each copy's stacks are sized
 * from the owner's attack.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class WorldFavour : skill
{
    // Start is called before the first frame update
    void Start()
    {
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public override void activate()
    {
        // The table holds nine offsets, so the loop runs nine times.
        for (int i = 0; i < gridEffects.GetLength(0); i++)
        {
            int[] currentCoord = { gridEffects[i, 0], gridEffects[i, 1] };
            int[] playerCoord = { Owner.placedgrid.x, Owner.placedgrid.y};
            // A result of -1 in either coordinate marks a cell off the map, and such a cell is
            // skipped.
            int[] effectCoord = utils.calculateEffectGrid(currentCoord, playerCoord);
            if (effectCoord[0] != -1 && effectCoord[1] != -1)
            {
                //effectCoord is valid
                if (gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject != null && gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject is runic)
                {
                    //Apply the powers onto stuff
                    runic r = (runic)gamemanager.mapGrids[effectCoord[0]][effectCoord[1]].placedObject;
                    foreach (power p in runicsAtlas.positivePowers)
                    {
                        // Each runic gets its own deep copy, so the atlas entries themselves are
                        // not changed.
                        power p2 = utils.DeepCopy(p);
                        // Stacks come from the power's own default rule applied to the owner's
                        // attack, replacing the copied count.
                        p2.stacks = p2.defaultStacks(Owner.attack);
                        p2.source = Owner;
                        r.applyPower(p2);
                    }
                }
            }
            // This call sits inside the loop, so it runs once per offset, nine times with this
            // table.
            base.activate();
        }
    }

    public override bulletEffect getBulletEffect()
    {
        return new bulletEffect(Color.green, 8, bulletSprite, bulletMoveType.moveTowards, true);
    }

    
}
