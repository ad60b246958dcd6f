/*
 * Assassin kind: at levels 1 to 3 it adds 25%, 35% or 50% to the first special-attack chance entry
 * and 50%, 100% or 200% to the first special-attack factor entry. With the AssassinSoul relic,
 * critical hits also apply Bleed. Awake fills the arrays first and then calls base.Awake.
 */
using UnityEngine;

public class Assassin : abstractKind
{
   protected void Awake()
    {
        kindID = "Assassin";
        xAmount = new float[]{0.25f, 0.35f, 0.50f};
        yAmount = new float[]{0.5f, 1f, 2f};

        // Descriptions show the fractions times 100, so 0.25 reads as 25.
        xDescriptionMult = 100;
        yDescriptionMult = 100;

        threshold = new int[]{3,6,8};

        // base.Awake clones xAmount and yAmount into the base arrays, so the assignments above
        // must come before it.
        base.Awake();
    }

    public override System.Tuple<float[], string[]> calcSpecialAttackChance(float [] specialAttackChance){
        string [] labels = {""};
        if(kindLevel == 0){
            return new System.Tuple<float[], string[]>(specialAttackChance, labels);
        }
        
        // At level 1, 0.25 × 100 gives 25, which is added to entry 0 in place. The caller's array
        // is changed and returned with one label line.
        float bonus = xAmount[kindLevel - 1] * 100;
        if(bonus != 0){
            specialAttackChance[0] += bonus;
            labels[0] += "+ " + utils.floatToStr(bonus, true, false, false, 2) + "% " + runicsAtlas.UITextAtlas[96] + "\n";
        }
        return new System.Tuple<float[], string[]>(specialAttackChance, labels);
    }
    public override System.Tuple<float[], string[]> calcSpecialAttackFactor(float [] specialAttackFactor){
        string [] labels = {""};
        if(kindLevel == 0){
            return new System.Tuple<float[], string[]>(specialAttackFactor, labels);
        }
        float bonus = yAmount[kindLevel - 1] * 100;
        if(bonus != 0){
            specialAttackFactor[0] += bonus;
            labels[0] += "+ " + utils.floatToStr(bonus, true, false, false, 2) + "% " + runicsAtlas.UITextAtlas[96] + "\n";
        }
        return new System.Tuple<float[], string[]>(specialAttackFactor, labels);
    }
    public override void onDamageDealt(float amount, runic dealer = null, Enemy taker = null, bool isCritical = false){
        base.onDamageDealt(amount, dealer, taker, isCritical);
        if(isCritical && playermanager.hasRelic("AssassinSoul")){
            var bleed = ScriptableObject.CreateInstance<Bleed>();
            // Stacks are a quarter of the hit, truncated: a 130 critical gives 32. This runs at
            // any kind level.
            bleed.stacks = (int)(amount * 0.25f);
            bleed.source = dealer;
            taker.applyPower(bleed);
        }
    }
}
