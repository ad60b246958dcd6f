/*
 * Defines a five-level ghost node; each level-up adds 0.2 to buffAmount, and
 * calculateRunicUpgradeHaste adds it to the haste passed in, so five levels give 1.0.
 */
using UnityEngine;

public class ghost : abstractNode {
	// Use this for initialization
	public void Start () {
		nodeID = "ghost";
		isrootNode = false;
		base.Start ();
		
		maxLevel = 5;
		soulPrice = 3200;
		levelUpMult = 1.5f; minesPrice = new float[] {400,200,100,0,0};
		buffAmount = 0;
	}
	
	// Update is called once per frame
	void Update () {
		base.Update ();
	}

	public override void increaseLevel(){
		base.increaseLevel ();
		buffAmount += 0.2f;
	}

	public override float calculateRunicUpgradeHaste(float haste){
		return haste + buffAmount;
	}
}
