using UnityEngine;

/// <summary>
/// Contract for using a given amount of the item an ItemBean describes.
/// </summary>
public interface IItemUseable {
    void Use(ItemBean itemBean, int amount);
}
