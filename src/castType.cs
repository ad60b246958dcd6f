/// <summary>
/// UNPAUSED abilities fire when their cooldown runs out; passive ones never count down.
/// </summary>
public enum castType
{
    UNPAUSED,
    passive
}
