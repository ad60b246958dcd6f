/// <summary>
/// The name is also the gridsTextAtlas key and the grid icon name.
/// </summary>
public enum specialGridType
{
    none,
    holy,
    lava,
    water,
    refreshGrid,
    craftGrid,
    upgradeGrid
}
