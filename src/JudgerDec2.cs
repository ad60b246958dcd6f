/*
 * Defines a ten-level Judger node with a flat buff: unlike its percentage siblings, each level-up
 * adds 60 to buffAmount, and calcBonusStats adds the total to slot 1.
 */
using UnityEngine;

public class JudgerDec2 : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Judger2";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 10;
		soulPrice = 300;
		minesPrice = new float[] {100,0,0,0,0};
		buffAmount = 0; enemyShardPrice = 50;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 60;
		// Price slots 1 to 4 open at 100 on levels 2, 4, 6 and 8.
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
