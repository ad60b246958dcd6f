/*
 * Sets up the Hunter sub-root as a boolean node with maxLevel 0 and buffAmount 1.
 */
using UnityEngine;

public class HunterSubNode : subRootNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Hunter0";
		isrootNode = false;
		isSubRootNode = true;
		isBoolean = true;

		base.Start ();
		maxLevel = 0;
		buffAmount = 1;
	}
}
