/*
 * A marker buff that overrides only its blue indicator colour and its mirroring, and returns
 * itself as its mirror.
 */
using UnityEngine;

public class crystalMark : power
{
    private void Awake()
    {
        id = "crystalMark";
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
        return Color.blue;
    }
    public override power mirror()
    {
        return this;
    }
}
