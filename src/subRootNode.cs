/*
 * Tech-tree node that groups child nodes. It reads their buffAmount values and passes unselect and
 * description resets down to them. It also packs their levels into one int, two decimal digits per
 * child, and unpacks such an int to restore them.
 */
using UnityEngine;

public class subRootNode : abstractNode
{
    public abstractNode[] descendantNodes;

    /// <summary>
    /// Base of the packing: each child owns a 0 to 99 digit pair, with child 0 in the lowest pair.
    /// </summary>
    private int maskMult = 100;


    public void Start()
    {
        isrootNode = false;
        isSubRootNode = true;
        base.Start();
    }

    public virtual float getAAmount()
    {
        if (descendantNodes[0] == null)
        {
            return 0;
        }
        return descendantNodes[0].buffAmount;

    }
    public virtual float getXAmount()
    {

        if (descendantNodes[1] == null)
        {
            return 0;
        }
        return descendantNodes[1].buffAmount;
    }
    public virtual float getYAmount()
    {
        if (descendantNodes.Length < 3 || descendantNodes[2] == null)
        {
            return 0;
        }
        return descendantNodes[2].buffAmount;
    }
    public override void unselect()
    {
        // Children are cleared first, then this node.
        foreach (abstractNode d in descendantNodes)
        {
            d.unselect();

        }
        if (selected)
        {
            selected = false;
            techtreemanager.unSelectNode(this);
            frameSprite.GetComponent<SpriteRenderer>().color = baseColor;
            imageSprite.GetComponent<SpriteRenderer>().color = baseColor;
        }

    }
    public override int getLevel(bool accountForDec = false)
    {
        if (!accountForDec)
        {
            return 0;
        }
        int res = 0;
        int mult = 1;
        foreach (abstractNode d in descendantNodes)
        {
            // Children are asked with the default argument. Example: child levels 3 and 7 give 3 +
            // 7 * 100 = 703.
            res += d.getLevel() * mult;
            mult *= maskMult;
        }
        return res;
    }
    public override void increaseLevelTo(int level)
    {
        if (level <= 0)
        {
            level = 0;
            return;
        }
        foreach (abstractNode d in descendantNodes)
        {

            // Unpacking 703: the first child gets 3 and level becomes 7, then the second gets 7
            // and level becomes 0. The loop then stops, leaving later children untouched.
            d.increaseLevelTo(level % maskMult);
            level /= maskMult;
            if (level <= 0)
            {
                break;
            }
        }
    }
    public override void resetDescription()
    {
        simple_des = ((description)atlas.nodeTextAtlas[nodeID]).simple_description;
        nodeName = ((description)atlas.nodeTextAtlas[nodeID]).name;
        full_des = ((description)atlas.nodeTextAtlas[nodeID]).full_description;
        favour_des = ((description)atlas.nodeTextAtlas[nodeID]).favour_description;
        foreach (abstractNode d in descendantNodes)
        {
            d.resetDescription();
        }
    }

}
