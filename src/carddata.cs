/*
 * Card record holding a cost and a string id, defaulting to zero and empty.
 */
using UnityEngine;

public class carddata
{
    public int cost;
    public string id = "";
    public carddata(int cost = 0, string id = ""){
        this.cost = cost;
        this.id = id;
    }
}
