/// <summary>
/// Awards one star for a value of at least 0 and below 5.
/// </summary>
public class MiniGameGroceryFactory1StarRule : IResultRule
{
    public int Star { get { return 1; } }
    
    public bool IsMatchCondition(float value)
    {
        return (value >= 0) && (value < 5);
    }
}
