using UnityEngine;

public class ElementalConvergence : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 8, 16, 24, 32 };
        base.Start();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float calculateElementVitalityDecayAmount(float amount)
    {
        // Combines the remaining fractions. Amount 0.5 at level 1 (8%) gives 1 − 0.5 × 0.92 =
        // 0.54.
        return 1-(1 - amount) * (1 - xAmount[this.level-1]/100f);
    }


}
