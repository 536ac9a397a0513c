// Stand-in for the Dialogue System's Lua observers (LuaWatchFrequency, LuaWatchItem,
// LuaChangedDelegate): an expression re-evaluated at a chosen moment, its handler called on change.
namespace PixelCrushers.DialogueSystem
{
    public enum LuaWatchFrequency
    {
        EveryUpdate,
        EveryDialogueEntry,
        EndOfConversation
    }

    public delegate void LuaChangedDelegate(LuaWatchItem luaWatchItem, Lua.Result newValue);

    public class LuaWatchItem
    {
        public string luaExpression;
        public LuaWatchFrequency frequency;
        public LuaChangedDelegate luaChanged;
        private string currentValue;

        /// <summary>Remembers the expression's value now; the handler runs only when it later differs.</summary>
        public LuaWatchItem(string luaExpression, LuaWatchFrequency frequency, LuaChangedDelegate luaChanged)
        {
            this.luaExpression = luaExpression;
            this.frequency = frequency;
            this.luaChanged = luaChanged;
            currentValue = Lua.Run("return " + luaExpression).AsString;
        }

        public void Check()
        {
            Lua.Result result = Lua.Run("return " + luaExpression);
            if (result.AsString != currentValue)
            {
                currentValue = result.AsString;
                luaChanged?.Invoke(this, result);
            }
        }
    }
}
