// Stand-in for the unqualified `Result` the game names beside `Lua.Result`: a namespace-level copy
// that any Lua.Result converts to.
namespace PixelCrushers.DialogueSystem
{
    public struct Result
    {
        public Lua.Result luaResult;

        public Result(Lua.Result result)
        {
            luaResult = result;
        }

        public bool HasReturnValue => luaResult.HasReturnValue;
        public string AsString => luaResult.AsString;

        public static implicit operator Result(Lua.Result result) => new Result(result);

        public override string ToString() => AsString;
    }
}
