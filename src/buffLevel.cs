/// <summary>
/// Index into Elemental.vitalityBuffThresholds.
/// </summary>
public enum buffLevel
{
    LOW,
    MEDIUM,
    MAX
}
