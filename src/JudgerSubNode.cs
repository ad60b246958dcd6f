/*
 * Sets up the Judger sub-root as a boolean node with maxLevel 0 and buffAmount 1.
 */
using UnityEngine;

public class JudgerSubNode : subRootNode {
	// Use this for initialization
	public void Start () {
		nodeID = "Judger0";
		isrootNode = false;
		isSubRootNode = true;
		isBoolean = true;

		base.Start ();
		maxLevel = 0;
		buffAmount = 1;
	}
}
