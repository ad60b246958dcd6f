/*
 * Implements an ability that sends a piercing tide across the field, dealing damage scaled by
 * playerManager.maxDPS and the skill level, with strong knockback. With the OceanAtlas relic,
 * activation also starts a countdown that endOfSecond ticks, and the countdown summons a second
 * tide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class tidalCall : abstractAbility {
    private int secondCountDown;
	private void Awake() {
        // The arrays are indexed by skillLevel−1, so level 1 uses cooldown 75 and 400% of max DPS.
        // They are filled before base.Awake runs.
        cooldown = new float[]{75,70,65,60};
		xAmount = new float[]{400,800,1200,1600};
        abilityID = "Tidal Call";
		base.Awake ();
	}
	
	public override void endOfSecond(){
        if(secondCountDown >0){
            secondCountDown--;
            if(secondCountDown == 0){
                summonTide();
            }
        }
		base.endOfSecond();
	}
    public override void activate() {
        if (skillLevel == 0) {
            return;
        }
        summonTide();
        if(gamemanager.playermanager.hasRelic("OceanAtlas")){
            // A countdown of 5 fires the second tide on the fifth endOfSecond call after
            // activation.
            secondCountDown = 5;
        }
        base.activate();
    }
    IEnumerator summonTideAfter(float secs){
        yield return new WaitForSeconds(secs);
        summonTide();
    }
    public void summonTide(){
        attackmodifier modi = ScriptableObject.CreateInstance<attackmodifier>();
        // Knockback 10 reaches the threshold at which applyKnockBack receives true as its second
        // argument.
        modi.specialAttackGrantee[5] = 10f;
        // The loaded prefab asset itself is configured here, and Instantiate then copies these
        // settings into the spawned tide.
        GameObject bullet = Resources.Load("otherPrefabs/tide") as GameObject;
        bullet.GetComponent<targetlessBullet>().speed = 5;
        if(hasSpecialBuff){
            power freeze = ScriptableObject.CreateInstance<freeze>();
            freeze.stacks = 33;
            freeze.source = null;
            modi.powerApplied.Add(freeze);
            power frostbite = ScriptableObject.CreateInstance<frostbite>();
            frostbite.stacks = 1;
            frostbite.source = null;
            modi.powerApplied.Add(frostbite);
        }
        bullet.GetComponent<targetlessBullet>().setAttackModifier(modi);
        // Damage is maxDPS times the level's percentage; maxDPS 50 at level 2 gives 50×800/100 =
        // 400.
        bullet.GetComponent<targetlessBullet>().damage = playerManager.maxDPS * xAmount[skillLevel-1]/100;
        bullet.GetComponent<targetlessBullet>().canPierce = true;
        bullet.GetComponent<targetlessBullet>().source = null;
        bullet.GetComponent<targetlessBullet>().angle = 0;
        bullet.GetComponent<abstractBullet>().setBulletEffect(new bulletEffect(new Color(0,23f/255f,1,88f/255f),5));
        Instantiate(bullet,new Vector3(-20,0,0),Quaternion.identity);
    }
}
