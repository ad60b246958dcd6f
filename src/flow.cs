using UnityEngine;

public class flow : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "flow";
		isrootNode = false;
		base.Start ();

		// A one-level unlock.
		maxLevel = 1;
		soulPrice = 365.0f;
		minesPrice = new float[] {60,24,0,0,0};
		buffAmount = 0; isBoolean = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// The buff is set to 1, not added to, so it stays at 1.
		buffAmount = 1.0f;
	}
}
