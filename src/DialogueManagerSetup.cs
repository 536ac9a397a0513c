using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.NGUI;
using UnityEngine;
using PixelCrushers;

/// <summary>
/// Points the dialogue controller on this object at an NGUI dialogue UI, so one shared UI is used.
/// </summary>
public class DialogueManagerSetup : MonoBehaviour
{
    public GameObject pref;
    void Start()
    {
        DialogueSystemController dialogueSystemController = GetComponent<DialogueSystemController>();
        NGUIDialogueUI dialogueUI = GetDialogueRoot();
        dialogueSystemController.DialogueUI = dialogueUI;
    }

    NGUIDialogueUI GetDialogueRoot()
    {
        // Looks up an existing UI by the prefab's name first so that running this again does not
        // create a second copy; the scene object, and the copy made here, keep that name.
        GameObject obj = GameObject.Find(pref.name);
        if (obj != null)
        {
            return obj.GetComponent<NGUIDialogueUI>();
        }

        GameObject copy = Instantiate(pref);
        copy.name = pref.name;
        return copy.GetComponent<NGUIDialogueUI>();
    }
}
