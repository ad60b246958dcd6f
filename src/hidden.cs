/*
 * Defines a one-level node flagged hidden before base.Start, with a soul price of 1 and no mines
 * cost; its level-up adds 1 to buffAmount, which calcBonusStats puts into slot 0.
 */
using UnityEngine;

public class hidden : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "hidden";
		isHidden = true;
		isrootNode = false;
		base.Start ();
		
		maxLevel = 1;
		soulPrice = 1;
		minesPrice = new float[] {0,0,0,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 1;
	}
	
	public override float[] calcBonusStats(float[] bonusStats){
		bonusStats [0] += buffAmount;
		return bonusStats;
	}
}
