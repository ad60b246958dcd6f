using UnityEngine;

public class Priest : abstractKind
{
    protected void Awake()
    {
        kindID = "Priest";
        xAmount = new float[]{2, 3, 4};
        threshold = new int[]{2,3,4};
        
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
    
    /// <summary>
    /// Overheal multiplier is replaced by the tier's value, 2, 3 or 4 times the input.
    /// </summary>
    public override float calculateOverhealAmount(float multipler){
        if(kindLevel == 0){
            return multipler;
        }
        return multipler * xAmount[kindLevel - 1];
    }
}
