/*
 * Defines a node of up to 99 levels that also sets time-flask pricing fields; each level-up adds
 * 0.02 to buffAmount, which calcStatsMult adds to slot 1 of the multipliers.
 */
using UnityEngine;

public class forge : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "forge";
		isrootNode = false;
		base.Start ();

		maxLevel = 99;
		soulPrice = 50f;
		minesPrice = new float[] {20,0,0,0,0};
		timeFlaskPrice = 1;  levelUpFlaskAdder = 1; levelUpMult = 1.1f; levelUpFlaskMult = 1.05f;
		buffAmount = 0; isPercentage = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		buffAmount += 0.02f;
		// Level is checked before the base call, and the slot costs rise by 50, 100, 150 and 250.
		if (level == 10) { minesPrice[1] += 50; }
		if (level == 20) { minesPrice[2] += 100; }
		if (level == 30) { minesPrice[3] += 150; }
		if (level == 40) { minesPrice[4] += 250; }
		base.increaseLevel ();
	}

	public override float[] calcStatsMult(float[] statsMult){
		statsMult [1] += buffAmount;
		return statsMult;
	}
}
