/*
 * Mage kind lowers global stat 5 by 2, 4 or 6. With the MageSoul relic it answers each cast skill
 * with an extra multi-attack.
 */
using UnityEngine;

public class Mage : abstractKind
{
    Sprite bulletSprite;
    protected void Awake()
    {
        kindID = "Mage";
        xAmount = new float[]{2,4,6};
        
        threshold = new int[]{3,6,8};
        // The sprite is loaded once here, so every cast reuses it.
        bulletSprite = Resources.Load("bulletEffects/magic", typeof(Sprite)) as Sprite;
        
        base.Awake();
    }

    //reduce enemies power here.
    public override float[] calcGlobalStatsBonus(float[] stats){
        if(kindLevel == 0){
            return stats;
        }
        stats[5] -= xAmount[kindLevel - 1];
        return stats;
    }

    public override void onCastedSkill(runic r){
        if(playermanager.hasRelic("MageSoul")){
            attackmodifier attackModifier = r.getAttackModifier();
            // The extra attack uses double the runic's attack and the runic's own attack modifier,
            // with a cyan projectile effect.
            r.doMultiAttack(r.attack * 2,attackModifier,3,999f,true,true,new bulletEffect(Color.cyan,20f,bulletSprite,bulletMoveType.projectile));
        }
    }
}
