/*
 * Defines a twenty-level knowledge node that scales a soul multiplier: each level-up adds 0.05,
 * and calcSoulMult returns mult times (1 + buffAmount), so mult 2 at four levels gives 2.4.
 */
using UnityEngine;

public class knowledge : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "knowledge";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 20;
		soulPrice = 1;
		levelUpMult = 1.4f; minesPrice = new float[] {300,225,150,0,0};
		buffAmount = 0; isPercentage = true; buffSign = "+ "; enemyShardPrice = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.05f;

		if (level == 6) { minesPrice[3] += 1200;}
		if (level == 12) { minesPrice[4] += 5000;}
	}
	
	public override float calcSoulMult(float mult){
		return mult * (1 + buffAmount);
	}
}
