using System.Collections.Generic;
using System.Linq;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Builds quest beans from the Dialogue System's quest records, reading fields by their title.
/// </summary>
public static class QuestPodFactory
{
    /// <summary>
    /// One bean per quest record, in list order; the key items resolve each quest's clear list.
    /// </summary>
    public static QuestPod Create(List<Item> questItemList, List<KeyItemBean> keyItemBeanList)
    {
        var questBeanList = questItemList.Select(item => CreateQuestBean(item, keyItemBeanList)).ToList();
        return new QuestPod(questBeanList);
    }

    static QuestBean CreateQuestBean(Item item, List<KeyItemBean> keyItemBeanList)
    {
        // npc, questType and friendPointCondition are required, so a missing one throws
        // KeyNotFoundException; Description, timeLimit and requireKeyItemsToClear are optional.
        Dictionary<string, Field> fieldDict = item.fields.ToDictionary(field => field.title);
        int npcID = int.Parse(fieldDict["npc"].value);
        var questType = (QuestType)int.Parse(fieldDict["questType"].value);
        int friendPointCondition = int.Parse(fieldDict["friendPointCondition"].value);
        string description = GetStringValueWithDefault(fieldDict, "Description", string.Empty);
        int timeLimitHour = int.Parse(GetStringValueWithDefault(fieldDict, "timeLimit", "0"));
        var requireKeyItemToClearList = GetRequireKeyItemToClearList(GetStringValueWithDefault(fieldDict, "requireKeyItemsToClear", string.Empty), keyItemBeanList);

        return new QuestBean(item.id, item.Name, description, questType, npcID, friendPointCondition, timeLimitHour, requireKeyItemToClearList);
    }

    static string GetStringValueWithDefault(Dictionary<string, Field> fieldDict, string title, string defaultValue)
    {
        return fieldDict.ContainsKey(title) && fieldDict[title].value.IsNotNullOrEmpty() ? fieldDict[title].value : defaultValue;
    }

    /// <summary>
    /// The text is "keyItemName:amount" entries separated by commas, for example
    /// "tool_item_a:3,tool_item_b:1". An unknown key item name throws.
    /// </summary>
    static List<RequireKeyItemToClearBean> GetRequireKeyItemToClearList(string text, List<KeyItemBean> keyItemBeanList)
    {
        return text.Split(',')
                   .Where(entry => entry.Trim().IsNotNullOrEmpty())
                   .Select(entry =>
                   {
                       string[] parts = entry.Split(':');
                       string keyItemName = parts[0].Trim();
                       KeyItemBean keyItemBean = keyItemBeanList.First(keyItem => keyItem.Name == keyItemName);
                       return new RequireKeyItemToClearBean(keyItemBean, int.Parse(parts[1].Trim()));
                   })
                   .ToList();
    }
}
