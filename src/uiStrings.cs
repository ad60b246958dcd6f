/*
 * Plain holders for UI and narrative strings and for combat cash and wave number; only combatData
 * is serializable.
 */
using UnityEngine;

public class uiStrings
{
    public string [] uiString;
    public string [] narrativeString;
}

[System.Serializable]
public class combatData
{
    public float cash;
    public float waveNumber;
}
