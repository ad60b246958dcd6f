/*
 * Defines a node of up to 99 levels that lowers tick speed: each level-up adds 10 to buffAmount,
 * and calcTickSpeed subtracts its integer part, so three levels turn 100 into 70.
 */
using UnityEngine;

public class flight : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "flight";
		isrootNode = false;
		base.Start ();

		maxLevel = 99;
		soulPrice = 100.0f;
		timeFlaskPrice = 1;  levelUpFlaskAdder = 1; levelUpMult = 1.1f; levelUpFlaskMult = 1.1f;
		minesPrice = new float[] {40,0,0,0,0};
		buffAmount = 0; buffSign = "- ";
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		buffAmount += 10;
		// These thresholds test level before base.increaseLevel is called below.
		if (level == 10) { minesPrice[1] += 100; }
		if (level == 20) { minesPrice[2] += 100; }
		if (level == 30) { minesPrice[3] += 100; }
		if (level == 40) { minesPrice[4] += 100; }
		base.increaseLevel ();
	}

	public override float calcTickSpeed(float speed){
		return speed-(int)buffAmount;
	}
}
