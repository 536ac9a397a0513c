// Stand-in for PixelCrushers.DialogueSystem.QuestState: quest states as flags, kept in Lua as
// "unassigned", "active", "success", "failure" or "abandoned".
using System;

namespace PixelCrushers.DialogueSystem
{
    [Flags]
    public enum QuestState
    {
        Unassigned = 1,
        Active = 2,
        Success = 4,
        Failure = 8,
        Abandoned = 16
    }
}
