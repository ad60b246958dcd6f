using UnityEngine;

public class greed : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "greed";
		isrootNode = false;
		base.Start ();
		
		// Cap of 3 with a price growing ×1.5 per level.
		maxLevel = 3;
		soulPrice = 800;
		levelUpMult = 1.5f; minesPrice = new float[] {500,300,0,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// Adds 1 per level, so at most 3 levels are added to spoils.
		buffAmount += 1;
	}

	public override int calculateSpoilsLevel(int level){
		// The buff is cut to an int and added, e.g. level 2 with buff 3 gives 5.
		return level + (int)buffAmount;
	}
}
