/*
 * Defines a one-level relax node whose calcRuneLevelBase subtracts the integer part of buffAmount
 * from the base rune level.
 */
using UnityEngine;

public class relax : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "relax";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 1;
		soulPrice = 6000;
		levelUpMult = 2f; minesPrice = new float[] {3000,2000,1000,0,0}; buffSign = "- ";
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		buffAmount += 1;
		// The player is reinitialised and every owned rune recalculates its level after buffAmount
		// rises but before base.increaseLevel runs.
		techtreemanager.player.reInitializePlayer (false);
		foreach (runeData d in techtreemanager.player.ownedRunes) {
			d.calcLevel();
		}
		base.increaseLevel ();
	}
	
	public override int calcRuneLevelBase(int runeLevelBase){
		return runeLevelBase - (int)buffAmount;
	}
}
