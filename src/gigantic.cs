/*
 * Defines a two-level gigantic node priced in four slots; each level-up adds 1 to buffAmount,
 * which calcBonusStats adds to slot 1 of the stats array.
 */
using UnityEngine;

public class gigantic : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "gigantic";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 2;
		soulPrice = 7000;
		minesPrice = new float[] {1200,1200,1200,1200,0};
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
		bonusStats [1] += buffAmount;
		return bonusStats;
	}
}
