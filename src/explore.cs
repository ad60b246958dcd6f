/*
 * Defines a two-level explore node: each level-up adds 0.05 to buffAmount, and calcStatsMult adds
 * it to slot 0 of the multiplier array, so both levels give 0.10.
 */
using UnityEngine;

public class explore : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "explore";
		isrootNode = false;
		base.Start ();

		maxLevel = 2;
		soulPrice = 160.0f;
		minesPrice = new float[] {40,0,0,0,0};
		buffAmount = 0; isPercentage = true; levelUpMult = 2f;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.05f;
	}

	public override float[] calcStatsMult(float[] statsMult){
		statsMult [0] += buffAmount;
		return statsMult;
	}
}
