using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Catalog of every quest bean, with a lookup by name and the list of daily quests.
/// </summary>
public class QuestPod
{
    public QuestPod(List<QuestBean> questBeanList)
    {
        // Sorted by ID like the item and NPC pods; ToDictionary throws if two quests share a name.
        QuestBeanList = questBeanList.OrderBy(questBean => questBean.ID).ToList();
        QuestBeanDict = QuestBeanList.ToDictionary(questBean => questBean.Name);
        TypeDailyQuestBeanList = QuestBeanList.FindAll(questBean => questBean.QuestType == QuestType.Daily);
    }

    public List<QuestBean> QuestBeanList { get; private set; }
    public Dictionary<string, QuestBean> QuestBeanDict { get; private set; }
    public List<QuestBean> TypeDailyQuestBeanList { get; private set; }
}
