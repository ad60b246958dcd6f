/*
 * Recharges the scene's "line1" battleFront defence with HP scaled from max DPS, adding
 * invincibility time when the special buff is present. It also shows or hides that line as the
 * ability is gained or deactivated.
 */
using UnityEngine;

public class battleFrontAbility : abstractAbility
{
    public battleFront frontLine;

    void Awake()
    {
        cooldown = new float[]{25, 25, 25, 25};
        xAmount = new float[] {300, 600, 900, 1200};
        abilityID = "Battle Front";
        GameObject lineHolderObj = GameObject.Find("lineHolder");
        // Requires a lineHolder object with a child named line1 that carries a battleFront.
        frontLine = lineHolderObj.transform.Find("line1").GetComponent<battleFront>();

        

        base.Awake();
    }

    public override void activate()
    {

        if (skillLevel == 0) {
            return;
        }
        float invincibilityTime = 0f;

        if (hasSpecialBuff) {
            invincibilityTime = 4f;
        }

        // For example, level 2 with maxDPS 1000 gives 1000 * 600 / 100 = 6000 HP, or 7200 with
        // MechAtlas.
        float hpToGive = playerManager.maxDPS * xAmount[skillLevel-1] / 100f;
        if (gamemanager.playermanager.hasRelic("MechAtlas")) {
            hpToGive *= 1.2f;
        }

        frontLine.rechargeDefence(hpToGive, invincibilityTime);

        base.activate();
    }

    public override void onGainedAbility()
    {
        // The line is shown again only if it still holds defence.
        if (frontLine.defence > 0) {
            frontLine.gameObject.SetActive(true);
        }
    }

    public override void onDisactivate()
    {
        frontLine.gameObject.SetActive(false);
    }

    public override void reset()
    {
        base.reset();
        // Clears invincibility and defence so a reset run starts with an empty line.
        frontLine.setInvincibility(0);
        frontLine.setDefence(0);
    }
}
