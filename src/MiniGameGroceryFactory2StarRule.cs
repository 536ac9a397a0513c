/// <summary>
/// Awards two stars for a value of at least 5 and below 12.
/// </summary>
public class MiniGameGroceryFactory2StarRule : IResultRule
{
    public int Star { get { return 2; } }

    public bool IsMatchCondition(float value)
    {
        return (value >= 5) && (value < 12);
    }
}
