using UnityEngine;

public class runeUnlock : abstractNode {
	// Use this for initialization
	public void Start () {
		// The node ID differs from the class name, so lookups must use "delve".
		nodeID = "delve";
		isrootNode = false;
		base.Start ();

		// A one-level unlock.
		maxLevel = 1;
		soulPrice = 3000;
		minesPrice = new float[] {300,200,100,0,0};
		buffAmount = 0; isBoolean = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// The buff is set to 1 rather than added to, so it stays at 1.
		buffAmount = 1.0f;
	}
}
