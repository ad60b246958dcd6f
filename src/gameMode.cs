/// <summary>
/// Saved as an int in PlayerPrefs "mode"; 0 is the default.
/// </summary>
public enum gameMode
{
    battle,
    endless
}
