// Stand-in for PixelCrushers.DialogueSystem.LuaTrigger: OnUse runs its Lua code, then refreshes
// the quest trackers.
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public class LuaTrigger : MonoBehaviour
    {
        public string luaCode;

        public void OnUse()
        {
            Lua.Run(luaCode);
            DialogueManager.SendUpdateTracker();
        }
    }
}
