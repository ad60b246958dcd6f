/*
 * Demon race kind: one one-member threshold gives level 0 or 1, and at level 1 every stat is
 * multiplied by xAmount[0], which is 1.1 plus any node bonus.
 */
using UnityEngine;

public class Demon : abstractKind
{
    protected void Awake()
    {
        kindtype = kindType.raceKind;
        kindID = "Demon";

        threshold = new int[]{1};

        

        xAmount = new float[]{1.1f};

        base.Awake();

    }
    public override float getStatsMult(int statIndex){
        return xAmount[kindLevel - 1];
    }
}
