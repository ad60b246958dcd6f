using UnityEngine;

public class LightChisel : skill
{
    // Start is called before the first frame update
    void Awake()
    {
        xAmount = new float[] { 50, 100, 150, 200 };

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
        // minePower follows the level through index level - 1, so levels 1–4 give 50 to 200.
        minePower = xAmount[this.level - 1];
    }

    public override void onTakeDown()
    {

        // Mining happens on takedown.
        mine();
    }
    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.blue, 30f, bulletSprite, bulletMoveType.moveTowards, true); }
}
