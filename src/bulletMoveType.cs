/// <summary>
/// Names three bullet movement modes; moveTowards is 0, the default value.
/// </summary>
public enum bulletMoveType
{
    moveTowards,
    instantArrive,
    projectile
}
