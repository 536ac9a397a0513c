/// <summary>
/// Holds the item type and item object that clicking this shelf hands out.
/// </summary>
public class GroceryShelfComponent : UnityEngine.MonoBehaviour
{
    public GroceryItemType itemType;
    public GroceryItemComponent item;
}
