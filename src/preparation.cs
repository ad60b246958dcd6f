using UnityEngine;

public class preparation : abstractNode {
	// Use this for initialization
	public void Start () {
		// The node ID differs from the class name, so lookups must use "order".
		nodeID = "order";
		isrootNode = false;
		base.Start ();

		// A one-level unlock.
		maxLevel = 1; 
		soulPrice = 5000;
		minesPrice = new float[] {800,800,800,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// Adds 1, so the buff is 1 after purchase.
		buffAmount += 1;
	}

	public override int getSpecRowsBonus(){
		// Returns the buff cut to an int, which is 0 before purchase.
		return (int)buffAmount;
	}
}
