using UnityEngine;

public class EternalSkill : skill
{
    // Start is called before the first frame update
    void Start()
    {
        xAmount = new float[] { 8, 9, 10, 11 };
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void activate()
    {
        // Applies eternity with 8–11 stacks to the owner itself.
        power p = ScriptableObject.CreateInstance<eternity>();
        p.stacks = (int)xAmount[level - 1];
        p.source = Owner;
        Owner.applyPower(p);
        base.activate();
    }
}
