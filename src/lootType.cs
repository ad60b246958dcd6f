/// <summary>
/// Names two loot kinds, regular and boss; regular is 0, the default.
/// </summary>
public enum lootType
{
    regular,
    boss
}
