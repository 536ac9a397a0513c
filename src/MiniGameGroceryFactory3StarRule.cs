/// <summary>
/// Awards three stars for any value of 12 or more, with no upper bound.
/// </summary>
public class MiniGameGroceryFactory3StarRule : IResultRule
{
    public int Star { get { return 3; } }

    public bool IsMatchCondition(float value)
    {
        return (value >= 12);
    }
}
