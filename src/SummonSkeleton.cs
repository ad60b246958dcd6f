/*
 * Casting this skill spawns skeleton puppets at random spots on the field. Each puppet gets stats
 * based on the owner. If the owner's health is above half, one extra puppet is spawned in exchange
 * for some health.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class SummonSkeleton : skill
{

    /// <summary>
    /// This is the object copied to make each puppet. Its puppet component is written before any
    /// copy is made.
    /// </summary>
    public GameObject puppet;
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 1f, 1.2f, 1.4f, 1.6f };
        healBonus = new float[] { 1f, 2f, 3f, 4f };
        xAmount = new float[] { 1, 2, 3, 4 };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }
    public override void activate()
    {
        puppet tempPuppet = puppet.GetComponent<puppet>();
        
        // These stats are written onto the source object, so every instance created below carries
        // them. For example, level 2 with attack 10 gives each puppet 12 attack and twice the
        // owner's health.
        tempPuppet.attack = Owner.attack * damageBonus[level - 1];
        tempPuppet.health = Owner.health * healBonus[level - 1];
        tempPuppet.Owner = Owner;

        if (tempPuppet.puppetSprite != null)
        {
            tempPuppet.puppetSprite.sprite = Resources.Load("otherImages/Skeleton", typeof(Sprite)) as Sprite;
        }

        // Level 2 spawns 2 puppets. Each lands at x between 1 and 17.4, y between -8.65 and 8.65,
        // and z -0.3.
        for(int i = 0; i < xAmount[level - 1]; i++) 
            Instantiate(puppet, 
            new Vector3(Random.Range(1, 17.4f),Random.Range(-8.65f, 8.65f),-0.3f), 
            Quaternion.identity);

        // Health is checked before the cost is paid. The bonus puppet costs 10% of max health.
        if (Owner.currentHealth > Owner.health * 0.5f)
        {
            Owner.loseHealth(Owner.health * 0.1f, null);
            Instantiate(puppet, 
                new Vector3(Random.Range(1, 17.4f),Random.Range(-8.65f, 8.65f),-0.3f), 
                Quaternion.identity);
        }
        base.activate();
    }

}
