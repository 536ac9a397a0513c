/*
 * Runs character creation. Init stops the clock, hides the main UI, and wires name validation and
 * the gender toggles to the player record and the costume preview. The Create button then commits
 * the name, gender and equipment and loads the bedroom as the root scene. The gender handlers and
 * the create handler all write through the same player record, which Init captures once.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class CreateCharacterSceneController : SceneInstance<CreateCharacterSceneController>
{
    [SerializeField] private AudioClip BGM;
    [SerializeField] private UIButton CreateButton;
    [SerializeField] private PlayerCostumeBehavior playerCostumeBehavior;
    [SerializeField] private UIToggle maleButton;
    [SerializeField] private UIToggle femaleButton;
    [SerializeField] private UIInput nameInput;
    [SerializeField] private GameObject agreeIcon;
    [SerializeField] private GameObject notAgreeIcon;

    public override void Init()
    {
        Main.JallalixSoundManager.PlayMusic(BGM);
        Main.UIManager.SetActiveMainUIPanel(false);
        Main.ClockManager.IsTimeStop = true;
        Main.DayNightManager.Init(false);
        // Every typed character passes through OnValidation before it reaches the field.
        nameInput.onValidate += OnValidation;
        playerCostumeBehavior.Execute();
        // Select Gender
        var playerBean = Main.PlayerManager.Player.PlayerBean;
        EventDelegate.Add(femaleButton.onChange, () =>
        {
            playerBean.Gender = GenderType.Female;
            playerCostumeBehavior.UpdateItemSelected();
            playerCostumeBehavior.UpdatePreviewCharacterEquipment();
        });
        EventDelegate.Add(maleButton.onChange, () =>
        {
            playerBean.Gender = GenderType.Male;
            playerCostumeBehavior.UpdateItemSelected();
            playerCostumeBehavior.UpdatePreviewCharacterEquipment();
        });
        // Setting the male toggle makes male the starting gender, so the preview is built for a
        // gender before the player picks one.
        maleButton.value = true;
        EventDelegate.Add(CreateButton.onClick, () =>
        {
            // Once a character exists, further clicks do nothing, so a double click cannot commit
            // twice.
            if (playerBean.IsCreateCharacter)
                return;
            if (nameInput.value.IsNullOrEmpty())
            {
                nameInput.isSelected = true;
                return;
            }

            Main.ClockManager.IsTimeStop = false;
            playerBean.IsCreateCharacter = true;
            // The name is taken from the label's displayed text, not from the input value checked
            // above.
            playerBean.Name = nameInput.label.text;
            playerCostumeBehavior.SavePlayerEquipped();
            playerCostumeBehavior.DeleteCostumePanel();
            Main.CharacterManager.SetGenderSuffix();
            // A name that contains this text, in any letter case, also completes two opening
            // quests, turns on debug mode, sets every item amount to 99 and sets the coin total to
            // 1,000,000.
            if (playerBean.Name.ToLower().Contains("miryn2017"))
            {
                Main.QuestManager.QuestPod.QuestBeanDict["quest_welcome_to_fs"].QuestState = PixelCrushers.DialogueSystem.QuestState.Success;
                Main.QuestManager.QuestPod.QuestBeanDict["quest_sister_1"].QuestState = PixelCrushers.DialogueSystem.QuestState.Success;
                Main.DebugManager.IsDebug = true;
                Main.ItemManager.ItemPod.ItemBeanList.ForEach(item => item.Amount = 99);
                Main.PlayerManager.Player.PlayerBean.Coin = 1000000;
            }

            // The bedroom is stored as the saved scene before it loads, so the login screen later
            // resumes there.
            Main.NavigationManager.SaveScene = SceneType.PlayerBedRoom;
            LoadRootScene(SceneType.PlayerBedRoom);
        });
    }

    public void CheckInputNameEmpty()
    {
        var isNullOrEmpty = nameInput.value.IsNullOrEmpty();
        notAgreeIcon.SetActive(isNullOrEmpty);
        agreeIcon.SetActive(!isNullOrEmpty);
    }

    /// <summary>
    /// Rejects an added punctuation or whitespace character by returning the null character, and
    /// returns every other character unchanged. Letters, digits and symbols outside the class, such
    /// as '_', are accepted, so typing "a b" yields "ab".
    /// </summary>
    public char OnValidation(string text, int charIndex, char addedChar)
    {
        var punctuationRegex = new Regex("[!'#$%&()*+,./:;<=>?@''^`{|}~\\[\\]-]");
        var whitespaceRegex = new Regex(@"\s");
        if (punctuationRegex.IsMatch(char.ToString(addedChar)) || whitespaceRegex.IsMatch(char.ToString(addedChar)))
            return '\0';
        return addedChar;
    }
}
