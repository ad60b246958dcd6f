/*
 * Implements a short-lived splash area spawned by bullet.hitEnemy. It grows to full size over 0.4
 * seconds and is destroyed after 0.5. It damages each enemy it touches except the original target,
 * and heals friendly creatures when canHeal is set. Start replaces the bullet setup, and Update
 * only rescales, so no movement, trail or lifetime logic runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class damageHitBox : bullet
{
    public GameObject originalTarget;

    public float range;
    // Start is called before the first frame update
    void Start()
    {
        
        StartCoroutine(destruct(0.5f));
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();
        if(bulleteffect!=null){
            Color c = bulleteffect.trailColor;
            // Alpha is fixed at 45/255, so the area shows as a faint tint of the trail colour.
            c.a = 45f/255f;
            GetComponentInChildren<SpriteRenderer>().color = c;
        }
    }

    // Update is called once per frame
    void Update()
    {
        existTime+=Time.deltaTime;
        // Scale rises linearly from 10% at spawn to 100% at 0.4 s. For example, range 2 at 0.2 s
        // gives 2×6.6×0.55 ≈ 7.26 units.
        float lerp = 0.1f + Mathf.Min(existTime,0.4f)/0.4f*0.9f;
        gameObject.transform.localScale = new Vector3(range*6.6f*lerp,range*6.6f*lerp,1);
    }
    protected override void OnTriggerEnter(Collider other){
        // Each collider is handled only once during the hitbox's lifetime.
        if(piereced.Contains(other.gameObject)){
            return;
        }
        piereced.Add(other.gameObject);
        if(canDamage){
            
            #region gettingEnemyClass
            Enemy enemy = null;
            if(other.tag =="Enemy"){
                enemy = other.GetComponent<Enemy>();
            }
            #endregion
            // The critical roll goes through applyNonPowerModifier, so damage is multiplied at
            // most once per hitbox. Powers are applied before damage here, the reverse of the
            // order in bullet.hitEnemy.
            if (enemy != null && !enemy.gameObject.Equals(originalTarget)){
                if(modifier != null && modifier.extraRewardMult!=0){
                    enemy.rewardMult += modifier.extraRewardMult;
                }
                applyNonPowerModifier();
                applyModifier(enemy);
                enemy.takeDamage(damage,source,false,false,modifier == null || modifier.canIterate);
                if(modifier != null && modifier.percentageDamage > 0){
                    // Percentage damage here passes a null source, unlike the main hit.
                    enemy.takeDamage(modifier.percentageDamage,null,true,false,modifier.canIterate);
                }
                
            }
        }
        if(canHeal){
            creature ally= null;
            if(other.tag =="FriendlyCreature"){
                ally = other.GetComponent<creature>();
            }
            if(ally!=null){
                applyModifier(ally);
                ally.heal(damage);

                if(modifier != null && modifier.percentageDamage > 0){
                    // Percentage healing restores that percent of max health; 5 on an ally with
                    // 200 max health heals 10.
                    ally.heal(ally.getMaxHealth()*modifier.percentageDamage/100);
                }
            }
        }
    }
    IEnumerator destruct(float waitTime=0.5f){
        yield return new WaitForSeconds(waitTime);
        Destroy(this.gameObject);
    }
}
