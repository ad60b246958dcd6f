/// <summary>
/// Names two card kinds; runicCard is 0, so it is the default value.
/// </summary>
public enum cardType
{
    runicCard,
    bonusCard
}
