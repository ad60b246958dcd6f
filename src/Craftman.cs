using UnityEngine;

/// <summary>
/// yAmount is the highest star level that can merge from two copies at each tier.
/// </summary>
public class Craftman : abstractKind
{
    protected void Awake()
    {
        kindID = "Craftman";
        xAmount = new float[]{0.1f, 0.15f, 0.20f}; 
        yAmount = new float[]{1, 2, 3}; 
        // at level 1, runics with star <= 1 is canMergeBy2
        // at level 2, runics with star <= 2 is canMergeBy2
        // at level 3, runics with star <= 3 is canMergeBy2
        threshold = new int[]{2, 4, 5};
        
        base.Awake();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override bool canMergeBy2(runic r){
        if(kindLevel == 0){
            return false;
        }
        return r.star <= yAmount[kindLevel - 1];
    }

    public override void calculateKindLevel(){
        base.calculateKindLevel();
        if(playermanager == null){
            playermanager = GameObject.Find("implicitPlayer").GetComponent<playerManager>();
        }
        // Merging can create new equivalent units, so the scan restarts after each merge and stops
        // only on a pass with no merge.
        bool merged = true;
        while(merged == true){
            merged = false;
            foreach(runic r in playermanager.ownedRunics)
            {
                
                merged = merged || playermanager.findEquivalents(r);
                if(merged){
                    r.resetStarsByStar();
                    break;
                }
            }
        }
    }

    public override float[] calcGlobalStatsBonus(float[] stats){
        if(kindLevel == 0){
            return stats;
        }
        // Adds the tier's xAmount to global stat slot 4.
        stats[4] += xAmount[kindLevel - 1];
        return stats;
    }
}
