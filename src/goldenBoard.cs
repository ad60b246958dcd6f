/*
 * A timed reward multiplier. activate turns the background yellow, shows the multiplier and adds
 * yAmount[0] seconds to timeRemaining. Each endOfSecond counts that time down. While time remains,
 * getRewardMultiplier multiplies rewards by the level's xAmount plus extraMult, and with the
 * special buff each takedown raises extraMult. When time runs out, timeEnd restores the black
 * background, hides the indicator and clears extraMult.
 */
using UnityEngine;

public class goldenBoard : abstractAbility {

	public GameObject backGround;

    public coroutineHandler coroutineHandler;

    public float extraMult;

    public float timeRemaining;

	void Awake()
	{
		// The duration is a single 30-second entry and is always read at index 0, whatever the
		// level.
		yAmount = new float[]{30};
		cooldown = new float[]{120, 115, 110, 105};
		xAmount = new float[] {7, 14, 21, 28};
        timeRemaining = 0;
		abilityID = "Golden Board";
        backGround = GameObject.Find("BG");
		
        coroutineHandler = GameObject.Find("coroutineHandler").GetComponent<coroutineHandler>();

        base.Awake();
	}

    public override void endOfSecond()
    {
        // For example, 30 seconds counts to 0 and ends on the next tick. When idle, the value goes
        // to -1 every tick, so timeEnd runs each second and keeps the background black.
        timeRemaining -= 1;
        if (timeRemaining < 0f)
        {
            timeRemaining = 0f;
            timeEnd();
        }
        // The window is closed before the base countdown, so a cast triggered in this same tick
        // opens a fresh window that is not cleared.
        base.endOfSecond();
    }

    public override void activate()
    {
        backGround.GetComponent<Renderer>().material.color = Color.yellow;
        base.activate();
        setMultIndicator(xAmount[skillLevel-1] + extraMult);
        // Time is added, not set, so a cast during a running window extends it.
        timeRemaining += yAmount[0];

        if (gamemanager.playermanager.hasRelic("DragonAtlas")) {
            timeRemaining += 4f;
        }
    }   

    public void setMultIndicator(float amount)
    {
        // A multiplier of exactly 1 hides the indicator, which is how timeEnd turns it off.
        if (amount == 1) {
            gamemanager.ui.boardMult.gameObject.SetActive(false);
        } else {
            gamemanager.ui.boardMult.gameObject.SetActive(true);
            gamemanager.ui.boardMult.text = "x " + utils.floatToStr(amount, true, false, false, 2);
        }
    }

    public void timeEnd()
    {
        backGround.GetComponent<Renderer>().material.color = Color.black;
        setMultIndicator(1f);
        extraMult = 0;
    }

    public override void onDisactivate()
    {
        timeRemaining = 0;
        timeEnd();
        base.onDisactivate();
    }

    public override float getRewardMultiplier(float ret)
    {
        if (skillLevel != 0 && timeRemaining > 0)
        {
            return ret * (xAmount[skillLevel-1] + extraMult);
        }
        
        return ret;
    }

    public override void onTakeDown()
    {
        if (skillLevel == 0 || timeRemaining <= 0 || !hasSpecialBuff) {
            return;
        }

        // Each takedown adds 0.2 per level. At level 3 with xAmount 21, reaching 88 takes (88 -
        // 21) / 0.6, or about 112 takedowns.
        extraMult += 0.2f * skillLevel;
        setMultIndicator(xAmount[skillLevel-1] + extraMult);

        if (xAmount[skillLevel-1] + extraMult >= 88f) {
            gamemanager.playermanager.tryCompleteAchievement(15, 0);
        }

        base.onTakeDown();
    }
}
