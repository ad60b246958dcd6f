/*
 * A projectile that flies straight along angle, or orbits the modifier's rotateFrom object. Each
 * collider it enters is handled once. Enemies take damage, scaled by distance travelled when dpm
 * is not 1, and can trigger an explosion hit box and a higher reward multiplier. Friendly
 * creatures are healed when canHeal is set. move returns the distance covered so the base class
 * can accumulate it.
 */
using UnityEngine;

public class targetlessBullet : abstractBullet
{
	public runic source;
	public float angle;
	[SerializeField] public GameObject explodeHitbox; //the hit box for explosion
	private void Start()
	{
		base.Start();
	}
	private void Update()
	{
		base.Update();
	}
	protected override void OnTriggerEnter(Collider other) //pierce but also hit at once
	{ //this is also where debuffs get applied
		if (piereced.Contains(other.gameObject))
		{
			return;
		}
		piereced.Add(other.gameObject);
		if (canDamage)
		{
			Enemy _e = null;
			if (other.tag == "Enemy")
			{
				_e = other.GetComponent<Enemy>();
			}
			if (_e != null)
			{
				if (modifier.dpm != 1)
				{
					// For example, dpm 1.5 after 7 units gives 1 + 0.5 × 2 = 2, doubling damage.
					// The change stays in damage for later pierces, and distTraveled restarts from
					// this hit.
					damage *= 1 + (modifier.dpm - 1) * distTraveled / 3.5f;
					distTraveled = 0;
				}
				// Same splash rule as the heal bullet: SPLASH granted, or a burning enemy with
				// explodeOnBurntTarget.
				if ((modifier != null && modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] > 0) || (modifier.explodeOnBurntTarget > 0 && _e.hasPower("Burn")))
				{
					explodeHitbox.GetComponent<damageHitBox>().originalTarget = _e.gameObject;
					explodeHitbox.GetComponent<damageHitBox>().damage = damage;
					explodeHitbox.GetComponent<damageHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH], modifier.explodeOnBurntTarget);

					explodeHitbox.GetComponent<damageHitBox>().source = source;
					// A copy, so the explosion's modifier is separate from the bullet's.
					explodeHitbox.GetComponent<damageHitBox>().modifier = modifier.makecopy();
					explodeHitbox.GetComponent<damageHitBox>().bulleteffect = bulleteffect;
					Instantiate(explodeHitbox, transform.position, Quaternion.identity);

				}
				if (modifier != null && modifier.extraRewardMult != 0)
				{
					_e.rewardMult += modifier.extraRewardMult;
				}
				applyNonPowerModifier();
				applyModifier(_e);
				_e.takeDamage(damage, source, false, false, modifier.canIterate);
				if (modifier != null && modifier.percentageDamage > 0)
				{
					_e.takeDamage(modifier.percentageDamage, null, true, false, modifier.canIterate);
				}
				// A non-piercing bullet ends at its first enemy.
				if (!canPierce)
				{
					Destroy(gameObject);
				}
			}
		}

		if (canHeal)
		{
			creature _c = null;
			if (other.tag == "FriendlyCreature")
			{
				_c = other.GetComponent<creature>();
			}

			if (_c != null)
			{
				applyModifier(_c);
				_c.heal(damage);
				if (modifier != null && modifier.percentageDamage > 0)
				{
					_c.heal(_c.getMaxHealth() * modifier.percentageDamage / 100);
				}
			}

		}
	}
	public override float move()
	{
		float moveDist = 0;
		// Orbit mode keeps the bullet near half the source's range from the centre, moving
		// tangentially.
		if (modifier.rotateFrom != null)
		{
			Vector3 deltaOrigin = transform.position - modifier.rotateFrom.transform.position;
			deltaOrigin.z = 0;
			// Avoids normalizing a zero vector when sitting on the centre.
			if (deltaOrigin.magnitude < 0.01f)
			{
				deltaOrigin = new Vector3(0.01f, 0, 0);
			}
			float radius = source.actualRange * 0.5f; //initial radius
			float currRadius = deltaOrigin.magnitude;
			float radiusDelta = radius - currRadius;

			// Pulls toward the target radius in proportion to the gap; radius 2 at distance 2.5
			// gives an inward pull of 0.5 × speed × 0.6.
			Vector3 radialCorrection = deltaOrigin.normalized * ((radiusDelta) * speed * 0.6f);
			float orbitalSpeed = speed;
			// The cross product with forward gives the tangent in the XY plane; tangential speed
			// is speed × radius × 0.8.
			Vector3 orbitalMovement = Vector3.Cross(deltaOrigin.normalized, Vector3.forward).normalized * (orbitalSpeed * radius) * 0.8f + radialCorrection;
			transform.position += orbitalMovement * Time.deltaTime;
			moveDist += orbitalMovement.magnitude * Time.deltaTime;

			if (bulletImage != null && bulleteffect != null && bulleteffect.effectImage != null)
			{
				// Faces the bullet's image along its motion.
				Vector3 nextDir = orbitalMovement + transform.position;
				utils.XYLookat(gameObject, nextDir);

			}
		}
		else
		{
			// angle is in radians; the rotation needs degrees.
			transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
			transform.position = transform.position + new Vector3(speed * Time.deltaTime * Mathf.Cos(angle), speed * Time.deltaTime * Mathf.Sin(angle), 0);
			moveDist += speed * Time.deltaTime;
		}
		// Only the positive x and y bounds end the bullet here.
		if (transform.position.x > 100 || transform.position.y > 100)
		{
			Destroy(gameObject);
		}
		return moveDist + base.move();
	}
}
