using UnityEngine;

/// <summary>
/// Defines a five-level Craftman node shown with a minus sign: each level-up adds 1 to buffAmount,
/// which calcBonusStats adds to slot 1 of the stats array.
/// </summary>
public class CraftmanDec3 : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Craftman3";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 5;
		soulPrice = 300;
		minesPrice = new float[] {200,0,0,0,0};
		buffAmount = 0; enemyShardPrice = 100;
		levelUpMult = 1.4f; buffSign = "-";
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 1;
		// Levels 1 to 4 each add 100 to the next slot, one slot per level.
		if (level == 1) { minesPrice[1] += 100; }
		if (level == 2) { minesPrice[2] += 100; }
		if (level == 3) { minesPrice[3] += 100; }
		if (level == 4) { minesPrice[4] += 100; }
		lighten ();
	}
	
	public override float[] calcBonusStats(float[] bonusStats){
		bonusStats [1] += buffAmount;
		return bonusStats;
	}
}
