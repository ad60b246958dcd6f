using UnityEngine;

public class light : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "light";
		isrootNode = false;
		base.Start ();

		// A one-level unlock.
		maxLevel = 1;
		soulPrice = 500;
		minesPrice = new float[] {100,0,0,0,0};
		buffAmount = 0; isBoolean = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// The buff is set to 2, not added to, so the mining ability is 2 once bought.
		buffAmount = 2;
	}

	public override int getMiningAbility(){
		// Returns the buff cut to an int, which is 0 before purchase.
		return (int)buffAmount;
	}
}
