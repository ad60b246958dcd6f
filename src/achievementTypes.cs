/// <summary>
/// Flat achievement numbers, the digits in the achievement ids. E30Tower and normalCompleted are
/// each followed by one number per difficulty (0 to 5); 14, 15 and 18 are given as literals.
/// </summary>
public enum achievementTypes
{
    superTower = 0,
    E30Tower = 1,
    traditional = 7,
    normalCompleted = 8,
    firstRecipeMade = 16,
    TwoTeenSoul = 17
}
