/*
 * Base ScriptableObject for the status effects. Each subclass sets id before calling base Awake,
 * because Awake loads the sprite from powers/ plus id. Owners call the virtual hooks for ticks,
 * damage dealt and taken, movement, availability, accessibility, death, wave end and applied
 * powers. removePower only queues the power on its owner for later removal.
 */
using UnityEngine;
[System.Serializable]
public class power : ScriptableObject
{
    public string id = "";
    public int stacks = 1;

    /// <summary>
    /// -1 means no stackable merge has happened yet; the first merge records the larger of both
    /// stack counts.
    /// </summary>
    public int maxAcquiredStacks=-1;
    public runic source;

    [SerializeField]
    public creature owner;
    public bool isDebuff;

    public StackType stacktype;
    public gameManager gamemanager;
    public Sprite powerSprite;

    public bool decayWithWave;

    protected void Awake()
    {
        gamemanager = GameObject.Find("gameManager").GetComponent<gameManager>();
        powerSprite = Resources.Load("powers/" + id, typeof(Sprite)) as Sprite;
    }
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public virtual void triggerEndOfSecond()
    {
    }
    //returns a duplicate of the power with the same effects but not the same owner
    public virtual power mirror()
    {
        return null;
    }
    public virtual bool getAvalibility()
    {
        return true;
    }
    /// <summary>
    /// Needs an owner. The power keeps acting until its owner runs its removal pass.
    /// </summary>
    public void removePower()
    {
        owner.addPowerToRemove(this);
    }
    public virtual void triggerOnDeath()
    {
    }
    public virtual void endOfWave()
    {
        // Halves the excess over the largest single acquisition, rounding the removed part down:
        // 10 stacks with a max of 4 lose 3, leaving 7.
        if (decayWithWave && maxAcquiredStacks!=-1 && stacks>maxAcquiredStacks)
        {
            stacks -= (stacks-maxAcquiredStacks) / 2;
            return;
        }

    }
    public virtual void stackPower(power p)
    {
        // The incoming power's stack type picks the rule, not this power's.
        if (p.stacktype == StackType.stackable)
        {
            if (maxAcquiredStacks == -1)
            {
                maxAcquiredStacks = Mathf.Max(stacks, p.stacks);

            }
            else
            {
                maxAcquiredStacks = Mathf.Max(maxAcquiredStacks, p.stacks);
            }
            stacks += p.stacks;
            return;
        }
        if (p.stacktype == StackType.limited)
        {
            // Limited merges stop at twice the incoming stacks: 5 held plus 3 incoming gives 6.
            stacks = Mathf.Min(p.stacks + stacks, 2 * p.stacks);
            return;
        }
        if (p.stacktype == StackType.unique)
        {
            stacks = Mathf.Max(p.stacks, stacks);
            return;
        }
    }
    public power makecopy()
    {
        return utils.DeepCopy(this);
    }
    public virtual float calcMovementMult(float movement)
    {
        return movement;
    }
    public virtual Color getPowerIndicatorColor()
    {
        return Color.white;
    }
    public virtual float calculateDamageTaken(float amount, creature source = null)
    {
        return amount;
    }
    public virtual float calculateDamageDealt(float amount)
    {
        return amount;
    }
    public virtual bool getAccessability()
    {
        return true;
    }
    public virtual power modifyAppliedPower(power p)
    {
        return p;
    }

    public virtual int defaultStacks(float applierAttack)
    {
        return 3;
    }
}
