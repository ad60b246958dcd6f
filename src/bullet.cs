/*
 * Implements a targeted projectile that moves toward, orbits or weaves around an enemy. On hit it
 * applies distance scaling, splash, bounce, critical damage and powers taken from its
 * attackmodifier. Start adds trail and projectile-height options on top of the base setup. Each
 * frame, move picks a motion from bulletEffect.movetype and the modifier, and returns the distance
 * to the base Update. Hits come from OnTriggerEnter or from move landing exactly on the target;
 * both go through hitEnemy, which destroys the bullet unless findBounceTarget picked a new enemy.
 */
using System.Collections;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class bullet : abstractBullet

{

    /// <summary>
    /// The enemy being chased. findBounceTarget replaces it after a bounce, and it can become null
    /// when the enemy is destroyed.
    /// </summary>
    public GameObject target;
    public Vector3 dir;
    public runic source;
    /// <summary>
    /// The last known target position. The bullet keeps heading here after its target disappears,
    /// and is destroyed on arrival.
    /// </summary>
    public Vector3 backupDestination;
    public GameObject bounceRange;
    public TrailRenderer trail;
    private Enemy onHit;
    public bool targetVaried;
    [SerializeField]
    public GameObject explodeHitbox;
    public bool ignoreOthers;
    public bool isHealingBullet;
    public GameObject bulletEffectImage;
    void Start()
    {
        base.Start();
        // The default x of 101 lies past the x>100 bound in move, so a bullet that never had a
        // target is destroyed once it gets there.
        backupDestination = new Vector3(101,0,0);
        if(bulleteffect!=null && bulleteffect.needTrail){
            trail.gameObject.SetActive(true);
            trail.startColor = bulleteffect.trailColor;
        }else{
            trail.gameObject.SetActive(false);
        }
        if(bulleteffect !=null && bulleteffect.movetype == bulletMoveType.projectile){
            // 枪线场效果
            this.transform.position = new Vector3(this.transform.position.x,17,this.transform.position.z);
            ignoreOthers = true;
        }
        
        bounceRange.SetActive(false);
    }

    void Update()
    {
        // A bullet whose modifier disallows iteration is removed as soon as it has no target.
        if(target == null && !modifier.canIterate)
        {
            Destroy(this.gameObject);
        }
        
        base.Update();
    }
    public override float move()
    {
        // instantArrive snaps the bullet onto the target every frame, which lets the equality
        // check further down register a hit in the same frame.
        if(bulleteffect != null && bulleteffect.movetype == bulletMoveType.instantArrive && target!=null){
             this.transform.position = target.transform.position;
        }
        float dist = 0;
        
        if(bulleteffect == null || bulleteffect.movetype == bulletMoveType.moveTowards || bulleteffect.movetype == bulletMoveType.projectile)
        {
            // Orbit mode circles rotateFrom in the XY plane at a radius of half the source's
            // actualRange. The tangent from crossing the offset with forward moves the bullet at
            // 4×speed, and a radial term proportional to the radius error pulls it back toward the
            // ring. For example, speed 10, range 8 and a current distance of 3 give a radial push
            // of (4−3)×10×0.6 = 6 outward.
            if(modifier.rotateFrom != null){
                Vector3 offset = (this.transform.position-modifier.rotateFrom.transform.position) ;
                offset.z = 0;
                // A near-zero offset has no usable direction to normalize, so a small x offset is
                // substituted.
                if(offset.magnitude<0.01f){
                    offset = new Vector3(0.01f,0,0);
                }
                float maxdist = source.actualRange*(1- 1/2f);
                float nowdist = offset.magnitude;
                float distErr = maxdist - nowdist;
                Vector3 compensation = (offset.normalized*(distErr*speed*0.6f));
                Vector3 move = (Vector3.Cross(offset.normalized,Vector3.forward).normalized*speed*4+compensation);
                this.transform.position+=move*Time.deltaTime;
                dist+= move.magnitude*Time.deltaTime;
                if(bulletImage!=null && bulleteffect!=null && bulleteffect.effectImage!=null){
                    Vector3 lookat = move+this.transform.position;
                	utils.XYLookat(gameObject,lookat);
                }
            }else
            if(modifier.curveMovementFreq !=0){
                if(target!=null){
                    Vector2 direction = ((Vector2)target.transform.position - (Vector2)transform.position).normalized;
                    Vector2 perpendicular = new Vector2(-direction.y, direction.x);
                    float oscillation;
                    
                    oscillation = Mathf.Sin(existTime*5) * modifier.curveMovementFreq; // 调整频率和幅度
                    
                    Vector2 offset = perpendicular * oscillation;
                    
                    Vector3 direction3d = (direction*speed*Time.deltaTime + offset * Time.deltaTime);
                    utils.XYLookat(gameObject,this.transform.position+direction3d);
                    this.transform.position += direction3d;
                    dist += direction3d.magnitude;
                }  
            }else{
                  
                if(target!=null){
                    // MoveTowards never overshoots, so the bullet lands exactly on the target
                    // position, which the hit check below relies on.
                    dir = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
                    backupDestination = target.transform.position;
                }else {
                    dir = Vector3.MoveTowards(transform.position,backupDestination,speed*Time.deltaTime);
                }
                dir.z =-0.3f; 
                if(bulletImage!=null && bulleteffect!=null && bulleteffect.effectImage!=null ){
                    Vector3 lookat;
                    if(target!=null){
                        lookat = target.transform.position;
                    }else {
                        lookat = backupDestination;
                    }
                    
                    utils.XYLookat(gameObject,lookat);
                }
                transform.position = dir;
                // The full step is counted as distance, even on the final, shorter step.
                dist += speed*Time.deltaTime;
            }
        }
        
        // The bullet ends when it passes 100 in x or y, or when it reaches the backup destination
        // with no target.
        if(transform.position.x >100 || transform.position.y >100  || (target == null && transform.position == backupDestination)){
                Destroy(this.gameObject);
        }
        // Arriving exactly on the target counts as a hit, even without a trigger event.
        if(target !=null && transform.position == target.transform.position){
            onHit = target.GetComponent<Enemy>();
            hitEnemy(onHit);
        }
        return dist+ base.move();
    }
    protected override void OnTriggerEnter(Collider other){
        base.OnTriggerEnter(other);
        #region gettingEnemyClass
        Enemy enemy = null;
        if(other.tag =="Enemy"){
            enemy = other.GetComponent<Enemy>();
            onHit = enemy;
            // With ignoreOthers set, other enemies are still added to piereced and recorded as
            // onHit, but they take no damage.
            if(ignoreOthers == true && !other.gameObject.Equals(target)){
                return;
            }
        }
        #endregion
        if (enemy != null){
            hitEnemy(enemy);
        }
    }
    public void hitEnemy(Enemy e){
        // 距离提高伤害; 1.2 1.5 1.9
        if(modifier.dpm != 1){
            // Damage grows with the distance flown since the last hit: dpm 1.5 over 7 units gives
            // 1+0.5×7/3.5 = 2×. distTraveled then resets, so a bounce starts counting again.
            damage *= 1+(modifier.dpm-1)*distTraveled/3.5f;
            distTraveled = 0;
        }
        // 尾随图
        if(bulleteffect!=null && bulleteffect.effectImage!=null && bulleteffect.movetype == bulletMoveType.instantArrive){
            GameObject effect = Instantiate(bulletEffectImage,e.gameObject.transform.position,Quaternion.identity);
            effect.GetComponentInChildren<SpriteRenderer>().sprite =  bulleteffect.effectImage;
            effect.GetComponentInChildren<SpriteRenderer>().color = bulleteffect.trailColor;
            Destroy(effect,1);
        }
        // The splash radius is the larger of the splash guarantee and explodeOnBurntTarget. The
        // hitbox prefab is configured first and then instantiated with its own copy of the
        // modifier, and it skips the enemy that was just hit.
        if((modifier != null && modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] > 0)||
            (modifier.explodeOnBurntTarget > 0 && e.hasPower("Burn"))){
            explodeHitbox.GetComponent<damageHitBox>().originalTarget = e.gameObject;
            explodeHitbox.GetComponent<damageHitBox>().damage = damage;
            explodeHitbox.GetComponent<damageHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH],modifier.explodeOnBurntTarget);
            explodeHitbox.GetComponent<damageHitBox>().source = source;
            explodeHitbox.GetComponent<damageHitBox>().modifier = modifier.makecopy();
            explodeHitbox.GetComponent<damageHitBox>().bulleteffect = bulleteffect;
            Instantiate(explodeHitbox,this.transform.position,Quaternion.identity);
            
        }
        bool bounced = false;
        // A burnt target uses up a burn bounce first; otherwise a generic bounce from slot 2 is
        // used. The counter drops even when no new target is found.
        if(modifier.bounceOnBurntTarget >0 && e.hasPower("Burn")){
                modifier.bounceOnBurntTarget--;
                bounced = findBounceTarget();
        }else if(modifier != null && modifier.specialAttackGrantee[2] > 0 ){
            modifier.specialAttackGrantee[2]--;
            bounced= findBounceTarget();
            
        }
        if(modifier != null && modifier.extraRewardMult!=0){
            e.rewardMult += modifier.extraRewardMult;
        }
        
        // The critical roll happens before damage, so takeDamage receives the multiplied damage
        // and isCritical together. On later bounces isCritical stays set and the multiplier is not
        // applied again.
        applyNonPowerModifier();
        e.takeDamage(damage,source,false,isCritical,modifier.canIterate);
        applyModifier(e);
        if(modifier != null && modifier.percentageDamage > 0){
            e.takeDamage(modifier.percentageDamage,source,true,false,modifier.canIterate);
        }
        // A bullet that bounced keeps flying toward its new target instead of being destroyed.
        if(!bounced){
            Destroy(this.gameObject);
        }
    }
    
    public bool findBounceTarget(){
        Enemy target = selectTarget();
        if(target != null ){
            targetVaried = true;
            if(target == onHit){
                UnityEngine.Debug.Log("error: trying to bounce on original target.");
            }
            this.target = target.gameObject;
            return true;
        }
        return false;
    }
    public new void setAttackModifier (attackmodifier modifier){
        this.modifier = modifier;
    }
    /// <summary>
    /// Picks the nearest enemy that is at least 1 and less than 100 units away and is not the one
    /// just hit. Returns null when none qualify.
    /// </summary>
    public Enemy selectTarget(){
        ArrayList enemies = gamemanager.enemiesList;
        float closestDistance = 100;
        Enemy target = null;
        Vector3 bulletPos = this.transform.position;
        for(int i=0;i< enemies.Count ;i++){
            float distance = utils.distanceFrom(bulletPos,((Enemy)enemies[i]).transform.position);
            if (distance<closestDistance && !((Enemy)enemies[i]).Equals(onHit) && distance>=1){
                closestDistance = distance;
                target = (Enemy)enemies[i];
            }
        }
        if(target != null){
            
            return target;
        }
        return null;
    }

    /// <summary>
    /// Unlike the base version, beneficial powers are mirrored before being applied, and a null
    /// mirror skips that power; debuffs are still deep-copied.
    /// </summary>
    protected override void applyModifier(creature r){
        float knockbackAmount = modifier != null ? modifier.specialAttackGrantee[5] : 0;
        if(r is Enemy && knockbackAmount > 0){
            ((Enemy)r).applyKnockBack(knockbackAmount,knockbackAmount>=10f);
        }
        if(modifier != null){
            foreach(power modifierApplied in modifier.powerApplied)
            {
                if(!modifierApplied.isDebuff){
                    power mirrored = modifierApplied.mirror();
                    if(mirrored == null){
                        continue;
                    }
                    r.applyPower(mirrored);
                }else{
                    power p = modifierApplied.makecopy();
                    r.applyPower(p);
                }
                
                //浅拷贝传递给别人引用了同一个memory，销毁也会销毁power
                //故必须深拷贝
            }
        }
    }
}
