using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// One column in the collection list; a column not yet unlocked shows its lock over it.
/// </summary>
public class ColumnCellView : MonoBehaviour
{
    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UI2DSprite image;

    [SerializeField]
    private GameObject lockObject;

    public LocationBean data;

    public void Draw(LocationBean data)
    {
        this.data = data;

        titleLabel.text = DialogueManager.GetLocalizedText(data.Title);
        image.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(data.Path);
        lockObject.SetActive(!data.IsAvailable);
    }
}
