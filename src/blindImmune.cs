/*
 * A buff that filters powers applied to its owner: a power with id "Blinded", or a null power,
 * comes back as null. Its mirror is this same instance, so the mirror shares all of its state.
 */
using UnityEngine;

public class blindImmune : power
{
    private void Awake()
    {
        id = "blindImmune";
        base.Awake();
        isDebuff = false;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public override Color getPowerIndicatorColor()
    {
        return Color.black;
    }
    public override power modifyAppliedPower(power p)
    {
        if (p == null)
        {
            return null;
        }
        if (p.id == "Blinded")
        {
            return null;
        }
        return p;
    }
    public override power mirror()
    {
        return this;
    }
}
