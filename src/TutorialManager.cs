/*
 * Keeps the tutorial definitions and opens a tutorial dialog for a given type through one shared
 * view controller. CreateTutorialBeanDict must run before OpenDialog, which looks the type up in
 * the map it builds. OpenDialog records the type and can add an extra close handler for that one
 * dialog. It creates the view under the permanent UI root on first use and passes the bean to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public class TutorialManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by tutorial type. It stays null until CreateTutorialBeanDict runs.
    /// </summary>
    public Dictionary<TutorialType, TutorialBean> TutorialBeanDict { get; private set; }
    
    [SerializeField] private TutorialViewController viewControllerPrefab;
    private TutorialViewController viewController;
    
    /// <summary>
    /// OpenDialog sets this before the lookup, so it holds the requested type even when the lookup
    /// throws.
    /// </summary>
    public TutorialType currentType;
    
    public void CreateTutorialBeanDict()
    {
        // Each entry pairs a type with its picture path and close handler. Several types share
        // OnCloseTip or OnCloseMiniGame. Trash uses the "tutorial_flood" picture and SaveSea uses
        // "tutorial_turtle".
        var tutorialBeanList = new List<TutorialBean>()
        {
            new(TutorialType.WelcomeToFS21, "tutorial_welcome_to_fs21", OnCloseWelcomeToFS21),
            new(TutorialType.HowToChooseConversation, "tutorial_choose_conversation", OnCloseHowToChooseConversation),
            new(TutorialType.Emoticon, "tutorial_emoticon", OnCloseEmoticon),
            new(TutorialType.HowToMoveAndKeepItem, "tutorial_move_and_keep_item", OnCloseHowToMoveAndKeepItem),
            new(TutorialType.Goal, "tutorial_goal", OnCloseGoal),
            new(TutorialType.Contact, "tutorial_contact", OnCloseContact),
            new(TutorialType.Tip, "tutorial_tip", OnCloseTip),
            new(TutorialType.Todo, "tutorial_todo", OnCloseTip),
            new(TutorialType.Relation, "tutorial_relation", OnCloseTip),
            new(TutorialType.BusStop, "tutorial_bus_stop", OnCloseTip),
            new(TutorialType.MiniGameFood, "tutorial_minigame_food", OnCloseMiniGame),
            new(TutorialType.MiniGameFitness, "tutorial_minigame_fitness", OnCloseMiniGame),
            new(TutorialType.MiniGameFlowerShop, "tutorial_minigame_flowershop", OnCloseMiniGame),
            new(TutorialType.MiniGameGarbageFactory, "tutorial_minigame_garbage_factory", OnCloseMiniGame),
            new(TutorialType.MiniGameGreenHouse, "tutorial_minigame_greenhouse", OnCloseMiniGame),
            new(TutorialType.MiniGameGrocery, "tutorial_minigame_grocery", OnCloseMiniGame),
            new(TutorialType.MiniGameToilet, "tutorial_minigame_toilet", OnCloseMiniGame),
            new(TutorialType.MiniGameToiletTemple, "tutorial_minigame_toilet_temple", OnCloseMiniGame),
            new(TutorialType.MiniGameBacteria, "tutorial_minigame_bacteria", OnCloseMiniGame),
            new(TutorialType.MiniGameExam, "tutorial_minigame_exam", OnCloseMiniGame),
            new(TutorialType.Cockroach, "tutorial_cockroach", OnCloseTip),
            new(TutorialType.SaveSea, "tutorial_turtle", OnCloseTip),
            new(TutorialType.Plant, "tutorial_plant", OnCloseTip),
            new(TutorialType.Trash, "tutorial_flood", OnCloseTip),
        };
        
        // ToDictionary throws if the list repeats a type, so each type may appear only once.
        TutorialBeanDict = tutorialBeanList.ToDictionary(x => x.TutorialType);
    }

    private void OnCloseWelcomeToFS21()
    {
    }
    
    private void OnCloseHowToChooseConversation()
    {
    }
    
    private void OnCloseEmoticon()
    {
    }
    
    private void OnCloseHowToMoveAndKeepItem()
    {
    }
    
    private void OnCloseGoal()
    {
    }

    private void OnCloseContact()
    {
    }
    
    private void OnCloseTip()
    {
    }

    private void OnCloseMiniGame()
    {
    }

    public void OpenDialog(TutorialType tutorialType, Action extendOnCloseButton = null)
    {
        currentType = tutorialType;

        // A type that is missing from the map throws KeyNotFoundException.
        var tutorialBean = TutorialBeanDict[tutorialType];
        if (extendOnCloseButton.IsNotNull())
        {
            // The extra handler is added to a copy of the bean stored in the dictionary, so it
            // runs for this dialog only.
            tutorialBean = new TutorialBean(tutorialBean.TutorialType, tutorialBean.PicturePath, tutorialBean.OnCloseButton);
            // Using += on a delegate makes a new combined delegate, so the stored handler runs
            // first and the extra one runs after it.
            tutorialBean.OnCloseButton += extendOnCloseButton;
        }
        
        CreateViewController();
        
        viewController.Open(tutorialBean);
    }
    
    private void CreateViewController()
    {
        if (!viewController)
        {
            // The view is instantiated once under the permanent root. The prefab field is cleared
            // afterwards, so later calls only reuse this instance.
            viewController = GameObjectUtil.Instance.AddChild(Main.UIManager.permanentRoot.gameObject, viewControllerPrefab);
            viewControllerPrefab = null;
        }
    }
}
