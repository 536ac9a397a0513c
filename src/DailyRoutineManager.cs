/*
 * Builds day-interval clock actions for NPCs and quests and registers them with the shared clock
 * manager. RegisterClockManager gathers four lazily built sequences. They are one action per NPC
 * that increments its no-interaction day count, one per NPC that zeroes its daily gift friend
 * points, one per daily quest that returns Success quests to Unassigned, and one per quest-giving
 * NPC that offers a quest. The offering action marks the chosen quest Abandoned, the state this
 * code treats as offered, and records an offered normal quest in the NPC's AssignQuestName.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;
using System.Linq;

using ClockSubscriber = System.Action<System.DateTime, System.DateTime>;

/// <summary>
/// จัดการ clock ตัวกลาง ให้ quest, npc
/// </summary>
public class DailyRoutineManager : MonoBehaviour
{
    public void RegisterClockManager(NpcPod npcPod, QuestPod questPod)
    {
        IEnumerable<ActionClockBean> increaseNpcDayActionClockBeans = GetIncreaseDayNoInteractActionClockBeans(npcPod.NpcBeanList);
        IEnumerable<ActionClockBean> resetNpcSendGiftFriendPointActionClockBeans = GetResetSendGiftFriendPointAtDayActionClockBeans(npcPod.NpcBeanList);

        IEnumerable<ActionClockBean> resetDailyQuestActionClockBeans = GetResetDailyQuestStateActionClockBeans(questPod.TypeDailyQuestBeanList);
        IEnumerable<ActionClockBean> assignQuestActionClockBeans = GetAssignQuestActionClockBean(questPod.QuestBeanList, npcPod.NpcBeanList);

        // Concat order is the order in which the beans are added to the clock.
        IEnumerable<ActionClockBean> actionClockBeans = increaseNpcDayActionClockBeans
                                                       .Concat(resetNpcSendGiftFriendPointActionClockBeans)
                                                       .Concat(resetDailyQuestActionClockBeans)
                                                       .Concat(assignQuestActionClockBeans);

        // ToList runs the lazy Select chains once, so each bean is created and added exactly once.
        actionClockBeans.ToList().ForEach(Main.ClockManager.AddActionClock);
    }

    private IEnumerable<ActionClockBean> GetIncreaseDayNoInteractActionClockBeans(IEnumerable<NpcBean> npcBeans)
    {
        return npcBeans.Select(npcBean =>
        {
            ClockSubscriber action = (currentTime, oldTime) =>
            {
                npcBean.IncreaseDayNoInteract();
            };

            return new ActionClockBean(action, TimeIntervalType.Day, false, false);
        });
    }

    private IEnumerable<ActionClockBean> GetResetSendGiftFriendPointAtDayActionClockBeans(IEnumerable<NpcBean> npcBeans)
    {
        return npcBeans.Select(npcBean =>
        {
            ClockSubscriber action = (currentTime, oldTime) =>
            {
                npcBean.SendGiftFriendPointAtDay = 0;
            };

            return new ActionClockBean(action, TimeIntervalType.Day, false, false);
        });
    }

    private IEnumerable<ActionClockBean> GetResetDailyQuestStateActionClockBeans(IEnumerable<QuestBean> dailyQuests)
    {
        return dailyQuests.Select(questBean =>
        {
            ClockSubscriber action = (currentTime, oldTime) =>
            {
                // Only Success quests are recycled; Active or Abandoned daily quests keep their
                // state across the day.
                if (questBean.QuestState == QuestState.Success)
                    questBean.QuestState = QuestState.Unassigned;
            };
            return new ActionClockBean(action, TimeIntervalType.Day, false, false);
        });
    }

    private IEnumerable<ActionClockBean> GetAssignQuestActionClockBean(IEnumerable<QuestBean> questBeans, IEnumerable<NpcBean> npcBeans)
    {
        // Quests named "quest_welcome_to_fs" or containing "greeting" never get an offering
        // action. Sorting by FriendPointCondition ascending before grouping keeps each group in
        // that order, so later FirstOrDefault picks try the lowest threshold first.
        return questBeans.Where(q => q.Name != "quest_welcome_to_fs" && !q.Name.Contains("greeting"))
                         .OrderBy(q => q.FriendPointCondition)
                         .GroupBy(q => q.NpcID, (key, grp) => new { npcID = key, questBeans = grp })
                         .Select(grp =>
                         {
                             // Single throws if no NPC, or more than one, has the group's NpcID.
                             NpcBean npcBean = npcBeans.Single(npc => npc.ID == grp.npcID);

                             IEnumerable<QuestBean> questBeansFromNpc = grp.questBeans;

                             // Quests of other types stay in the group and still count in the
                             // Active/Abandoned check, but they are never offered.
                             IEnumerable<QuestBean> normalQuestFromNpc = questBeansFromNpc.Where(q => q.QuestType == QuestType.Quest);
                             IEnumerable<QuestBean> dailyQuestFromNpc = questBeansFromNpc.Where(q => q.QuestType == QuestType.Daily);

                             ClockSubscriber getAssignedQuestActionClockBeanAction = GetAssignedQuestAction(npcBean, questBeansFromNpc, normalQuestFromNpc, dailyQuestFromNpc);

                             return new ActionClockBean(getAssignedQuestActionClockBeanAction, TimeIntervalType.Day, false, false);
                         });
    }

    private ClockSubscriber GetAssignedQuestAction(NpcBean npcBean, IEnumerable<QuestBean> groupQuestBeans, IEnumerable<QuestBean> quests, IEnumerable<QuestBean> dailyQuests)
    {
        return (currentTime, oldTime) =>
        {
            // A group counts as busy when any of its quests, of any type, is Active or Abandoned;
            // a busy group gets no new offer.
            bool noActiveQuestInQuestGroup = !groupQuestBeans.Any(q => q.QuestState == QuestState.Active);
            bool noAbandonedQuestInQuestGroup = !groupQuestBeans.Any(q => q.QuestState == QuestState.Abandoned);

            bool noQuestStateChangedInQuestGroup = noActiveQuestInQuestGroup && noAbandonedQuestInQuestGroup;

            // Cleared each day and filled again below only while a normal quest is Abandoned.
            npcBean.AssignQuestName = null;

            // Computed even for busy groups, but only used when the group is free.
            QuestBean questToAssign = GetQuestToAssign(npcBean, quests);

            if (noQuestStateChangedInQuestGroup)
            {
                // Normal quests win over daily ones; a random daily quest is tried only when no
                // normal quest qualifies. Example: with FriendPoint 30 and normal conditions 10
                // (Success), 20 (Unassigned) and 50 (Unassigned), the quest with condition 20 is
                // chosen.
                QuestBean dailyQuestToAssign = questToAssign ?? GetDailyQuestToAssigne(npcBean, dailyQuests);
                if (dailyQuestToAssign.IsNotNull())
                {
                    dailyQuestToAssign.QuestState = QuestState.Abandoned;
                    // This action only ever sets HasQuest to true.
                    npcBean.HasQuest = true;
                    // Updated so the name lookup below sees today's offer without scanning the
                    // group again.
                    noAbandonedQuestInQuestGroup = false;
                }
            }

            // Only normal quests set AssignQuestName: the one offered, on this day or an earlier one
            // while it is still Abandoned.
            QuestBean offeredQuest = quests.FirstOrDefault(q => q.QuestState == QuestState.Abandoned);
            if (!noAbandonedQuestInQuestGroup && offeredQuest != null)
            {
                npcBean.AssignQuestName = offeredQuest.Name;
            }
        };
    }

    private QuestBean GetQuestToAssign(NpcBean npcBean, IEnumerable<QuestBean> quests)
    {
        // Relies on the ascending FriendPointCondition order set before grouping, so the lowest
        // qualifying threshold is returned.
        return quests.FirstOrDefault(q =>
        {
            var isQuestUnassigned = q.QuestState == QuestState.Unassigned;
            var isEnoughCondition = npcBean.FriendPoint >= q.FriendPointCondition;

            return isQuestUnassigned && isEnoughCondition;
        });
    }

    private QuestBean GetDailyQuestToAssigne(NpcBean npcBean, IEnumerable<QuestBean> dailyQuests)
    {
        // Lazy filter; Count and ElementAt each enumerate it again.
        IEnumerable<QuestBean> availableDailyQuests = dailyQuests.Where(dq => npcBean.FriendPoint >= dq.FriendPointCondition);
        int totalDailyQuest = availableDailyQuests.Count();

        bool hasDailyQuest = totalDailyQuest > 0;

        // Integer Random.Range excludes the upper bound, so with 3 eligible quests the index is 0,
        // 1 or 2. With none, the index is not used.
        int randomIndex = Random.Range(0, totalDailyQuest);

        return hasDailyQuest ? availableDailyQuests.ElementAt(randomIndex) : null;
    }
}
