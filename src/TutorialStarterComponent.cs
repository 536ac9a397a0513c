using PixelCrushers.DialogueSystem;
using UnityEngine;

/// <summary>
/// Opens a scene's first-run tutorial once per save; a Lua variable remembers that it was shown.
/// </summary>
public class TutorialStarterComponent : MonoBehaviour
{
    private const string HAS_SHOWN_KEY = "hasShowTutorial";

    [SerializeField]
    private TutorialType tutorialType;

    public void CheckTutorial()
    {
        var key = HAS_SHOWN_KEY + tutorialType;
        var hasShown = DialogueLua.GetVariable(key);
        // A variable that was never set has no return value, so the tutorial still shows.
        if (hasShown.HasReturnValue && hasShown.AsBool)
        {
            return;
        }

        Main.TutorialManager.OpenDialog(tutorialType);
        // Set when opening, like the mini-game tips, so leaving mid-tutorial still counts as shown.
        DialogueLua.SetVariable(key, true);
    }
}
