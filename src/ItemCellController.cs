/*
 * Displays one inventory slot. SetItem shows an icon over the item background, and SetEmpty hides
 * the icon and shows the empty background.
 */
using UnityEngine;

public class ItemCellController : MonoBehaviour
{
    public Sprite itemBg;
    public Sprite noneBg;
    public UI2DSprite icon;
    public UI2DSprite backGround;

    public void SetItem(Sprite iconSprite)
    {
        icon.gameObject.SetActive(true);
        icon.sprite2D = iconSprite;
        backGround.sprite2D = itemBg;
    }

    public void SetEmpty()
    {
        icon.gameObject.SetActive(false);
        backGround.sprite2D = noneBg;
    }

    /// <summary>
    /// Neither SetItem nor SetEmpty restores the colours, so the gray tint stays until something
    /// else resets them.
    /// </summary>
    public void SetColorGray()
    {
        icon.color = Color.gray;
        backGround.color = Color.gray;
    }
}
