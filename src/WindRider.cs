using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class WindRider : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 30, 35, 40, 45 };
        yAmount = new float[] { 20, 25, 30, 35 };
        // All eight neighbours plus the unit's own cell.
        gridEffects = new int[,] { { 1, 0 }, { -1, 0 }, { 1, 1 }, { -1, -1 }, { 0, 1 }, { 0, -1 }, { 1, -1 }, { -1, 1 }, { 0, 0 } };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public override void applyStatsBonusToGrid(baseGrid g, int magnitude, int x)
    {
        // Only slots 3 and 4 change, as percents over 100.
        float[] effect = new float[] { 0, 0, 0, xAmount[level - 1] / 100f, yAmount[level - 1] / 100f, 0 };
        g.editStatsBonus(effect, magnitude);
    }
}
