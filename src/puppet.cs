/*
 * A creature that registers itself in the gameManager's puppet list, chases the nearest enemy and
 * attacks it on a timer. Each frame it picks a focus target if it has none; otherwise it attacks
 * its current target, or walks toward the focus target and switches to attacking within 0.5 units.
 * Touching an Enemy-tagged collider also sets the attack target. Damage dealt and taken passes
 * through every held power in list order. Powers removed by those hooks are only queued, and leave
 * the list in removeExpiredPowers. endOfSecond ticks the powers and adds a health drain that grows
 * with each second survived.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class puppet : MonoBehaviour, creature
{
    
    public float attack = 10;
    public float health = 10;
    /// <summary>
    /// Start copies health into currentHealth, so a health value set before Start becomes the
    /// starting health.
    /// </summary>
    public float currentHealth = 10;
    public float attackSpeed = 1;
    public float moveSpeed = 1;

    private float nextAttackTime = 0;
    public Enemy attacking;
    public List<power> powers = new List<power>();
    /// <summary>
    /// Holds powers queued by removePower. Keeping them apart means the powers list is not changed
    /// while a foreach over it is running.
    /// </summary>
    public ArrayList powersToRemove = new ArrayList();
    /// <summary>
    /// Seconds counted by endOfSecond; the health drain grows with this count.
    /// </summary>
    public int surviveTime = 0;

    public Enemy focusTarget = null;
    /// <summary>
    /// Each attack taunts every enemy within this distance of the puppet.
    /// </summary>
    public float tauntDistance = 5.25f;

    private GameObject gm;
    private gameManager gamemanager;

    public runic Owner;
    [SerializeField]
    public GameObject healthBar;
    public healthBarManager maintainedHealthBar;
    public SpriteRenderer puppetSprite;
    // Start is called before the first frame update
    private void Start()
    {
        gm = GameObject.Find("gameManager");
        gamemanager = gm.GetComponent<gameManager>();
        // death removes the puppet from this same list.
        gamemanager.puppetsList.Add(this);
        currentHealth = health;
    }

    // Update is called once per frame
    private void Update()
    {
        //runs towards focustarget. If nothing is focust enemy.
        if (focusTarget == null)
        {
            // With no enemies, the target stays null and the puppet stays still this frame.
            findFocusTarget();
        }
        else if (attacking != null)
        {
            // Attacking comes before moving, so the puppet stands still while it has an attack
            // target.
            attackAttempt(attacking);
        }
        else
        {
            Vector3 targetPos = Vector3.MoveTowards(transform.position, focusTarget.transform.position, moveSpeed * Time.deltaTime);
            // A fixed z of -0.3 keeps the puppet on one depth whatever the target's z.
            targetPos.z = -0.3f;
            transform.position = targetPos;
        }
        if (focusTarget != null && attacking == null)
        {
            // Within 0.5 units, the focus target becomes the attack target.
            if (utils.distanceFrom(gameObject.transform.position, focusTarget.gameObject.transform.position) < 0.5f)
            {
                attacking = focusTarget;
            }
        }
    }
    public void delayLoseHealth(float health, float seconds, runic source = null, bool isPercentage = false)
    {
        // The loss runs through a coroutine after the delay, so it does not happen if this object
        // is destroyed first.
        StartCoroutine(loseHealthAfter(health, seconds, source));
    }
    public IEnumerator loseHealthAfter(float health,float seconds, runic source = null)
    {
        yield return new WaitForSeconds(seconds);
        loseHealth(health, null);
    }
    public void findFocusTarget()
    {
        var enemies = gamemanager.enemiesList;
        // Enemies 999 units or more away are never chosen.
        float closest = 999;
        Enemy chosen = null;
        for (int i = 0; i < enemies.Count; i++)
        {
            float dist = utils.distanceFrom(((Enemy)enemies[i]).transform.position, gameObject.transform.position);
            if (dist < closest)
            {
                closest = dist;
                chosen = (Enemy)enemies[i];
            }
        }

        if (chosen != null)
        {
            // The target is kept even if a nearer enemy appears, because Update only calls this
            // while focusTarget is null.
            focusTarget = chosen;
        }
    }
    public void addPowerToRemove(power p)
    {
        powersToRemove.Add(p);
    }
    public void applyPower(power p)
    {
        powers.Add(p);
        // Same-id powers are not merged here; applying a second one adds another entry. Setting
        // owner lets the power queue its own removal.
        p.owner = this;
    }

    public void endOfSecond()
    {
        foreach (power p in powers)
        {
            p.triggerEndOfSecond();
        }
        // Powers queued during the ticks are removed right away, so a burn that reached zero
        // stacks is gone before the next tick.
        removeExpiredPowers();
        surviveTime++;
        // The drain grows linearly and skips all powers: a puppet with 10 max health loses 0.05
        // after 5 seconds and 1 after 100 seconds.
        StartCoroutine(loseHealthAfter(surviveTime * this.health / 1000, 0.1f));
    }
    //returns wether the object can act or not.
    public bool getAvalibility()
    {
        bool available = true;
        foreach(power p in powers)
        {
            // One power returning false, such as stun, makes the puppet unable to attack.
            available = available && p.getAvalibility();
        }
        return available;
    }
    public List<power> getPower()
    {
        return powers;
    }
    public bool hasPower(string pid)
    {
        foreach (power p in powers)
        {
            if (p.id == pid)
            {
                return true;
            }
        }
        return false;
    }
    //gives the object hp up to cap hp (currently no over heal bars).
    public void heal(float amount)
    {
        // Healing stops at health: 8 of 10 healed by 5 gives 10.
        if (currentHealth == health)
        {
            return;
        }
        currentHealth = Mathf.Min(currentHealth + amount, health);
    }
    public void removeExpiredPowers()
    {
        foreach (power p in powersToRemove)
        {
            powers.Remove(p);
            // Queued powers are destroyed as well as removed from the list.
            Destroy(p);
        }
        powersToRemove.Clear();
    }
    public void takeDamage(float amount)
    {
        // The cast chooses the Enemy overload with no source, so source-based powers such as
        // thorns and mirror do not react.
        takeDamage((Enemy)null, amount);

    }
    public void takeDamage(Enemy source, float amount) 
    {
        amount = calculateDamageTaken(amount, source);
        // Negative results from powers are clamped to 0, so a hit never heals.
        loseHealth(Mathf.Max(amount,0), null);
    }
    public void loseHealth(float amount, runic source = null)
    {
        currentHealth -= amount;
        if (currentHealth <= 0)
        {
            currentHealth = 0;
            // Health is pinned at 0 before death unregisters and destroys the puppet.
            death();
        }
        else
        {
            if (maintainedHealthBar == null)
            {
                // The bar is created on the first hit that does not kill, as a child one unit
                // above the puppet, and reused after that.
                GameObject bar = Instantiate(healthBar, this.transform.position + new Vector3(0, 1, 0), Quaternion.identity, transform);
                maintainedHealthBar = bar.GetComponent<healthBarManager>();
                // Receives the fraction of max health: 4 of 10 gives 0.4.
                maintainedHealthBar.setHealthBar(currentHealth / this.health);
            }
            else
            {
                maintainedHealthBar.setHealthBar(currentHealth / this.health);
            }
        }
    }
    public void death()
    {
        gamemanager.puppetsList.Remove(this);
        Destroy(gameObject);
    }
    public bool getValidity() { return true; }
    //get hp.
    public float getMaxHealth() { return this.health; }


    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Enemy")
        {
            // This enemy becomes the attack target even if it is not the focus target.
            attacking = other.GetComponent<Enemy>();
        }
    }
    public float calculateDamageDealt(float damage)
    {
        foreach (power p in powers)
        {
            // Powers apply in list order, so the result depends on order: blinded's flat 1 can
            // still be multiplied by powers after it.
            damage = p.calculateDamageDealt(damage);
        }
        return damage;
    }
    public float calculateDamageTaken(float damage, Enemy source = null)
    {
        foreach (power p in powers)
        {
            // Order matters here too: armor that absorbs before vulnerable multiplies gives a
            // different result than the reverse order.
            damage = p.calculateDamageTaken(damage,source);
        }

        return damage;
    }
    public void attackAttempt(Enemy e)
    {
        // A puppet that is not available, for example a stunned one, neither attacks nor moves its
        // attack timer.
        if (!getAvalibility())
        {
            return;
        }
        // nextAttackTime holds the next time an attack is allowed; an attack speed of 2 means one attack
        // every 0.5 seconds.
        if (nextAttackTime < Time.time)
        {
            // Example: attackSpeed 0.5 gives 2 seconds between attacks; an attackSpeed of 0 makes
            // the interval infinite.
            nextAttackTime = Time.time + (1 / attackSpeed);
            float damage = calculateDamageDealt(attack);
            e.takeDamage(damage, this.Owner, false, false, true);
            // The hit enemy is taunted here and again in the loop if it is within tauntDistance.
            e.taunted(this);


            ArrayList enemies = gamemanager.enemiesList;
            for (int i = 0; i < enemies.Count; i++)
            {
                if (utils.distanceFrom(((Enemy)enemies[i]).transform.position, gameObject.transform.position) < tauntDistance)
                {
                    ((Enemy)enemies[i]).taunted(this);
                }
            }
        }
    }
    public bool getAccessability()
    {
        bool accessible = true;
        foreach(power p in powers)
        {
            // A single intangible power makes the whole puppet inaccessible.
            accessible = accessible && p.getAccessability();
        }
        return accessible;
    }
    public power findPowerByStr(string pid)
    {
        foreach (power p in powers)
        {
            if (p.id == pid)
            {
                // Returns the first match, so later powers with the same id are ignored.
                return p;
            }
        }
        return null;
    }
}
