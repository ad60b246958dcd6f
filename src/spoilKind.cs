/// <summary>
/// The name is the spoilsTextAtlas key and the spoil image name. mine1 to mine5 must be 1 to 5,
/// and "mine" + N and "crystal" + N are looked up by name.
/// </summary>
public enum spoilKind
{
    soul,
    mine1,
    mine2,
    mine3,
    mine4,
    mine5,
    crystal1,
    crystal2,
    crystal3,
    crystal4,
    crystal5,
    runeEnergy,
    enemyShard,
    timeFlask
}
