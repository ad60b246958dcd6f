/*
 * A healing projectile homes on a friendly target, stepping toward it each frame and remembering
 * the target's last position. If the target disappears, it flies to that point and destroys itself
 * there. Reaching the target, or touching it, calls hit. hit may spawn a splash healing hit box,
 * applies the modifier's powers, heals by damage and destroys the bullet.
 */
using System;
using UnityEngine;

public class healBullet : abstractBullet
{
	public runic source;
	public GameObject target;
	public Vector3 dir;
	public Vector3 backupDestination;
	public TrailRenderer trail;
	public GameObject onHit;
	public bool targetVaried;
	[SerializeField] public GameObject healingHitBox; //the hit box for explosion
	public bool ignoreOthers;
	private void Start()
	{
		base.Start();
		ignoreOthers = true;
		// Sits just past the y > 100 bound, so a bullet with no target drifts upward and is
		// destroyed there.
		backupDestination = new Vector3(0, 101, 0);
		if (bulleteffect != null)
		{
			speed = bulleteffect.bulletSpeed;
		}
		else
		{
			speed = defaultSpeed;
		}
		trail.startColor = Color.green;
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
		dir.z = -0.3f;
		transform.position = dir;
		// Also covers a lost target reaching its remembered point.
		if (transform.position.x > 100 || transform.position.y > 100 || (target == null && transform.position == backupDestination))
		{
			Destroy(gameObject);
		}
		if (target != null && transform.position == target.transform.position)
		{
			onHit = target;
			hit(onHit.GetComponent<creature>());
		}
		// Reports this frame's travel plus the base result.
		return speed * Time.deltaTime + base.move();
	}
	/**
	 * When the bullet hits something
	 */
	protected override void OnTriggerEnter(Collider other)
	{
		creature _c = null;
		if (other.tag == "FriendlyCreature")
		{
			_c = other.GetComponent<creature>();
			onHit = other.gameObject;
			// ignoreOthers is set in Start, so contact heals only the intended target; onHit is
			// still updated before returning.
			if (ignoreOthers && !other.gameObject.Equals(target))
			{
				return;
			}
		}

		if (_c != null)
		{
			hit(_c);
		}
	}
	public void hit(creature c)
	{
		// Splashes when SPLASH is granted, or when the target burns and explodeOnBurntTarget is
		// set. The radius is the larger value, so 1.5 and 2 give 2.
		if (modifier != null && (modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH] > 0 || (modifier.explodeOnBurntTarget > 0 && c.hasPower("Burn"))))
		{
			// Fields are set on the referenced object before Instantiate so the clone starts with
			// them.
			healingHitBox.GetComponent<healingHitBox>().originalTarget = onHit;
			healingHitBox.GetComponent<healingHitBox>().damage = damage;
			healingHitBox.GetComponent<healingHitBox>().range = Mathf.Max(modifier.specialAttackGrantee[(int)SpecialAttackGranteeIndex.SPLASH], modifier.explodeOnBurntTarget);
			healingHitBox.GetComponent<healingHitBox>().source = source;
			healingHitBox.GetComponent<healingHitBox>().setAttackModifier(modifier.makecopy());
			Instantiate(healingHitBox, transform.position, Quaternion.identity);

		}
		int _isDE = 0;
		applyModifier(c);
		c.heal(damage);
		if (_isDE == 0)
		{
			Destroy(gameObject);
		}
	}
	/// <summary>
	/// A debuff is turned into its mirrored buff, and one with no mirror is dropped. A buff is
	/// copied so each target gets its own instance.
	/// </summary>
	protected override void applyModifier(creature r)
	{
		if (modifier != null)
		{
			foreach (power _p in modifier.powerApplied)
			{
				if (_p.isDebuff) //buff or debuff
				{
					power _buff = _p.mirror();
					if (_buff != null /** is it convertable to a buff (i.e. is a debuff) */)
					{
						r.applyPower(_buff);
					}
				}
				else //not a debuff
				{
					power _pc = _p.makecopy();
					r.applyPower(_pc);
				}
			}
		}
	}
}
