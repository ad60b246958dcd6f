/*
 * Supplies a single enslave power per attack, with 10 to 25 stacks by level, credited to the
 * owner. Start loads the magic sprite and the table before base Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class DeathCurse : skill
{
    // Start is called before the first frame update
    void Start()
    {

        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;

        xAmount = new float[] { 10f, 15f, 20f, 25f };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override List<power> getPowerInAttack()
    {
        List<power> powerApplied = new List<power>();

        power p = ScriptableObject.CreateInstance<enslave>();
        // Stacks depend only on level, not on skill boost; level 4 gives 25.
        p.stacks = (int)xAmount[this.level - 1];
        p.source = Owner;

        powerApplied.Add(p);
        return powerApplied;
    }

    public override bulletEffect getBulletEffect() { return new bulletEffect(Color.white, 7f, bulletSprite, bulletMoveType.moveTowards, true); }
}
