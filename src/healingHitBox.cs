/*
 * A short-lived splash area spawned by healBullet. It scales to its range and heals every friendly
 * creature entering it except the original target, which the bullet heals itself. It destroys
 * itself after 0.5 seconds. Its own Start and empty Update replace the bullet's, so it never
 * moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class healingHitBox : healBullet
{
	public GameObject originalTarget;
	public float range;
	private void Start()
	{
		StartCoroutine(destruct());
		// Diameter is range × 2 × 3.3; range 2 gives 13.2.
		gameObject.transform.localScale = new Vector3(range * 2 * 3.3f, range * 2 * 3.3f, 1);
	}
	private void Update()
	{

	}
	protected override void OnTriggerEnter(Collider other) //pierce but also heal at once
	{
		creature _c = null; //only heals comrades
		if (other.tag == "FriendlyCreature")
		{
			_c = other.GetComponent<creature>();
		}

		if (_c != null && !other.gameObject.Equals(originalTarget))
		{
			applyModifier(_c);
			_c.heal(damage);
		}
	}
	IEnumerator destruct()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy(this.gameObject);
	}
}
