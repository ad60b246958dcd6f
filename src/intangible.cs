/*
 * A stackable buff whose only effect is to report its owner as not accessible; puppet ANDs this
 * answer across all of its powers.
 */
using UnityEngine;

public class intangible : power
{
    private void Awake()
    {
        id = "Intangible";
        base.Awake();
        isDebuff = false;
        stacktype = StackType.stackable;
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
        return Color.grey;
    }
    public override bool getAccessability()
    {
        return false;
    }
}
