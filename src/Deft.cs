/*
 * Passive stat skill whose getters add the current level's flat attack and attack-speed bonuses to
 * statsBonus entries 0 and 4. Awake sets the passive type and hasStatsBonus before it calls Start.
 */
using UnityEngine;

public class Deft : skill
{
    // Start is called before the first frame update
    void Awake()
    {
        bulletSprite = Resources.Load("bulletEffects/Slash", typeof(Sprite)) as Sprite;
        xAmount = new float[] { 6, 12, 24, 48 };
        yAmount = new float[] { 0.3f, 0.4f, 0.5f, 0.6f };
        type = SkillTriggerType.passive;
        hasStatsBonus = true;
        Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override float getAttackBonus()
    {
        // Level 2 adds 12 attack on top of statsBonus[0]; the table doubles with each level.
        return statsBonus[0] + xAmount[level - 1];
    }

    public override float getAttackSpeedBonus()
    {
        return statsBonus[4] + yAmount[level - 1];
    }



    public override bulletEffect getBulletEffect() { return new bulletEffect(new Color(1, 1, 0), 10f, bulletSprite, bulletMoveType.moveTowards, true); }
}
