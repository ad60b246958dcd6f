/*
 * Defines the second ten-level infrastructure tier at higher prices; calculateMiningEfficiency
 * scales its input by 1 + buffAmount, which grows 0.1 per level, so ten levels roughly double it.
 */
using UnityEngine;

public class infrastructureII : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "infrastructureII";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 750f;
		minesPrice = new float[] {300,300,150,0,0};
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
