/*
 * Defines a two-level Beast node priced in three slots, whose level-ups add 1 each to buffAmount
 * for calcBonusStats to put into slot 1.
 */
using UnityEngine;

public class BeastDec3 : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Beast3";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 2;
		soulPrice = 300;
		minesPrice = new float[] {100,100,100,0,0};
		buffAmount = 0; enemyShardPrice = 500;
		levelUpMult = 10f;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 1;
		// At level 1 both remaining slots, 3 and 4, rise to 1000.
		if (level == 1) { minesPrice[3] += 1000; }
		if (level == 1) { minesPrice[4] += 1000; }
		lighten ();
	}
	
	public override float[] calcBonusStats(float[] bonusStats){
		bonusStats [1] += buffAmount;
		return bonusStats;
	}
}
