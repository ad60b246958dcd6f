/*
 * Moves an enemy projectile toward its target each frame through abstractBullet's Update and move
 * hooks and damages only that target on contact. If the target disappears, the bullet flies to its
 * last known position and is destroyed on arrival. It is also destroyed after 3 seconds or past
 * 100 on x or y.
 */
using UnityEngine;

public class enemyBullet : abstractBullet
{
    public GameObject target;
    public Vector3 backupDestination;
    public Enemy source;
    public Vector3 dir;
    // Start is called before the first frame update
    void Start()
    {
        base.Start();
        // Used only if the target is null before the first move; y 101 is beyond the removal
        // check.
        backupDestination = new Vector3(0f, 101f, 0f);
        speed = defaultSpeed;
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public override float move()
    {
        if (target != null)
        {
            dir = Vector3.MoveTowards(transform.position, target.transform.position, speed * Time.deltaTime);
            backupDestination = target.transform.position;
        }
        else
        {

            dir = Vector3.MoveTowards(transform.position, backupDestination, speed * Time.deltaTime);
        }
        dir.z = -.3f;
        transform.position = dir;

        if (transform.position.x > 100 || transform.position.y > 100 || (target == null && transform.position == backupDestination))
        {
            Destroy(gameObject);
        }

        // Returns this frame's travel plus whatever the base move reports.
        return speed * Time.deltaTime + base.move();
    }

    protected override void OnTriggerEnter(Collider other)
    {
        // Colliders other than the intended target are passed through.
        if (other.transform.tag == "Front" && other.gameObject.Equals(target))
        {
            other.transform.GetComponent<battleFront>().getAttacked(damage, source.rowAt);
            Destroy(gameObject);
        }

        if (other.transform.tag == "FriendlyCreature" && other.gameObject.Equals(target))
        {
            // runic and puppet receive the shooter as source; other creatures get only the damage.
            creature cr = other.transform.GetComponent<creature>();
            if (cr is runic)
            {
                ((runic)cr).takeDamage(source, damage);
            }
            else if (cr is puppet)
            {
                ((puppet)cr).takeDamage(source, damage);
            }
            else
            {
                cr.takeDamage(damage);
            }
            Destroy(gameObject);
        }
    }
}
