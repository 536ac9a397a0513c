/// <summary>
/// Holds the grocery item type for a draggable item object.
/// </summary>
public class GroceryItemComponent : UnityEngine.MonoBehaviour
{
    public GroceryItemType itemType;
}
