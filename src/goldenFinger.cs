/*
 * Strikes one random enemy with a coin bullet that has no base damage. The bullet carries a reward
 * multiplier and a percentageDamage of 1000, plus splash when the HumanAtlas relic is held. With
 * the special buff, the cooldown ticks an extra second each second while the Golden Board ability
 * has time left.
 */
using System.Collections.Generic;
using UnityEngine;

public class goldenFinger : abstractAbility
{
	public bulletEffect fingerEffect;

	void Awake()
    {
        cooldown = new float[]{25, 25, 25, 25};
		xAmount = new float[] {3, 6, 9, 12};
		abilityID = "Golden Finger";
        // The effect is built once and reused for every strike.
        fingerEffect = new bulletEffect(Color.yellow, 10f, Resources.Load("bulletEffects/Coin", typeof(Sprite)) as Sprite, bulletMoveType.instantArrive, true);
    
        base.Awake();
    }

	public override void activate()
    {
        if (skillLevel == 0) {
            return;
        }
        if (gamemanager == null) {
            gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        }
		// Asks for a single enemy within 1000 units of the origin.
		List<Enemy> targets =gamemanager.pickRandomEnemies(1, new Vector3(0, 0, 0), 1000, null, false);
        if(targets.Count ==0)
        {
            return;
        }
        if (targets[0] == null) {
            return;
        }

		attackmodifier fingerAttackModifier = ScriptableObject.CreateInstance<attackmodifier>();
		// For example, level 2 gives a 6x reward multiplier on this hit.
		fingerAttackModifier.extraRewardMult = xAmount[skillLevel-1];
		fingerAttackModifier.percentageDamage = 1000f;

        if (gamemanager.playermanager.hasRelic("HumanAtlas")) {
            fingerAttackModifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] = 0.5f;
        }

		GameObject fingerBullet = Resources.Load("otherPrefabs/bullet") as GameObject;
		fingerBullet.GetComponent<bullet>().target = targets[0].gameObject;
        fingerBullet.GetComponent<bullet>().setBulletEffect(fingerEffect);
		fingerBullet.GetComponent<bullet>().setAttackModifier(fingerAttackModifier);
		// Damage is 0, so the hit's effect comes from the attack modifier.
		fingerBullet.GetComponent<bullet>().damage = 0;
        fingerBullet.GetComponent<bullet>().source = null;
		Instantiate(fingerBullet, new Vector3(0, 0, 0), Quaternion.identity);

        base.activate();
    }

    public override void endOfSecond()
    {
        if (hasSpecialBuff) {
            abstractAbility board = gamemanager.playermanager.getAbility("Golden Board");
            // The result is cast to goldenBoard, so the ability stored under "Golden Board" must
            // be that type. The extra tick plus the base tick makes the countdown drop about 2 per
            // second, so a 25-second cooldown fires after about 13 ticks.
            if (board != null && ((goldenBoard)board).timeRemaining > 0) {
                doCoolDown(1f);
            }
        }

        base.endOfSecond();
    }

}
