/*
 * Defines a ten-level Assassin node: every level-up adds 0.1 to buffAmount, so ten calls give
 * about 1.0, which calcBonusStats adds to slot 1.
 */
using UnityEngine;

public class AssassinDec3 : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Assassin3";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 300;
		minesPrice = new float[] {100,0,0,0,0};
		buffAmount = 0; isPercentage = true; enemyShardPrice = 50;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.1f;
		// Slots 1 to 4 of minesPrice each gain 100, at levels 2, 4, 6 and 8 in turn.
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
