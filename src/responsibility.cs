/*
 * Defines a one-level responsibility node priced 300 souls and 100 in slot 0; its level-up adds 1
 * to buffAmount, which calcBonusStats adds to slot 1.
 */
using UnityEngine;

public class responsibility : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "responsibility";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 1;
		soulPrice = 300;
		minesPrice = new float[] {100,0,0,0,0};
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
