/// <summary>
/// One entry in a customer's order. Value is the count still needed and goes down with each drop.
/// </summary>
public class GroceryRequreItemBean
{
    public GroceryRequreItemBean(GroceryItemType groceryItemType, int value)
    {
        GroceryItemType = groceryItemType;
        Value = value;
    }

    public GroceryItemType GroceryItemType { get; private set; }

    public int Value { get; set; }
}
