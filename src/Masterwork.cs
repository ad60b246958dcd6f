using UnityEngine;

public class Masterwork : skill
{
    // Start is called before the first frame update
    void Awake()
    {
        xAmount = new float[] { 100, 200, 300, 400 };

        minePower = xAmount[level];
        Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void setLevel(int level)
    {
        base.setLevel(level);
        // minePower follows the level through index level - 1, so levels 1–4 give 100 to 400.
        minePower = xAmount[this.level - 1];
    }
    public override void triggerEndOfWave()
    {
        // Mining happens once at the end of each wave.
        mine();
    }
}
