/*
 * Defines a ten-level infrastructure node; each level-up adds 0.1 to buffAmount, and
 * calculateMiningEfficiency multiplies by 1 + buffAmount, so efficiency 50 becomes 75 after five
 * calls.
 */
using UnityEngine;

public class infrastructure : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "infrastructure";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 500f;
		minesPrice = new float[] {250,100,0,0,0};
		buffAmount = 0; isPercentage = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.1f;
	}
	
	public override float calculateMiningEfficiency(float efficiency){
		return efficiency * (1+buffAmount);
	}
}
