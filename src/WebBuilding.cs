/*
 * When an enemy spawns, this skill may shoot a web at it. The web stuns, makes the target
 * vulnerable and weakens it, and it also deals damage. Bosses are always hit, while other enemies
 * are hit only at a level-based chance.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class WebBuilding : skill
{
    // Start is called before the first frame update
    void Start()
    {
        damageBonus = new float[] { 3,4,5,6};
        xAmount = new float[] { 3, 6, 9, 12 };
        yAmount = new float[] { 25, 30, 35, 40 };
        base.Start();
    }
    
    // Update is called once per frame
    void Update()
    {
        
    }

    public override void onEnemySpawn(Enemy e)
    {
        base.onEnemySpawn(e); 
        if (!Owner.getValidity()) return; //Ignore when no longer owned

        
        // Check for RNG
        if (!e.isBoss && Random.Range(0, 1f) >= yAmount[level - 1] / 100) return; //yAmount : percentage


        power stunPower = ScriptableObject.CreateInstance("stun") as stun;
        // All three debuffs share the same stack count, for example 3 each at level 1 and 12 at
        // level 4.
        stunPower.stacks = (int)xAmount[level - 1];
        stunPower.source = Owner;
        attackmodifier attackModifierHit = Owner.getAttackModifier();
        attackModifierHit.powerApplied.Add(stunPower);

        power vul = ScriptableObject.CreateInstance("vulnerable") as vulnerable;
        vul.stacks = (int)xAmount[level - 1];
        vul.source = Owner;
        attackModifierHit.powerApplied.Add(vul);

        power weakPower = ScriptableObject.CreateInstance("weak") as weak;
        weakPower.stacks = (int)xAmount[level - 1];
        weakPower.source = Owner;
        attackModifierHit.powerApplied.Add(weakPower);

        // The web targets the spawned enemy. Damage is attack times the bonus, so level 1 with
        // attack 10 deals 30.
        Owner.attackAction(Owner.attack * damageBonus[level - 1], attackModifierHit, e.gameObject, false, true, false, new bulletEffect(Color.white, 5, Resources.Load("bulletEffects/web", typeof(Sprite)) as Sprite, bulletMoveType.moveTowards, true));
    }
}
