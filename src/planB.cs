/*
 * A large area effect that grows over 10 seconds from 10% to full size. It damages enemies and
 * heals, or first resurrects, friendly creatures entering it, handling each object once. When the
 * timer ends, it clears the player's plan B flag and destroys itself.
 */
using System.Collections;
using UnityEngine;

public class planB : damageHitBox
{
	private void Start()
	{
		StartCoroutine(destruct(10));
		gm = GameObject.Find("gameManager");
		gamemanager = gm.GetComponent<gameManager>();
		if (bulleteffect != null)
		{
			Color trailColor = bulleteffect.trailColor;
			trailColor.a = 0.1764706f;
			GetComponentInChildren<SpriteRenderer>().color = trailColor; //any alpha that is over 0.18 will make the critter not visible, for some reason
		}
	}
	private void Update()
	{
		existTime += Time.deltaTime;
		// At 5 seconds the factor is 0.1 + 0.45 = 0.55; from 10 seconds on it stays 1.
		float mult = 0.1f + Mathf.Min(existTime, 10) / 10 * 0.9f; //pretty big warning
		gameObject.transform.localScale = new Vector3(range * 6.6f * mult, range * 6.6f * mult, 1);
	}
	protected override void OnTriggerEnter(Collider other)
	{
		// The list spans the whole lifetime, so each object is affected at most once.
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
			if (_e != null && !other.gameObject.Equals(originalTarget))
			{
				applyNonPowerModifier();
				applyModifier(_e);
				_e.takeDamage(damage, source, false, false);
				if (modifier != null && modifier.percentageDamage > 0)
				{
					_e.takeDamage(modifier.percentageDamage, null, true, false);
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

			if (_c == null)
			{
				return;
			}
			// A dead runic is resurrected before healing.
			if (_c is runic && ((runic)_c).isdead)
			{
				((runic)_c).resurrect();
			}
			if (_c != null)
			{
				applyModifier(_c);
				_c.heal(damage);
				if (modifier != null && modifier.percentageDamage > 0)
				{
					// The extra heal is a share of maximum health; max 200 and percentageDamage 5
					// give 10.
					_c.heal(_c.getMaxHealth() * modifier.percentageDamage / 100);
				}
			}

		}

	}
	IEnumerator destruct(float waitTime = 0.5f)
	{
		yield return new WaitForSeconds(waitTime);
		// The flag is cleared before the object goes away.
		gamemanager.playermanager.setPlanB(false);
		Destroy(gameObject);
	}
}
