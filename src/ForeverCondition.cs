/// <summary>
/// Always matches; pins a location for as long as it is held.
/// </summary>
public class ForeverCondition : ICondition
{
    public bool IsMatchCondition(IToCheckConditionBean toCheckConditionBean)
    {
        return true;
    }
}
