using UnityEngine;

public class recycle : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "recycle";
		isrootNode = false;
		base.Start ();

		// Cap of 5 with the price doubling per level.
		maxLevel = 5; levelUpMult = 2f;
		soulPrice = 600;
		minesPrice = new float[] {300,150,0,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// Adds 1 per level, so the buff is 5 at the cap.
		buffAmount += 1;
	}

	public override float calculateSpoilsRate(float rate){
		// Adds the buff as a flat amount to the spoils rate.
		return rate + buffAmount;
	}
}
