using UnityEngine;

public class Invoke : skill
{
    // Start is called before the first frame update
    void Start()
    {

        xAmount = new float[] { 1, 2, 3, 4 };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        foreach (abstractAbility a in playermanager.ownedAbilities)
        {
            // Only abilities with level above zero have their cooldown advanced by xAmount.
            if (a.skillLevel > 0)
            {
                a.doCoolDown(xAmount[level - 1]);
            }
        }
        base.activate();
    }

}
