/*
 * Shows one seed tile. Draw stores the seed and sets the icon from the seed path, the localized
 * name with every configured word removed, and the count. A click on a seed with stock selects
 * this tile in the bag and passes the seed to the scene. Selecting grows the icon to 1.2 over 0.2
 * seconds; deselecting shrinks it back and greys it if the seed is empty.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class SeedComponent : MonoBehaviour
{
    [SerializeField] 
    private UI2DSprite icon;
    [SerializeField] private UILabel nameLabel;
    [SerializeField] private UILabel counter;
    [SerializeField] private List<string> removeSeedWordLocalizeList;
    
    private readonly Color defaultColor = Color.white;
    private readonly Color disableColor = Color.grey;

    [SerializeField]
    private SeedBean seed;
    public SeedBean Seed
    {
        get { return seed; }
    }

    public void Draw(SeedBean seed)
    {
        this.seed = seed;
        
        icon.sprite2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(seed.Path);
        SetNameLabel();
        UpdateAmount();
    }

    private void SetNameLabel()
    {
        string localizeName = DialogueManager.GetLocalizedText(Seed.Name);
        string finalName = RemoveSeedWordLocalize(localizeName);
        nameLabel.text = finalName;
    }

    private string RemoveSeedWordLocalize(string localizeName)
    {
        // Words are removed in list order, so with the list holding " Seed", "Tomato Seed" becomes
        // "Tomato".
        return removeSeedWordLocalizeList.Aggregate(localizeName,
            (removeFinish, currentRemove) => removeFinish.Replace(currentRemove, string.Empty));
    }

    private void OnClick()
    {
        // Empty seeds ignore clicks, so they cannot be selected.
        if (Seed.Amount <= 0)
        {
            return;
        }
        MonoInstance<GreenHouseSceneController>.Instance.seedBagController.SelectSeed(this);
        MonoInstance<GreenHouseSceneController>.Instance.SetSeed(Seed);
    }

    public void UpdateAmount()
    {
        counter.text = $"x{Seed.Amount.ToCurrency()}";
    }

    public void DeSelect()
    {
        icon.transform.DOScale(Vector3.one, 0.2f);
        icon.color = (Seed.Amount > 0) ? defaultColor : disableColor;
    }

    public void Select()
    {
        icon.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f);
        icon.color = defaultColor;
    }

    public void Normal()
    {
        SetColor(defaultColor);
    }

    public void Disable()
    {
        SetColor(disableColor);
    }

    private void SetColor(Color color)
    {
        icon.color = color;
        nameLabel.color = color;
        counter.color = color;
    }
}
