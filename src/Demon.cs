using UnityEngine;

public class Demon : abstractKind
{
    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Demon";
        int[] tmp = {1}; 

        threshold = tmp;

        

        float[] tmp2 = {1.1f}; 
        xAmount = tmp2;

        base.Awake();

    }
    /// <summary>
    /// With a single threshold of 1, kindLevel is 0 or 1; at 0 the index is -1 and throws.
    /// </summary>
    public override float getStatsMult(int statIndex){
        return xAmount[kindLevel - 1];
    }
}
