/*
 * Card data for a runic: its id is the runic's runicID, and it also holds the runic, its stars and
 * a cost.
 */
using UnityEngine;

public class runicCarddata : carddata
{
    public runicData runicdata;
    public int stars;
    /// <summary>
    /// rd must not be null, since its runicID is read for the base call.
    /// </summary>
    public runicCarddata(runicData rd, int stars = 0, int cost = 0) : base(cost,rd.runicID)
    {
        runicdata = rd;
        this.stars = stars;
    }

}
