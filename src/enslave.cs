/*
 * A stackable debuff whose stacks are a percent chance that the owner's death spawns a puppet copy
 * of the dying enemy, owned by this power's source runic. The puppet prefab is loaded from
 * Resources and given the enemy's attack, health and sprite. It is placed at the enemy's position
 * and scaled by the enemy's scale multiplier.
 */
using UnityEngine;

public class enslave : power
{
    public GameObject puppet;
    private void Awake()
    {
        id = "Enslave";
        base.Awake();
        isDebuff = true;
        stacktype = StackType.stackable;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override void triggerOnDeath()
    {
        // With the default 10 stacks, a roll from 0 to 100 passes only when it is below 10, about
        // a 10% chance.
        if (Random.Range(0f, 100f) >= stacks)
        {
            return;
        }
        puppet = Resources.Load("otherPrefabs/Puppet") as GameObject;
        // The owner must be an Enemy, or this cast throws.
        Enemy e = (Enemy)owner;

        // The values are set on the loaded prefab's component before Instantiate, so the new
        // puppet is created with them.
        puppet p = puppet.GetComponent<puppet>();
        p.attack = e.attack;
        p.health = e.health;
        p.Owner = source;
        if (p.puppetSprite != null && e.enemyImage != null && e.enemyImage.sprite != null)
        {
            p.puppetSprite.sprite = e.enemyImage.sprite;
        }
        GameObject newPuppet = Instantiate(puppet, e != null ? e.gameObject.transform.position : new Vector3(0,0,0), Quaternion.identity);
        if (e.enemydata.scaleMult != 1)
        {
            newPuppet.transform.localScale = new Vector3(newPuppet.transform.localScale.x * e.enemydata.scaleMult, newPuppet.transform.localScale.y * e.enemydata.scaleMult, newPuppet.transform.localScale.z * e.enemydata.scaleMult);
        }
    }
    public override int defaultStacks(float applierAttack)
    {
        return 10;
    }
}
