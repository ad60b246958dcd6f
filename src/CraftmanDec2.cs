/*
 * Defines a ten-level Craftman node with small steps: each level-up adds 0.01, so ten calls give
 * about 0.1, which calcBonusStats adds to slot 1.
 */
using UnityEngine;

public class CraftmanDec2 : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Craftman2";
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
		buffAmount += 0.01f;
		// Price slots 1 to 4 open at 100 on the even levels 2 to 8.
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
