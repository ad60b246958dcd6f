using UnityEngine;

public class destruction : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "destruction";
		isrootNode = false;
		base.Start ();

		// A single-level unlock priced in the first two ore slots.
		maxLevel = 1;
		soulPrice = 300.0f;
		minesPrice = new float[] {100,50,0,0,0};
		buffAmount = 0; isBoolean = true;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		// The buff is set to 1 rather than added to, so buying it again would not stack.
		buffAmount = 1.0f;
	}
}
