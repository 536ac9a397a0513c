using System;

/// <summary>
/// One tutorial: its type, the picture it shows and what runs when its close button is pressed.
/// </summary>
public class TutorialBean
{
    public TutorialBean(TutorialType tutorialType, string picturePath, Action onCloseButton)
    {
        TutorialType = tutorialType;
        PicturePath = picturePath;
        OnCloseButton = onCloseButton;
    }

    public TutorialType TutorialType { get; private set; }

    /// <summary>
    /// Sprite name without the language: the picture shown is PicturePath + "_" + language code.
    /// </summary>
    public string PicturePath { get; private set; }

    /// <summary>
    /// Settable so TutorialManager can add handlers to it.
    /// </summary>
    public Action OnCloseButton { get; set; }
}
