/*
 * Defines a five-level origin node that raises starting cash by 10 per level; after each level-up
 * it asks the player to recalculate starting cash, where calculateStartingCash adds buffAmount.
 */
using UnityEngine;

public class origin : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "origin";
		isrootNode = false;
		base.Start ();

		maxLevel = 5;
		soulPrice = 60;
		minesPrice = new float[] {20,0,0,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 10;
		techtreemanager.player.calculateStartingCash();
	}

	public override float calculateStartingCash(float startingCash){
		return startingCash + buffAmount;
	}
}
