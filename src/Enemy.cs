/*
 * Drives one enemy unit in a Unity scene. Start scales its base stats by an enemyData asset and
 * registers it with the gameManager object found by name. Update moves it (knockback, walking
 * along movingDirection, or homing on a taunting puppet) and calls attackAttempt while attacking.
 * Trigger callbacks set one target among home, battle front and friendly creature, clearing the
 * other two, and set halo flags that endOfSecond consumes. Incoming damage runs takeDamage,
 * calculateDamageTaken, then loseShield or loseHealth, and ends in death. The powers list filters
 * damage, speed, availability and accessibility throughout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour, creature
{
    public GameObject gm;
    gameManager gamemanager;
    /// <summary>
    /// Base stats. Start multiplies speed, attack, health and givenCash by the enemyData
    /// multipliers, so values here or written onto a prefab before Instantiate must be unscaled.
    /// attackSpeed is overwritten with .5 in Start whatever the Inspector holds.
    /// </summary>
    public float speed = 1f, attack = 1f, health = 10f, givenCash = 1f, attackSpeed = .5f, specialIndicatorScale = 1.4f;
    /// <summary>
    /// Seconds without a new hit before the floating damage total closes; damageCounting counts it
    /// down in half-second steps.
    /// </summary>
    private float damageCountTimeMax = 3f; 
    /// <summary>
    /// Queue filled by addPowerToRemove and emptied by removeExpiredPowers after the end-of-second
    /// triggers have run.
    /// </summary>
    public System.Collections.ArrayList powersToRemove = new System.Collections.ArrayList();
    [SerializeField]
    public List<power> powers = new List<power>();
    public float rewardMult = 1f;
    public float knockBackResistance = 1f;
    public float killTimer = 1f;
    public enemyData enemydata;

    public SpriteRenderer enemyImage;
    public GameObject halo;

    /// <summary>
    /// Runs from health down to 0 or below; health is the scaled maximum and the denominator of
    /// every health bar fraction.
    /// </summary>
    public float currentHealth;
    /// <summary>
    /// shield is derived from scaled health in Start; currentShield absorbs non-percentage damage
    /// before health is touched.
    /// </summary>
    public float shield, currentShield;
    public GameObject damageText;
    public GameObject animatedimage;
    /// <summary>
    /// Floating text that is still accumulating damage; while it is set, new hits add to
    /// damageCounter instead of spawning more text.
    /// </summary>
    public GameObject maintainedText;

    public GameObject healthBar;

    public healthBarManager maintainedShieldBar;
    public healthBarManager maintainedHealthBar;


    public bool attacking = false;
    public homeGrid homeAttacking;
    /// <summary>
    /// Time.time after which the next hit may land.
    /// </summary>
    float nextAttackTime;

    public battleFront line = null;

    public GameObject targetCreature;

    /// <summary>
    /// Passed to battleFront.getAttacked, directly or through enemyBullet, to pick the row that is
    /// hit.
    /// </summary>
    public int rowAt;
    public Vector3 movingDirection = new Vector3(0f, 0f, 0f);
    public float givenSoul = 0;
    public bool giveSpoils;


    public GameObject specialIndicator;

    public float damageCounter = 0, damageCountTimer;

    public bool isBoss;
    /// <summary>
    /// Number of children spawned on death, copied from the integer enemydata.isSplitable; 0
    /// disables splitting.
    /// </summary>
    public float isSplitable;
    public GameObject toSplit;


    /// <summary>
    /// While set, Update homes on this puppet instead of walking, and makes it the target once
    /// within .5 units.
    /// </summary>
    public puppet tauntedBy = null;

    /// <summary>
    /// Set by OnTriggerStay while inside another halo's trigger and cleared in endOfSecond; the
    /// protect flag is also cleared by the first hit it halves.
    /// </summary>
    public bool inHealingHalo=false, inProtectHalo=false, inInspireHalo=false;

    public GameObject enemyBullet;
    /// <summary>
    /// Current knockback strength; while positive it pushes along local +x and decays each frame.
    /// </summary>
    public float isKnockedBack = 0;
    public bool recallResistance;

    public int fromWave;

    /// <summary>
    /// Keeps death from running twice when several hits land in the same frame.
    /// </summary>
    public bool isBasicallyDead = false;

    /// <summary>
    /// Sprite z rotation in degrees, the angle of movingDirection plus 180.
    /// </summary>
    public float rotateAngle = 0;

    [SerializeField]
    public entranceConstraints entranceConstraint;

    void Start()
    {
        damageCountTimer = damageCountTimeMax;
        // These multiplications assume unscaled fields, which is why death divides them back
        // before writing them onto the split prefab.
        attack *= enemydata.attackMult;
        health *= enemydata.healthMult;
        // Uses the already scaled health: base health 10, healthMult 2, shieldMult 1 gives health
        // 20 and shield 20.
        shield = health* enemydata.shieldMult;
        currentShield = shield;
        speed *= enemydata.speedMult;
        attackSpeed = .5f;
        givenSoul = enemydata.soulDrop;
        givenCash *= enemydata.givenCashMult;
        enemyImage.sprite = enemydata.specialImage;
        enemyImage.color = enemydata.EnemyColor;
        // isBoss here still holds the prefab or Inspector value, because the assignment from
        // enemydata comes further down. The marker is a translucent copy of the sprite parented to
        // the enemy and pulsed in Update.
        if(giveSpoils && !isBoss)
        {
            specialIndicator = GameObject.Instantiate(enemyImage.gameObject, transform);
            specialIndicator.transform.localScale = new Vector3(specialIndicatorScale, specialIndicatorScale, 10f);
            specialIndicator.GetComponent<SpriteRenderer>().sprite = enemydata.specialImage;
            specialIndicator.GetComponent<SpriteRenderer>().color = new Color(enemydata.EnemyColor.r, enemydata.EnemyColor.g, enemydata.EnemyColor.b, .5f);
        }

        if(enemydata.haloRange > 0)
        {
            halo.SetActive(true);
            // Scale is 7 per unit of haloRange, so range 2 gives 14. The tag set here is what
            // other enemies' OnTriggerStay matches.
            halo.transform.localScale = new Vector3(enemydata.haloRange * 7, enemydata.haloRange * 7, 0.01f);
            halo.tag = enemydata.haloTag;
            halo.GetComponent<MeshRenderer>().material.color = enemydata.haloColor; 
        }


        isBoss = enemydata.isBoss;
        // A bigger enemy resists knockback in proportion: scaleMult 2 doubles knockBackResistance.
        if (enemydata.scaleMult != 1f)
        {
            transform.localScale = new Vector3(transform.localScale.x * enemydata.scaleMult, transform.localScale.y * enemydata.scaleMult, 1f);
            knockBackResistance *= enemydata.scaleMult;
        }

        isSplitable = enemydata.isSplitable;
        toSplit = enemydata.splitInto;

        // Set after scaling so the enemy starts at full scaled health.
        currentHealth = health;

        
        // GameObject.Find returns null when no object has this name, and the next line would then
        // throw.
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();
        // Registration here is undone in death, which removes the enemy from the same list.
        gamemanager.enemiesList.Add(this);
        gamemanager.onEnemySpawn(this);
        // Atan2 gives degrees after the conversion: direction (-1,0) gives 180 + 180 = 360,
        // direction (0,1) gives 90 + 180 = 270.
        rotateAngle = (Mathf.Atan2(movingDirection.y, movingDirection.x) * (180f / Mathf.PI)) + 180f;
        enemyImage.gameObject.transform.rotation = Quaternion.Euler(0, 0, rotateAngle);
    }


    // Update is called once per frame
    void Update()
    {

        // Without this, a flag left set after every target vanished would stop the walking branch
        // below.
        if (targetCreature == null  && line == null && homeAttacking == null)
        {
            attacking = false;
        }
        // Branch priority: knockback first, then walking (needs not attacking, available and
        // untaunted), then homing on a taunter, then attacking.
        if (isKnockedBack > 0)
        {
            // Pushes along the local x axis, scaled by the power and halo speed multiplier as
            // walking is.
            transform.Translate(new Vector3(isKnockedBack*2 * Time.deltaTime * getMovementSpeed(), 0f, 0f));
            // Decays by about e^(-2t): a force of 1 falls under .1 after roughly 1.15 seconds.
            isKnockedBack = isKnockedBack - (isKnockedBack * Time.deltaTime * 2f);
            // Knockback also ends once the enemy reaches x = 21.
            if(isKnockedBack <= .1 || transform.position.x >= 21)
            {
                isKnockedBack = 0;
            }


        }
        else if (!attacking && getAvalibility() && tauntedBy == null)
        {
            transform.Translate(movingDirection * speed * Time.deltaTime * getMovementSpeed());
        }
        else if(tauntedBy!= null && targetCreature == null){
            // z is pinned to -.3 so the taunted enemy keeps a fixed depth while homing.
            var destination = Vector3.MoveTowards(transform.position, tauntedBy.transform.position, speed * Time.deltaTime * getMovementSpeed());
            destination.z = -.3f; 
            transform.position = destination;
        }
        else if (attacking)
        {
            attackAttempt();
        }

        // Clamps the position into the constraint box after all movement for the frame.
        if (entranceConstraint != null)
        {
            if (this.transform.position.y > entranceConstraint.YUpper)
            {
                this.transform.position = new Vector3(this.transform.position.x, entranceConstraint.YUpper, this.transform.position.z);
            }
            if (this.transform.position.y < entranceConstraint.YLower)
            {
                this.transform.position = new Vector3(this.transform.position.x, entranceConstraint.YLower, this.transform.position.z);
            }
            if (this.transform.position.x > entranceConstraint.XUpper)
            {
                this.transform.position = new Vector3(entranceConstraint.XUpper, this.transform.position.y, this.transform.position.z);
            }
            if (this.transform.position.x < entranceConstraint.XLower)
            {
                this.transform.position = new Vector3(entranceConstraint.XLower, this.transform.position.y, this.transform.position.z);
            }
        }

        // Setting the target and attacking makes the attacking branch run from the next frame on.
        if(tauntedBy != null && targetCreature == null && utils.distanceFrom(this.gameObject.transform.position, tauntedBy.gameObject.transform.position) < .5f)
        {
            targetCreature = tauntedBy.gameObject;
            attacking = true;
        }

        if(specialIndicator != null)
        {
            // Shrinks .5 per second from 1.5 to 1 and then snaps back, a one-second pulse; the
            // first cycle starts at the Inspector value.
            specialIndicatorScale -= .5f * Time.deltaTime;
            if(specialIndicatorScale < 1f)
            {
                specialIndicatorScale = 1.5f;
            }
            specialIndicator.transform.localScale = new Vector3(specialIndicatorScale, specialIndicatorScale, 10f);
            specialIndicator.transform.rotation = Quaternion.Euler(0, 0, rotateAngle);
        }

    }
    /// <summary>
    /// this != null uses Unity's overloaded comparison, which is false once the object has been
    /// destroyed.
    /// </summary>
    public void delayLoseHealth(float health, float seconds, runic source = null, bool isPercentage = false)
    {
        if (this != null)
        {
            StartCoroutine(loseHealthAfter(health, seconds, source, isPercentage));
        }
    }
    public IEnumerator loseHealthAfter(float health, float seconds, runic source=null)
    {
        yield return new WaitForSeconds(0);
        StartCoroutine(loseHealthAfter(health, seconds, source, false));
    }

    /// <summary>
    /// Goes straight to loseHealth, so the delayed amount skips shield, calculateDamageTaken and
    /// the onDamageDealt report.
    /// </summary>
    public IEnumerator loseHealthAfter(float health, float seconds, runic source = null, bool isPercentage = false)
    {
        yield return new WaitForSeconds(seconds);
        // Checked again because the enemy may have died during the wait.
        if (this != null)
        {
            loseHealth(health, source, isPercentage);
        }
    }

    /// <summary>
    /// Called each frame while attacking; the nextAttackTime timestamp limits hits to attackSpeed times
    /// movement multiplier per second.
    /// </summary>
    public void attackAttempt()
    {
        // A power that disables the enemy blocks every kind of attack, home attacks included.
        if (!getAvalibility())
        {
            return;
        }
        if (line != null || targetCreature != null)
        {
            
            if (nextAttackTime < Time.time)
            {
                // Interval is 1 / attackSpeed / movement multiplier: attackSpeed .5 and multiplier
                // 1 give 2 seconds; an inspire halo doubling speed gives 1 second.
                nextAttackTime = Time.time + (1f / attackSpeed/getMovementSpeed());
                float damageDealt = calculateDamageDealt(attack);
                if (line != null)
                {
                    // The cooldown has already been spent when an ineffective front is dropped
                    // here.
                    if (!line.getEffectivity())
                    {
                        line = null;
                        return;
                    }
                    // range 0 means melee; any other value fires an enemyBullet.
                    if(enemydata.range == 0)
                    {
                        line.getAttacked(damageDealt, rowAt);
                    }
                    else
                    {
                        rangedAttack(damageDealt, line.gameObject);
                    }
                    
                }
                else if (targetCreature != null)
                {
                    // An invalid or inaccessible creature is dropped and OnTriggerStay can pick a
                    // new one.
                    if (!targetCreature.GetComponent<creature>().getValidity() || !targetCreature.GetComponent<creature>().getAccessability())
                    {
                        targetCreature = null;
                        return;
                    }
                    if (enemydata.range == 0)
                    {
                        // Only runic and puppet targets take melee damage; for any other creature
                        // the hit is lost but the cooldown stays spent.
                        if (targetCreature.GetComponent<runic>() != null)
                        {
                            targetCreature.GetComponent<runic>().takeDamage(this, damageDealt);
                        }
                        else if (targetCreature.GetComponent<puppet>() != null)
                        {
                            targetCreature.GetComponent<puppet>().takeDamage(this, damageDealt);

                        }
                    }
                    else
                    {
                        rangedAttack(damageDealt, targetCreature.gameObject);
                    }
                }
            }
        }
        else
        {
            // for case target home
            if (homeAttacking != null)
            {
                // This call is not limited by nextAttackTime; it runs on every frame this branch
                // is reached.
                homeAttacking.attacked();
            }
            else
            {
                Debug.Log("error: attacking is null but nothing can be attacked.");
            }
        }

    }

    /// <summary>
    /// Damage is fixed at fire time, already filtered by calculateDamageDealt.
    /// </summary>
    public  void rangedAttack(float damageDealt, GameObject target)
    {
        GameObject currentBullet = GameObject.Instantiate(enemyBullet, transform.position, Quaternion.identity);
        currentBullet.GetComponent<enemyBullet>().damage = damageDealt;
        currentBullet.GetComponent<enemyBullet>().target = target;
        currentBullet.GetComponent<enemyBullet>().source = this;
    }



    public void takeDamage(float damage)
    {
        takeDamage(damage, null, false, false, true);
    }

    /// <summary>
    /// iterative false keeps the hit from being reported to the source's onDamageDealt.
    /// </summary>
    public void takeDamage(float damage, runic source, bool isPercentage = false, bool isCritical = false, bool iterative=true)
    {
        // Reductions from powers and the protect halo apply before both the report and the damage
        // itself.
        damage = calculateDamageTaken(damage);
        

        if (source != null & iterative)
        {
            if (!isPercentage)
            {
                source.onDamageDealt(damage, this, isCritical);
            }
            else
            {
                // Percentage damage is reported as absolute health: 10 percent of health 200 with
                // healthMult 2 reports 10, i.e. relative to the unscaled base. Bosses report the
                // capped percentage that loseHealth takes.
                source.onDamageDealt(((isBoss ? Mathf.Min(damage, enemydata.healthMult) : damage) * health) / (100f * enemydata.healthMult), this, isCritical);
            }
        }

        // Percentage damage bypasses the shield. Excess over the shield is discarded: shield 5 and
        // damage 8 leave shield 0 and health unchanged.
        if (currentShield>0 && !isPercentage)
        {
            loseShield(damage);
        }
        else
        {
            loseHealth(damage, source, isPercentage, isCritical);
        }
    }



    public void loseShield(float damage)
    {
        currentShield -= damage;
        if (currentShield < 0)
        {
            currentShield = 0;
            // A depleted shield loses its bar; it is not recreated because later hits go to
            // health.
            if(maintainedShieldBar != null)
            {
                Destroy(maintainedShieldBar.gameObject);
            }
        }
        else
        {
            if (maintainedShieldBar == null)
            {
                // Sits .4 above the health bar, which loseHealth places at scaleMult height, and
                // is drawn cyan at half height.
                GameObject bar = Instantiate(healthBar, transform.position + new Vector3(0f, (enemydata.scaleMult + .4f), 0f), Quaternion.identity, transform);
                maintainedShieldBar = bar.GetComponent<healthBarManager>();
                maintainedShieldBar.setHealthBar(currentShield / shield);
                maintainedShieldBar.setBarColor(Color.cyan);
                var v = maintainedShieldBar.gameObject.transform.localScale;
                maintainedShieldBar.gameObject.transform.localScale = new Vector3(v.x, v.y/2f,v.z);
            }
            else
            {
                maintainedShieldBar.setHealthBar(currentShield / shield);
            }
        }
        // A zero hit refreshes or creates the health bar. It spawns no new text, though an open
        // damage text has its countdown reset.
        loseHealth(0, null);
    }

    public void loseHealth(float amount, runic source)
    {
        loseHealth(amount, source, false, false);
    }

    public void loseHealth(float amount, runic source, bool ispercentage=false, bool isCritical =false)
    {
        if (!ispercentage)
        {
            currentHealth -= amount;
        }
        else
        {
            if (isBoss)
            {
                // A boss caps the percentage at healthMult before conversion: 10 percent on a boss
                // with healthMult 2 becomes 2, and with health 200 it removes 2 * 200 / 200 = 2.
                amount = Mathf.Min(amount, enemydata.healthMult);
            }
            amount = (amount * this.health) / (100f * enemydata.healthMult);
            currentHealth -= amount;
        }

        // At 0 or below death runs and no text or bar is updated.
        if (currentHealth <= 0)
        {
            death(source);
        }
        else
        {
            // A new floating text is only spawned for a positive amount.
            if (maintainedText == null)
            {
                if (amount > 0)
                {
                    if (!isCritical)
                    {
                        damageText.GetComponent<animatedText>().setDisplayValue("-", utils.floatToStr(amount, true, true, false) ,Color.yellow);
                    }
                    else
                    {
                        damageText.GetComponent<animatedText>().setDisplayValue("-", utils.floatToStr(amount, true, true, false), "!", Color.red);
                    }
                    maintainedText = Instantiate(damageText, transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity, transform);
                    maintainedText.transform.localScale = new Vector3(.5f, .5f, 1f);
                    // damageCounting closes this text once the timer runs out.
                    damageCounter = amount;
                    damageCountTimer = damageCountTimeMax;
                    StartCoroutine(damageCounting());
                }
            }
            else
            {
                // Each hit resets the timer, so rapid hits keep adding to one total.
                damageCounter += amount;
                damageCountTimer = damageCountTimeMax;
                if (!isCritical)
                {
                    maintainedText.GetComponent<animatedText>().setDisplayValue("-", utils.floatToStr(damageCounter, true, true, false), Color.yellow);

                }
                else
                {
                    maintainedText.GetComponent<animatedText>().setDisplayValue("-", utils.floatToStr(damageCounter, true, true, false), "!", Color.red);
                }
            }

            // initializeHealthBar already sets the fraction, so returning avoids a second update.
            if(maintainedHealthBar == null)
            {
                initializeHealthBar();
                return;
            }
            maintainedHealthBar.setHealthBar(currentHealth / this.health);
        }
        
    }

    public void initializeHealthBar()
    {
        // Uses enemydata.scaleMult as the height offset, so larger enemies get a higher bar.
        GameObject bar = Instantiate(healthBar, transform.position+new Vector3(0f, enemydata.scaleMult, 0f), Quaternion.identity, transform);
        maintainedHealthBar = bar.GetComponent<healthBarManager>();
        maintainedHealthBar.setHealthBar(currentHealth / health, powers, false);
    }

    public void heal(float amount)
    {
        if (currentHealth == health)
        {
            return;
        }
        // The Stake relic or a Burn power cuts healing to 10 percent: health 100, current 95, heal
        // 10 restores 1.
        if (gamemanager.playermanager.hasRelic("Stake") || hasPower("Burn"))
        {
            amount *= .1f;
        }
        // Capped at the maximum: current 95 plus 10 gives 100.
        currentHealth = Mathf.Min((currentHealth + amount), health);
        if(maintainedHealthBar != null)
        {
            maintainedHealthBar.setHealthBar(currentHealth / health);
        }
    }

    /// <summary>
    /// Polls every .5 seconds; since each hit resets the timer to 3, the text closes about 2.5 to 3
    /// seconds after the last hit.
    /// </summary>
    public IEnumerator damageCounting()
    {

        while (damageCountTimer > 0)
        {
            yield return new WaitForSeconds(.5f);
            damageCountTimer -= .5f;
        }
        maintainedText.GetComponent<animatedText>().movingUp(0);
        maintainedText = null;

    }



    public float calculateRewardMult(bool isCash = false)
    {
        float mult = gamemanager.getRewardMultiplier(rewardMult, isCash);
        // Spoils double the manager's multiplier: 1.5 becomes 3.
        if (giveSpoils)
        {
            mult *= 2;
        }
        return mult;
    }

    public void applyKnockBack(float force, bool neglectKnockbackResistance=false)
    {
        // Forces above 98 skip all resistance and are blocked entirely by recallResistance.
        if (force > 98)
        {
            if (!recallResistance)
            {
                isKnockedBack = force;
            }
            return;
        }
        // A force above 97 but not above 98 applies in full even with recallResistance.
        if(force > 97)
        {
            isKnockedBack = force;
            return;
        }
        // Bosses are capped at .5 before resistance is applied.
        if (isBoss)
        {
            force = Mathf.Min(.5f, force);
        }
        if (!neglectKnockbackResistance)
        {
            force /= knockBackResistance;
            if (currentShield > 0)
            {
                force /= 2;
            }
            // Each resisted knockback doubles resistance: with resistance 1, three forces of 1
            // give 1, .5 and .25. neglectKnockbackResistance skips the doubling too.
            knockBackResistance *= 2;
        }
        // Replaces any knockback in progress rather than adding to it.
        isKnockedBack = force; 
    }

    private IEnumerator endKnockBack(float force)
    {
        yield return new WaitForSeconds(1);
    }

    public void death(runic source)
    {
        if (isBasicallyDead)
        {
            return;
        }
        isBasicallyDead = true;

        // The killer is told first, then the manager with the enemy's wave number.
        if(source!=null)
        source.onTakeDown(isBoss);
        gamemanager.onTakeDown(isBoss, fromWave);

        // Example: givenCash 2, manager multiplier 1.5, spoils doubling it to 3, gives 6 cash.
        float cash = givenCash * calculateRewardMult(true);
        float soul = givenSoul * calculateRewardMult(false);

        // In card mode no cash is paid, but the cash text below is still shown.
        if (!gameManager.isCardMode)
        {
            gamemanager.giveCash(cash);
        }

        gamemanager.giveSoul(soul);
        if (giveSpoils)
        {

            gamemanager.gainSpoil();
            GameObject giftIcon = Instantiate(animatedimage, transform.position + new Vector3(0, 2f, 0), Quaternion.identity);
            giftIcon.GetComponent<animatedImage>().setDisplayValue(Resources.Load("otherImages/giftbox", typeof(Sprite)) as Sprite, new Color(0f, 240f/255f, 1f, .4f));
            giftIcon.transform.localScale = new Vector3(.6f, .6f, 1f);
            giftIcon.GetComponent<animatedImage>().movingUp(0);

        }

        // damageText is configured before each Instantiate, so the copy carries the values just
        // set.
        damageText.GetComponent<animatedText>().setDisplayValue("$ ", utils.floatToStr(cash, true, true, false, 2), Color.green);

        GameObject cashText = Instantiate(damageText, transform.position + new Vector3(0, 1.5f, 0), Quaternion.identity);
        cashText.transform.localScale = new Vector3(.9f, .9f, 1f);
        cashText.GetComponent<animatedText>().movingUp(0);

        if (soul > 0)
        {

            damageText.GetComponent<animatedText>().setDisplayValue("<sprite=0> ", utils.floatToStr(soul, true, true, false, 2), Color.white);

            GameObject soulText = Instantiate(damageText, transform.position + new Vector3(0, .3f, 0), Quaternion.identity);
            soulText.transform.localScale = new Vector3(.75f, .75f, 1f);
            soulText.GetComponent<animatedText>().movingUp(0);

        }

        // Children are configured by writing to the prefab before each Instantiate; attack, health
        // and cash are divided back to the unscaled base so the child's Start rescales them with
        // its own enemydata.
        if (toSplit != null && isSplitable != 0)
        {
            // isSplitable 2 spawns two children, each offset by up to 1 unit on x and y.
            for (int i = 0; i < isSplitable; i++)
            {

                toSplit.GetComponent<Enemy>().attack = attack/enemydata.attackMult;
                toSplit.GetComponent<Enemy>().health = health/enemydata.healthMult;
                toSplit.GetComponent<Enemy>().givenCash = givenCash/enemydata.givenCashMult;
                toSplit.GetComponent<Enemy>().movingDirection = movingDirection;
                GameObject summoned = Instantiate(toSplit, transform.position + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0f), Quaternion.identity);
                // Set on the new instance before its Start runs, so children share the parent's
                // clamping box.
                summoned.GetComponent<Enemy>().entranceConstraint = entranceConstraint;

            }
        }

        // Death triggers fire before the list is replaced.
        foreach (var p in powers)
        {
            p.triggerOnDeath();
        }

        // A fresh list means the powers no longer belong to this enemy for anything that runs
        // before Destroy takes effect.
        powers = new List<power>();

        gamemanager.enemiesList.Remove(this);
        Destroy(this.gameObject);

    }

    /// <summary>
    /// Powers apply in list order. The protect halo then halves only one hit, since its flag is
    /// cleared until OnTriggerStay sets it again; 10 damage becomes 5.
    /// </summary>
    private float calculateDamageTaken(float damage)
    {
        foreach (var p in powers)
        {
            damage = p.calculateDamageTaken(damage);
        }
        if (inProtectHalo)
        {
            damage /= 2f;
            inProtectHalo = false;
        }
        return damage;
    }

    public float calculateDamageDealt(float damage)
    {
        foreach (var p in powers)
        {
            damage = p.calculateDamageDealt(damage);
        }

        return damage;
    }

    /// <summary>
    /// Runs each physics step while overlapping. Targets are taken only when usable, and an enemy
    /// ignores halos that carry its own halo tag.
    /// </summary>
    public void OnTriggerStay(Collider other)
    {
        if (other.transform.tag == "Home") {
            attacking = true;
            homeAttacking = other.gameObject.GetComponentInParent<homeGrid>();
            targetCreature = null;
            line = null;
        }
        if (other.transform.tag == "Front")
        {
            if (other.transform.GetComponent<battleFront>().getEffectivity())
            {
                attacking = true;
                line = other.transform.GetComponent<battleFront>();
                targetCreature = null;
                homeAttacking = null;
            }
        }
        if (other.transform.tag == "FriendlyCreature")
        {
            if (other.transform.gameObject.GetComponent<creature>().getValidity() && other.transform.gameObject.GetComponent<creature>().getAccessability())
            {
                attacking = true;
                targetCreature = other.transform.gameObject;
                line = null;
                homeAttacking = null;
            }
        }
        if (other.transform.tag == "healingHalo" && enemydata.haloTag != other.transform.tag)
        {
            inHealingHalo = true;
        }
        if (other.transform.tag == "inspireHalo" && enemydata.haloTag != other.transform.tag)
        {
            inInspireHalo = true;
        }
        if (other.transform.tag == "protectHalo" && enemydata.haloTag != other.transform.tag)
        {
            inProtectHalo = true;
        }
    }
    public void OnTriggerExit(Collider other)
    {
        // Leaving one target clears attacking even if another still overlaps; OnTriggerStay sets
        // it again on the next step.
        if (other.transform.tag == "Home")
        {
            attacking = false;
            homeAttacking = null;
        } else
        if (other.transform.tag == "Front")
        {
            attacking = false;
            line = null;
        }
        if (other.transform.tag == "FriendlyCreature")
        {
            attacking = false;
            targetCreature = null;
        }
        if (other.transform.tag == "healingHalo")
        {
            inHealingHalo = false;
        }
        if (other.transform.tag == "inspireHalo")
        {
            inInspireHalo = false;
        }
        if (other.transform.tag == "protectHalo")
        {
            inProtectHalo = false;
        }
    }

    /// <summary>
    /// Each existing power may change or replace the incoming one, in list order; a null power
    /// comes back null.
    /// </summary>
    public power modifyAppliedPower(power p)
    {
        if(p == null)
        {
            return null;
        }
        foreach(var x in powers)
        {
            p = x.modifyAppliedPower(p);
        }
        return p;
    }


    public void applyPower(power p)
    {
        applyPower(p, true);
    }

    public void applyPower(power p, bool applyTrigger=true)
    {
        p = modifyAppliedPower(p);
        if(p == null)
        {
            return;
        }
        // Debuffs lose half their stacks on shielded enemies and on bosses.
        if (p.isDebuff)
        {
            if (currentShield > 0||isBoss)
            {
                p.stacks = p.stacks / 2;
            }
        }
            bool hadPower = false;
        // For a non-multiple stack type, a power with a matching id absorbs the new one through
        // stackPower and the new one is not added. Multiple stack types always add a separate
        // entry.
        if (p.stacktype != StackType.multiple)
        {
            foreach (var c in powers)
            {
                if (c.id == p.id)
                {
                    hadPower = true;
                    c.stackPower(p);

                }
            }
        }
        if (!hadPower || p.stacktype == StackType.multiple)
        {
            powers.Add(p);
            // owner is set only on powers that enter the list.
            p.owner = this;
        }
        if (maintainedHealthBar == null)
        {
            initializeHealthBar();
        }
        else
        {
            maintainedHealthBar.setHealthBar(currentHealth / health, powers, false);
        }


        // The power's source is told when applyTrigger is true; the single-argument overload
        // always passes true.
        if(applyTrigger && p.source != null)
        {
            p.source.onAppliedPowerTo(p, this);
        }
    }
    /// <summary>
    /// Linear search by id; findPowerByStr does the same but returns the first match.
    /// </summary>
    public bool hasPower(string pid)
    {
        foreach (var c in powers)
        {
            if (c.id == pid)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<power> getPower()
    {
        return powers;
    }
    
    public void endOfSecond()
    {
        // Flagged dead objects are destroyed here too, but the power triggers and halo effects
        // below still run in this call.
        if (isBasicallyDead)
        {
            Destroy(this.gameObject);
        }

        foreach (var power in powers)
        {
            power.triggerEndOfSecond();
        }

        // Entries queued by addPowerToRemove leave the list only after the trigger loop has
        // finished.
        removeExpiredPowers();

        if (inHealingHalo)
        {
            // Heals 5 percent of unscaled base health per second: health 200 with healthMult 2
            // heals 200 * .05 / 2 = 5.
            heal((health) * .05f/enemydata.healthMult);
            inHealingHalo = false;
        }

        // Inspire and protect flags last one second unless OnTriggerStay sets them again.
        if (inInspireHalo)
        {
            inInspireHalo = false;
        }

        if (inProtectHalo)
        {
            inProtectHalo = false;
        }
    }


    /// <summary>
    /// Every power must allow action; with no powers the enemy is available.
    /// </summary>
    public bool getAvalibility()
    {
        bool ret = true;
        foreach (var c in powers)
        {
            ret = ret && c.getAvalibility();
        }
        return ret;
    }

    public void addPowerToRemove(power p)
    {
        powersToRemove.Add(p);
    }

    public void removeExpiredPowers()
    {
        if (powersToRemove.Count <= 0)
        {
            return;
        }
        // Each queued power is removed from the list and destroyed, and the bar is then redrawn
        // without it.
        foreach (power p in powersToRemove)
        {
            powers.Remove(p);
            Destroy(p);
        }
        powersToRemove.Clear();
        if (maintainedHealthBar == null)
        {
            initializeHealthBar();
        }
        else
        {
            maintainedHealthBar.setHealthBar(currentHealth / health, powers, false);
        }  
    }

    public void taunted(puppet p)
    {
        tauntedBy = p;
    }
    public void untaunted()
    {
        tauntedBy = null;
    }

    /// <summary>
    /// Enemies always report themselves as valid.
    /// </summary>
    public bool getValidity()
    {
        return true;
    }

    /// <summary>
    /// Product of each power's multiplier, doubled in an inspire halo; it scales walking, knockback
    /// travel and the attack interval.
    /// </summary>
    public float getMovementSpeed()
    {
        float mult = 1f;
        foreach (var c in powers)
        {
            mult = c.calcMovementMult(mult);
        }
        if (inInspireHalo)
        {
            mult *= 2;
        }
        return mult;
    }

    /// <summary>
    /// Returns the scaled maximum, not the base value.
    /// </summary>
    public float getMaxHealth()
    {
        return health;
    }

    /// <summary>
    /// Any power that reports inaccessible makes the enemy inaccessible.
    /// </summary>
    public bool getAccessability()
    {
        bool accessible = true;
        foreach (var p in powers)
        {
            accessible &= p.getAccessability();
        }
        return accessible;
    }

    public power findPowerByStr(string pid)
    {
        foreach (var c in powers)
        {
            if (c.id == pid)
            {
                return c;
                
            }
        }
        return null;
    }

}
