/// <summary>
/// Class kinds keep the default; race kinds set raceKind in Awake.
/// </summary>
public enum kindType
{
    classKind,
    raceKind
}
