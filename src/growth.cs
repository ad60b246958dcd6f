/*
 * Defines a five-level growth node; each level-up adds 0.04 to buffAmount, which calcStatsMult
 * adds to slot 2 of the multipliers, reaching 0.20 after five calls.
 */
using UnityEngine;

public class growth : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "growth";
		isrootNode = false;
		base.Start ();

		maxLevel = 5; levelUpMult = 2f;
		soulPrice = 750f;
		minesPrice = new float[] {150,150,0,0,0};
		buffAmount = 0; isPercentage = true;

	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.04f;
	}

	public override float[] calcStatsMult(float[] statsMult){
		statsMult [2] += buffAmount;
		return statsMult;
	}
}
