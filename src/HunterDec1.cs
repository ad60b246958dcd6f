/*
 * Sets up a ten-level Hunter node: each level-up adds 0.1 to buffAmount, and calcBonusStats adds
 * that sum to slot 1 of the stats array and returns it.
 */
using UnityEngine;

public class HunterDec1 : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Hunter1";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 300;
		minesPrice = new float[] {100,0,0,0,0};
		buffAmount = 0; enemyShardPrice = 50; isPercentage = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.1f;
		// Levels 2, 4, 6 and 8 each add 100 to the next price slot.
		if (level == 2) { minesPrice[1] += 100; }
		if (level == 4) { minesPrice[2] += 100; }
		if (level == 6) { minesPrice[3] += 100; }
		if (level == 8) { minesPrice[4] += 100; }
		lighten ();
	}
	
	public override float[] calcBonusStats(float[] bonusStats){
		bonusStats [1] += buffAmount;
		return bonusStats;
	}
}
