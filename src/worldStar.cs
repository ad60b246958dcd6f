using UnityEngine;

public class worldStar : abstractNode
{
    // Start is called before the first frame update
    public void Start()
    {
        nodeID = "worldStar";
        isrootNode = false;
        // base.Start runs first so the prices below override it.
        base.Start();
        maxLevel = 12;
        soulPrice = 6400;
        minesPrice = new float[] { 1000, 1000, 1000, 1000, 1000 };
        buffAmount = 0;
        enemyShardPrice = 100;
        isPercentage = false;
        levelUpMult = 2f;
    }

    // Update is called once per frame
    void Update()
    {
        base.Update();
    }
    public override void increaseLevel()
    {
        base.increaseLevel();
        // One whole star per level, read back as an int by the manager.
        buffAmount++;
    }
}
