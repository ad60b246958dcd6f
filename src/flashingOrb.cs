/*
 * A drifting orb that re-rolls a random target offset every three seconds. Each frame it moves
 * toward a point derived from that offset, with its current position pulling it back toward the
 * centre. attack fires one yellow bullet at the nearest enemy within range. flashingOrbAbility
 * owns the orbs, calls attack on each active one, and restarts the re-roll loop when it
 * reactivates an orb.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flashingOrb : MonoBehaviour
{
    public int range = 3;

    public float movingX;

    public float movingY;

    /// <summary>
    /// Prefab whose bullet component is reconfigured before every Instantiate, so each shot copies
    /// the settings current at that moment.
    /// </summary>
    public GameObject bullet;

    public gameManager gamemanager;

    public Sprite attackSprite;

    void Awake()
    {
        attackSprite = Resources.Load("bulletEffects/claw_twisted", typeof(Sprite)) as Sprite;
    }

    void Start()
    {
        movingX = UnityEngine.Random.Range(-3f, 3f);
        movingY = UnityEngine.Random.Range(-3f, 3f);
        StartCoroutine(changeRandomizedVals());
    }


    /// <summary>
    /// Each run waits three seconds, re-rolls both offsets, then starts a fresh copy of itself, so
    /// one chain keeps going while the object stays active. Deactivating the GameObject stops it,
    /// and Start does not run again, so the ability has to restart the chain.
    /// </summary>
    public IEnumerator changeRandomizedVals()
    {
        yield return new WaitForSeconds(3f);
        movingX = UnityEngine.Random.Range(-3f, 3f);
        movingY = UnityEngine.Random.Range(-3f, 3f);
        StartCoroutine(changeRandomizedVals());
    }
    
    void Update()
    {
        move();
    }

    public void move()
    {
        // Speed on each axis is 3 * (offset - position / scale), which is zero where x = 17.5 *
        // movingX and y = 8.75 * movingY. For example, movingX = 1 drifts toward x = 17.5.
        transform.Translate(3f*Time.deltaTime*(movingX-transform.position.x/17.5f), 3f*Time.deltaTime*(movingY-transform.position.y/8.75f), 0);
    }

    public void attack(float damage, List<power> p = null)
    {
        // selectTarget returns at most one enemy, and an empty list means no bullet is fired.
        List<GameObject> targets = selectTarget();
        foreach (GameObject eachTarget in targets)
        {
            attackmodifier attackmod = ScriptableObject.CreateInstance<attackmodifier>();

            // The caller's power instances are added to the modifier as-is and are not copied.
            List<power> powerToApply = p;
            //if there are powers
            if(powerToApply != null)
            {
                if(powerToApply.Count != 0)
                {
                //loop through all powers adding to power
                    foreach (power eachPower in powerToApply)
                    {
                        attackmod.powerApplied.Add(eachPower);
                    }
                }
            }

            bullet.GetComponent<bullet>().setAttackModifier(attackmod);
            bullet.GetComponent<bullet>().damage = damage;
            bullet.GetComponent<bullet>().source = null;
            bullet.GetComponent<bullet>().setBulletEffect(new bulletEffect(Color.yellow, 50, attackSprite, bulletMoveType.moveTowards, false));
            bullet.GetComponent<bullet>().target = eachTarget;
            bullet.GetComponent<bullet>().ignoreOthers = true;
            Instantiate(bullet, this.transform.position, Quaternion.identity);
        }
    }

    public List<GameObject> selectTarget()
    {
        List<GameObject> ret = new List<GameObject>();
        ArrayList enemies = gamemanager.enemiesList;
        // Range 3 gives a radius of 10.5, and only enemies strictly closer than that qualify.
        float bestDistance = 3.5f * range;
        Enemy bestEnemy = null;
        for (int i = 0; i < enemies.Count; i++)
        {
            // Every entry of the ArrayList is cast to Enemy, so a non-Enemy entry would throw.
            float eachDistance = utils.distanceFrom(((Enemy)enemies[i]).transform.position, this.transform.position);
            if (eachDistance < bestDistance)
            {
                bestDistance = eachDistance;
                bestEnemy = (Enemy)enemies[i];
            }
        }
        if (bestEnemy != null)
        {
            ret.Add(bestEnemy.gameObject);
        }
        return ret;
    }
}
