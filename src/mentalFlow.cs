using UnityEngine;

public class mentalFlow : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "mentalFlow";
		isrootNode = false;
		base.Start ();
		
		// Cap of 2 with the price doubling per level.
		maxLevel = 2;
		soulPrice = 6400;
		levelUpMult = 2f; minesPrice = new float[] {800,400,200,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}
	
	public override void increaseLevel(){
		base.increaseLevel ();
		// Adds 0.5 per level, so the buff is 1.0 at the cap.
		buffAmount += 0.5f;
	}
}
