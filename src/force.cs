/*
 * Defines a two-level force node priced in all five slots; each level-up adds 0.04 to buffAmount,
 * which calcStatsMult adds to slot 0 of the multipliers.
 */
using UnityEngine;

public class force : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "force";
		isrootNode = false;
		base.Start ();

		maxLevel = 2; levelUpMult = 2f;
		soulPrice = 10000f;
		minesPrice = new float[] {1500,1500,1500,1500,1500};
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
		statsMult [0] += buffAmount;
		return statsMult;
	}
}
