/*
 * Shows the help button until the welcome quest succeeds and opens a tutorial gallery. Visibility
 * is checked at Start and again at the end of every conversation through a Lua observer.
 * OpenHelpPanel builds one gallery page per tutorial in dictionary order, opens the gallery and
 * then jumps to the current tutorial.
 */
using System.Collections;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class HelpButtonController : MonoBehaviour {

    [SerializeField]
    private GalleryPanelController galleryPanelController;

    public void Start() {
        
        CheckShowHelpUI();
        DialogueManager.AddLuaObserver("CurrentQuestState('quest_welcome_to_fs')", LuaWatchFrequency.EndOfConversation, CheckQuestShowHelpUI);
    }

    private void CheckQuestShowHelpUI(LuaWatchItem luaWatchItem, Lua.Result newValue) {
        CheckShowHelpUI();
    }

    private void CheckShowHelpUI() {
        // The dictionary indexer requires this quest key to exist and throws if it is missing.
        var questBean = Main.QuestManager.QuestPod.QuestBeanDict["quest_welcome_to_fs"];
        // Any state other than Success keeps the button visible, and success hides it.
        var isShow = questBean.QuestState != QuestState.Success;

        gameObject.SetActive(isShow);
    }

    public void OpenHelpPanel() {
        // Each page's index is its position in the dictionary's value order, which
        // ShowTutorialPage relies on when it finds the page from the key order.
        var tutorialBeanList = Main.TutorialManager.TutorialBeanDict.Values.Select((tutorialBean, i) => {
            var galleryBean = new GalleryBean();
            galleryBean.index = i;
            // The sprite name joins the picture path and the current language, so path tut_move
            // with language en gives tut_move_en.
            galleryBean.texture2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(tutorialBean.PicturePath + "_" + Main.LocalizationManager.CurrentLanguage).texture;
            return galleryBean;
        }).ToList();

        var currentTutorial = Main.TutorialManager.currentType;

        galleryPanelController.Open(tutorialBeanList);

        StartCoroutine(ShowTutorialPage(currentTutorial));
    }

    /// <summary>
    /// Half a second after opening, in real time since the gallery holds timeScale at 0, jumps to
    /// the current tutorial's page, its place in the dictionary's order that the list follows.
    /// </summary>
    private IEnumerator ShowTutorialPage(TutorialType currentTutorial) {
        yield return new WaitForSecondsRealtime(0.5f);
        galleryPanelController.CurrentIndex = Main.TutorialManager.TutorialBeanDict.Keys.ToList().IndexOf(currentTutorial);
    }
}
