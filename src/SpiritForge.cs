using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SpiritForge : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 30, 35, 40, 45 };
        // The offsets affect only the cells directly left and right of this unit.
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 } };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// x is the horizontal offset of the affected cell, so each side gets a different buff.
    /// </summary>
    public override void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {
        // Left-side effect: Buff Right side by increasing its attack
        if (x == 1)
        {
            // Slot 1 of the stats array gets the attack bonus; 30 becomes 0.30.
            float[] effect = new float[] { 0, xAmount[level-1] / 100f, 0, 0, 0, 0};
            g.editStatsBonus(effect, magnitude);
        }
        // Right-side effect: Buff Left side by increasing its health and ability buff
        else if (x == -1)
        {
            // Slots 0 and 3 get the same fraction.
            float[] effect = new float[] { xAmount[level-1] / 100f, 0, 0, xAmount[level-1] / 100f, 0, 0 };
            g.editStatsBonus(effect, magnitude);
        }
    }
}
