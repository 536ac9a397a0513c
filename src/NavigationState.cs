/// <summary>
/// Holds a string Value that only this class can set.
/// </summary>
public class NavigationState
{
    public string Value { get; private set; }
}
