/*
 * Holds the settings screen and its language confirm dialog. SettingController pauses the game
 * while open and keeps the sound toggles in step with the Lua variables bgmOff and fxOff. It sends
 * language toggle changes to ChangeLanguageController, which stores the chosen language and two
 * callbacks. OK applies the language, runs the confirm callback, then closes; Cancel only closes,
 * and closing runs the close callback. On confirm the settings close and the Login scene loads. On
 * close the language toggles return to the current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class ChangeLanguageController : MonoBehaviour
{
    [SerializeField]
    private GameObject lauguageConfirmContainerGameObject;
    [SerializeField]
    private UIButton okButton;
    [SerializeField]
    private UIButton cancelButton;

    /// <summary>
    /// Both callbacks are cleared after they run, so each opening of the dialog fires each callback
    /// at most once.
    /// </summary>
    public Action onConfirm;
    public Action onClose;

    private SystemLanguage languageToChange;
    private void Start()
    {
        EventDelegate.Add(okButton.onClick, () =>
        {
            Main.LocalizationManager.ChangeLanguage(languageToChange);
            if (onConfirm != null)
            {
                // onConfirm runs before ClosePanel, so a confirm fires both callbacks, confirm
                // first and then close.
                onConfirm();
                onConfirm = null;
            }
            Main.NewsManager.SetDefaultNewsBean();

            Main.NewsManager.CheckDownloadImage();

            ClosePanel();

        });

        EventDelegate.Add(cancelButton.onClick, () =>
        {
            ClosePanel();
        });
    }

    public void OpenPanel(SystemLanguage language, Action callBackOnConfirm = null, Action callBackOnClose = null)
    {
        languageToChange = language;
        lauguageConfirmContainerGameObject.SetActive(true);
        onConfirm = callBackOnConfirm;
        onClose = callBackOnClose;
    }

    public void ClosePanel()
    {
        if (onClose != null)
        {
            onClose();
            onClose = null;
        }
        lauguageConfirmContainerGameObject.SetActive(false);
    }
}
public class SettingController : MonoBehaviour
{
    [SerializeField]
    private GameObject container;
    [SerializeField]
    private UIButton backButton;

    [SerializeField]
    private UIButton FanPageButton;

    [SerializeField]
    private GalleryPanelController galleryPanelController;

    [SerializeField]
    private UIToggle BGMOnToggle;
    [SerializeField]
    private UIToggle BGMOffToggle;

    [SerializeField]
    private UIToggle FXOnToggle;
    [SerializeField]
    private UIToggle FXOffToggle;

    [SerializeField]
    private UIToggle thaiToggle;
    [SerializeField]
    private UIToggle engToggle;

    bool isToggle1 = false;
    bool isToggle2 = false;

    Dictionary<UIToggle, bool> toggleDict;

    /// <summary>
    /// The first change event for each toggle only sets its flag in toggleDict. Only later changes
    /// run the action.
    /// </summary>
    private void SetToggle(UIToggle toggle, Action action)
    {
        EventDelegate.Add(toggle.onChange, () =>
        {
            if (!toggleDict[toggle])
            {
                toggleDict[toggle] = true;
            }
            else action();
        });
    }

    private void Start()
    {
        LoadSound();

        // Every toggle starts unflagged, so SetToggle swallows the first change event each toggle
        // reports.
        toggleDict = new Dictionary<UIToggle, bool>()
        {
            { BGMOnToggle, false },
            { BGMOffToggle, false },
            { FXOnToggle, false },
            { FXOffToggle, false },
            { thaiToggle, false },
            { engToggle, false },
        };

        EventDelegate.Add(backButton.onClick, OnBack);

        EventDelegate.Add(FanPageButton.onClick, () =>
        {
            Main.UIManager.facebookPanelController.ToggleFacebookConfirmPanel();
        });

        SetToggle(BGMOnToggle, SaveBGM);
        SetToggle(BGMOffToggle, SaveBGM);

        SetToggle(FXOnToggle, SaveFX);
        SetToggle(FXOffToggle, SaveFX);

        SetToggle(thaiToggle, () => { ChangeLanguage(SystemLanguage.Thai); });
        SetToggle(engToggle, () => { ChangeLanguage(SystemLanguage.English); });
    }

    private void ChangeLanguage(SystemLanguage language)
    {
        // On confirm, the settings close and save, then the game reloads through Login. On close,
        // including after a confirm, the toggles return to the current language, which undoes a
        // cancelled pick.
        Main.UIManager.changeLanguageController.OpenPanel(language, () =>
        {
            OnBack();
            Main.PlayerManager.isLoadFirstTime = true;
            Main.NavigationManager.LoadSceneFromActiveSceneController(SceneType.Login);
        }, UpdateViewLanguage);
    }

    public void Open()
    {
        SetActivePanel(true);
        LoadSound();
        UpdateViewLanguage();
    }

    private void UpdateViewLanguage()
    {
        // The language code "th" selects the Thai toggle, and any other code selects English.
        var isThai = Main.LocalizationManager.CurrentLanguage == "th";
        thaiToggle.value = isThai;
        engToggle.value = !isThai;
    }

    private void OnBack()
    {
        SetActivePanel(false);

        Main.SaveManager.Save(true);
    }

    public void LoadSound()
    {
        SetBGM(DialogueLua.GetVariable("bgmOff").AsBool);
        SetFX(DialogueLua.GetVariable("fxOff").AsBool);
    }

    public void SetBGM(bool off)
    {
        BGMOffToggle.value = off;
        BGMOnToggle.value = !off;
        // Volume is all or nothing: 1 when on, 0 when off.
        Main.JallalixSoundManager.GlobalMusicVolume = !off ? 1 : 0;
    }

    public void SetFX(bool off)
    {
        FXOffToggle.value = off;
        FXOnToggle.value = !off;
        Main.JallalixSoundManager.GlobalSoundsVolume = !off ? 1 : 0;
    }

    public void SaveBGM()
    {
        // Both the on toggle and the off toggle call this, and the off toggle's value decides the
        // saved state.
        var off = BGMOffToggle.value;

        DialogueLua.SetVariable("bgmOff", off);

        Main.JallalixSoundManager.GlobalMusicVolume = !off ? 1 : 0;
    }

    public void SaveFX()
    {
        var off = FXOffToggle.value;

        DialogueLua.SetVariable("fxOff", off);

        Main.JallalixSoundManager.GlobalSoundsVolume = !off ? 1 : 0;
    }

    private void SetActivePanel(bool isActive)
    {
        // Time stops while the panel is shown and returns to normal speed when it is hidden.
        Time.timeScale = isActive ? 0 : 1;

        container.SetActive(isActive);
    }

    public void OpenHelpPanel()
    {
        var galleryList = Main.TutorialManager.TutorialBeanDict.Values.Select(
            (tutorialBean, i) =>
            {
                // The index is the tutorial's position in dictionary enumeration. The sprite name
                // appends the language code, so a picture path "p" in Thai becomes "p_th".
                return new GalleryBean()
                {
                    index = i,
                    texture2D = MonoInstance<SpriteSheetManager>.Instance.GetSpriteByName(tutorialBean.PicturePath + "_"
                                + Main.LocalizationManager.CurrentLanguage).texture,
                };
            }

            ).ToList();

        // When the gallery closes, the settings panel is shown again and time is paused again.
        galleryPanelController.DoAfterClose += () =>
        {
            SetActivePanel(true);
        };

        // Hiding the settings panel also sets the time scale back to 1 while the gallery is open.
        SetActivePanel(false);

        galleryPanelController.Open(galleryList);
    }
}
