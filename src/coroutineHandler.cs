using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coroutineHandler : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Waits yAmount[0] seconds, then resets the board: black background, multiplier indicator at
    /// 1, no extra multiplier and no time left.
    /// </summary>
    public IEnumerator goldenBoardActivation(goldenBoard selfboard)
    {

        yield return new WaitForSeconds(selfboard.yAmount[0]);
        selfboard.backGround.GetComponent<Renderer>().material.color = Color.black;
        selfboard.setMultIndicator(1);
        selfboard.extraMult = 0;
        selfboard.timeRemaining = 0;
    }
}
