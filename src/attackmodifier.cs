/*
 * Bundles the per-attack bonuses a bullet carries: six-slot arrays of chances, factors and
 * guaranteed values indexed by effect, plus counters, multipliers and a list of powers applied on
 * hit. Bullets decrement some counters in place as they bounce, so makecopy is used to hand a
 * splash hitbox its own deep copy.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UIElements;

public class attackmodifier : ScriptableObject
{
    
    public float[] specialAttackChance = new float[6];
    public float[] specialAttackFactor = new float[6];
    /// <summary>
    /// The bullet classes read slot 0 as critical, slot 2 as remaining bounces and slot 5 as
    /// knockback.
    /// </summary>
    public float[] specialAttackGrantee = new float[6];
    public int bounceOnBurntTarget = 0;
    public float explodeOnBurntTarget = 0;
    public float extraRewardMult = 0;
    public float percentageDamage = 0;
    public ArrayList powerApplied = new ArrayList();
    public GameObject rotateFrom;
    public float curveMovementFreq =0;
    public float scaleMult = 1;
    public float dpm =1;
    public bool canIterate = true;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public attackmodifier makecopy(){
        return utils.DeepCopy<attackmodifier>(this);
    }
    public void mirrorBuffs(){
        
    }
    public void mirrorDebBuffs(){
        
    }
}
