/// <summary>
/// A key item a quest needs, and how many of it; the Lua counters name1..nameAmount are reset
/// when the quest ends.
/// </summary>
public class RequireKeyItemToClearBean
{
    public RequireKeyItemToClearBean(KeyItemBean keyItemBeanToClear, int amount)
    {
        KeyItemBeanToClear = keyItemBeanToClear;
        Amount = amount;
    }

    public KeyItemBean KeyItemBeanToClear { get; private set; }
    public int Amount { get; private set; }
}
