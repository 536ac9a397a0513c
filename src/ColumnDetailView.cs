using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// The column shown in full beside the list: picture, title, author and text.
/// </summary>
public class ColumnDetailView : MonoBehaviour
{
    [SerializeField]
    private UI2DSprite image;

    [SerializeField]
    private UILabel titleLabel;

    [SerializeField]
    private UILabel authorLabel;

    [SerializeField]
    private UILabel descriptionLabel;

    public void Init(LocationBean data)
    {
        image.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(data.Path);
        titleLabel.text = DialogueManager.GetLocalizedText(data.Title);
        authorLabel.text = DialogueManager.GetLocalizedText(data.Author);
        descriptionLabel.text = DialogueManager.GetLocalizedText(data.Description);
    }
}
