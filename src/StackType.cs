/// <summary>
/// Powers that set no stack type are stackable.
/// </summary>
public enum StackType
{
    stackable,
    limited,
    unique,
    multiple
}
