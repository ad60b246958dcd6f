/*
 * Applies vulnerable stacks to every enemy the game manager returns, and each enemy is hit by a
 * black projectile whose damage scales with the player's max DPS. The level tables are filled in
 * Awake before base.Awake runs, because the base class snapshots them as base values.
 * setAbilityData then rebuilds the live tables from those snapshots. The base class's per-second
 * countdown triggers activate, and activate ends with base.activate, which restarts the cooldown.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpacialCurse : abstractAbility
{
    void Awake()
    {
        cooldown = new float[]{100, 95, 90, 85};
        yAmount = new float[] {50, 100, 200, 400};
        xAmount = new float[]{99, 198, 297, 396};
        abilityID = "Spacial Curse";

        // This must run after the tables are assigned, since base.Awake clones xAmount, yAmount
        // and cooldown into the base arrays.
        base.Awake();
    }

    public override void activate()
    {
        // Level 0 means the ability is not learned. Returning here also skips base.activate, so
        // the cooldown is not restarted.
        if (skillLevel == 0) {
            return;
        }
        attackmodifier attackmod = ScriptableObject.CreateInstance<attackmodifier>();

        power theVulnerable = ScriptableObject.CreateInstance<vulnerable>();
        // For example, level 2 with effectBonus 1 gives xAmount[1] = 198 + 1 = 199 vulnerable
        // stacks, because this subclass adds effectBonus instead of multiplying by it.
        theVulnerable.stacks = (int)xAmount[skillLevel - 1];

        attackmod.powerApplied.Add(theVulnerable);

        if (hasSpecialBuff) {
            // With the special buff, the reward multiplier equals the skill level, so level 3
            // gives 3.
            attackmod.extraRewardMult = skillLevel;
        }

        if (gamemanager.playermanager.hasRelic("DarkAtlas")) {
            power theOverCast = ScriptableObject.CreateInstance<overcast>();
            theOverCast.stacks = 16;
            attackmod.powerApplied.Add(theOverCast);
        }

        // The loaded prefab's bullet component is configured first and then cloned once per
        // target, so each clone starts from these settings.
        GameObject grenadeBulletToUse = Resources.Load("otherPrefabs/bullet") as GameObject;
        grenadeBulletToUse.GetComponent<bullet>().setAttackModifier(attackmod);
        grenadeBulletToUse.GetComponent<bullet>().setBulletEffect(new bulletEffect(Color.black, 15f, null, bulletMoveType.projectile, true));
        // yAmount is not rebuilt by setAbilityData, so it keeps the Awake values. For example,
        // level 1 with maxDPS 1000 deals 50 * 1000 / 100 = 500.
        grenadeBulletToUse.GetComponent<bullet>().damage = yAmount[skillLevel - 1]*playerManager.maxDPS/100f;

        List<Enemy> targets = gamemanager.pickRandomEnemies(999, new Vector3(0, 0, 0), 999f, null, true);

        foreach (Enemy eachTarget in targets) {
            grenadeBulletToUse.GetComponent<bullet>().source = null;
            grenadeBulletToUse.GetComponent<bullet>().target = eachTarget.gameObject;
            grenadeBulletToUse.GetComponent<bullet>().ignoreOthers = true;
            // Every projectile spawns at (-20, 0, 0) and travels to its own target.
            Instantiate(grenadeBulletToUse, new Vector3(-20, 0, 0), Quaternion.identity);
        }

        base.activate();
    }

    public override void setAbilityData(int level, float coolDownBonus = 0, float effectBonus = 1, int extraBonus = 0, bool hasSpecialBuff = false)
    {
        skillLevel = level;
        
        this.hasSpecialBuff = hasSpecialBuff;
        if (this.hasSpecialBuff) {
            abilityName = ((description)runicsAtlas.abilityTextAtlas[abilityID]).name + "+";
        }
        
        for (int counter = 0; counter < baseXAmount.Length; counter++) {
            // effectBonus is added to each stack count here, whereas the base class multiplies by
            // it.
            xAmount[counter] = baseXAmount[counter] + effectBonus;
        }

        for (int counter = 0; counter < baseCoolDown.Length; counter ++) {
            cooldown[counter] = baseCoolDown[counter] - coolDownBonus;
        }

        // Clamping the running countdown makes a shortened cooldown take effect at once instead of
        // after the current wait.
        if (currentCooldown > cooldown[skillLevel - 1]) {
            currentCooldown = cooldown[skillLevel - 1];
        }
    }

}
