/*
 * Drives a pool of six flashing orbs: the scene's "orb" plus five clones. yAmount is the number of
 * orbs turned on, and xAmount is damage as a percent of max DPS. onGainedAbility switches on the
 * first yAmount orbs. activate makes every active orb attack its nearest enemy. onDisactivate
 * hides all orbs and moves them back to the origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class flashingOrbAbility : abstractAbility
{
    public GameObject orbHolder;

    public flashingOrb theOrb;

    public List<flashingOrb> flashingOrbs = new List<flashingOrb>();

    public int extraBonus = 0;

    void Awake()
    {
        cooldown = new float[]{2, 2, 2, 2};
        xAmount = new float[] {400, 800, 1600, 3200};
        yAmount = new float[] {1, 2, 3, 4};		
        abilityID = "Flashing Orb";
        orbHolder = GameObject.Find("orbHolder");
        theOrb = orbHolder.transform.Find("orb").GetComponent<flashingOrb>();
        flashingOrbs.Add(theOrb);
        // Together with the original, the pool holds six orbs, all parented to orbHolder.
        for (int counter = 0; counter < 5; counter++)
        {
            GameObject spawnedFlashingOrb = Object.Instantiate(theOrb.gameObject, orbHolder.transform);
            flashingOrbs.Add(spawnedFlashingOrb.GetComponent<flashingOrb>());
        }

        base.Awake();
    }

    public override void activate()
    {

        if (skillLevel == 0) {
            return;
        }

        // For example, level 3 with maxDPS 1000 gives 1000 * 1600 / 100 = 16000 damage per orb.
        // With BeastAtlas, each hit adds (int)(16000 * 0.15) = 2400 bleed stacks.
        float damageToDeal = playerManager.maxDPS*xAmount[skillLevel-1]/100f;

        foreach (flashingOrb eachOrb in flashingOrbs)
        {
            // A new list and new power instances are built for each orb, so orbs never share a
            // power object.
            List<power> powersToApply = new List<power>();

            if (hasSpecialBuff) {
                power stun = ScriptableObject.CreateInstance<stun>();
                stun.stacks = 1;
                powersToApply.Add(stun);
            }

            if (gamemanager.playermanager.hasRelic("BeastAtlas")) {
                power bleed = ScriptableObject.CreateInstance<Bleed>();
                bleed.stacks = (int)(damageToDeal * 0.15f);
                powersToApply.Add(bleed);
            }

            // Hidden or destroyed orbs are skipped, although their powers have already been
            // created.
            if (eachOrb != null && eachOrb.gameObject.activeSelf)
            {
                eachOrb.attack(damageToDeal, powersToApply);
            }
        }
        base.activate();
    }

    public override void onGainedAbility()
    {
        if (skillLevel == 0) {
            return;
        }
        // Turns on the first yAmount orbs, for example level 2 with extraBonus 1 gives 3 orbs. An
        // orb already on keeps its running re-roll loop.
        for (int counter = 0; counter < yAmount[skillLevel-1]; counter++)
        {

            if (flashingOrbs[counter] != null && !flashingOrbs[counter].gameObject.activeSelf)
            {
                flashingOrbs[counter].gameObject.SetActive(true);
                // The deactivated orb's earlier re-roll chain stopped with it, so a new chain is
                // started here.
                flashingOrbs[counter].StartCoroutine(flashingOrbs[counter].changeRandomizedVals());
            }
        }
    }

    public override void onDisactivate()
    {
        for (int counter = 0; counter < flashingOrbs.Count; counter++)
        {
            if (flashingOrbs[counter] != null)
            {
                // Hiding the object also halts any coroutine running on it.
                flashingOrbs[counter].gameObject.SetActive(false);
                flashingOrbs[counter].StopCoroutine(flashingOrbs[counter].changeRandomizedVals());
                // Orbs return to the origin but keep their z value.
                flashingOrbs[counter].transform.position = new Vector3(0, 0, flashingOrbs[counter].transform.position.z);
            }
        }
    }

    public override void setAbilityData(int level, float coolDownBonus = 0, float effectBonus = 1, int extraBonus = 0, bool hasSpecialBuff = false)
    {
        skillLevel = level;
        
        this.hasSpecialBuff = hasSpecialBuff;
        
        if (this.hasSpecialBuff) {
            abilityName = ((description)runicsAtlas.abilityTextAtlas[abilityID]).name + "+";
        }
        
        for (int counter = 0; counter < baseXAmount.Length; counter++) {
            // effectBonus multiplies damage here, as in the base class.
            xAmount[counter] = baseXAmount[counter]*effectBonus;
        }

        for (int counter = 0; counter < baseCoolDown.Length; counter ++) {
            cooldown[counter] = baseCoolDown[counter] - coolDownBonus;
        }

        if (currentCooldown > cooldown[skillLevel - 1]) {
            currentCooldown = cooldown[skillLevel - 1];
        }

        // extraBonus raises every orb count by the same amount. The loop bound comes from
        // baseXAmount, which also has four entries here.
        for (int counter = 0; counter < baseXAmount.Length; counter++) {
            yAmount[counter] = baseYAmount[counter] + extraBonus;
        }
    }
}
