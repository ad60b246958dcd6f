/*
 * Holds a skill's id and name; its Start and Update are empty.
 */
using UnityEngine;
using Excel;

public class skillData
{
    public string skillID;
    public string name;
    private void Start()
    {
    }

    private void Update()
    {
    }
}
