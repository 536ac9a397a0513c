/// <summary>
/// Three star rules with thresholds of 0, 7 and 18. Each matches any value at or above its
/// threshold, so the rules overlap and depend on the calculator trying the highest first.
/// </summary>
public class MiniGameFitness1StarRule : IResultRule
{
    public int Star
    {
        get { return 1; }
    }

    public bool IsMatchCondition(float value)
    {
        return value >= 0;
    }
}

public class MiniGameFitness2StarRule : IResultRule
{
    public int Star
    {
        get { return 2; }
    }

    public bool IsMatchCondition(float value)
    {
        return value >= 7;
    }
}

public class MiniGameFitness3StarRule : IResultRule
{
    public int Star
    {
        get { return 3; }
    }

    public bool IsMatchCondition(float value)
    {
        return value >= 18;
    }
}
