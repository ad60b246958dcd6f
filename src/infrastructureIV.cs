/*
 * Defines the fourth infrastructure tier, priced 600 in all five slots; efficiency is multiplied
 * by 1 + buffAmount, which grows 0.1 per level-up, so three levels give a factor of 1.3.
 */
using UnityEngine;

public class infrastructureIV : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "infrastructureIV";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 4800;
		minesPrice = new float[] {600,600,600,600,600};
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
