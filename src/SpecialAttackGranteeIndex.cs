/// <summary>
/// Index into attackmodifier.specialAttackGrantee: 0 crit, 2 bounce, 3 multishot, 4 splash range,
/// 5 knockback (above 98 a recall).
/// </summary>
public enum SpecialAttackGranteeIndex
{
    SPLASH = 4,
    DOUBLE_STRIKE = 5
}
