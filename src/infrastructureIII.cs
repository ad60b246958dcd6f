/*
 * Defines the third infrastructure tier, priced in four slots; each level-up adds 0.1, and
 * calculateMiningEfficiency multiplies efficiency by 1 + buffAmount, so 40 becomes 48 after two
 * levels.
 */
using UnityEngine;

public class infrastructureIII : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "infrastructureIII";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 2500f;
		minesPrice = new float[] {500,500,250,250,0};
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
