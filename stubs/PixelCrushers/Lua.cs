// Stand-in for PixelCrushers.DialogueSystem.Lua: one real Lua environment (MoonSharp) holding the
// Dialogue System's tables and the C# functions registered for scripts.
using System;
using System.Reflection;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Platforms;
using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
    public static class Lua
    {
        private static Script environment;

        /// <summary>The MoonSharp script made on first use; dropped by Reset.</summary>
        public static Script Environment
        {
            get
            {
                if (environment == null)
                {
                    NotUnity();
                    environment = new Script();
                    DialogueLua.InitializeTables(environment);
                }
                return environment;
            }
        }

        /// <summary>
        /// MoonSharp takes any UnityEngine type as a sign it runs inside Unity and then looks for
        /// Unity's own assembly to load scripts from; tell it before its first script that it does not.
        /// </summary>
        private static void NotUnity()
        {
            const BindingFlags Flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            Type detector = typeof(PlatformAutoDetector);
            detector.GetMethod("AutoDetectPlatformFlags", Flags)?.Invoke(null, null);
            detector.GetProperty("IsRunningOnUnity", Flags)?.SetValue(null, false);
        }

        /// <summary>The value a Lua expression or chunk gave back.</summary>
        public struct Result
        {
            public DynValue luaValue;

            public Result(DynValue value)
            {
                luaValue = value;
            }

            public bool HasReturnValue => luaValue != null && !luaValue.IsNil() && luaValue.IsNotVoid();

            public string AsString
            {
                get
                {
                    if (!HasReturnValue)
                    {
                        return "nil";
                    }
                    switch (luaValue.Type)
                    {
                        case DataType.String: return luaValue.String;
                        case DataType.Boolean: return luaValue.Boolean ? "true" : "false";
                        case DataType.Number: return luaValue.CastToString();
                        default: return luaValue.ToPrintString();
                    }
                }
            }

            public float AsFloat
            {
                get
                {
                    if (!HasReturnValue)
                    {
                        return 0;
                    }
                    if (luaValue.Type == DataType.Number)
                    {
                        return (float)luaValue.Number;
                    }
                    return float.TryParse(AsString, System.Globalization.NumberStyles.Float,
                        System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : 0;
                }
            }

            public int AsInt => (int)AsFloat;

            public bool AsBool
            {
                get
                {
                    if (!HasReturnValue)
                    {
                        return false;
                    }
                    if (luaValue.Type == DataType.Boolean)
                    {
                        return luaValue.Boolean;
                    }
                    return luaValue.Type == DataType.String && string.Equals(luaValue.String, "true", StringComparison.OrdinalIgnoreCase);
                }
            }

            public override string ToString() => AsString;
        }

        private static readonly Result NoResult = new Result(null);

        /// <summary>Runs a chunk; errors are logged, as the Dialogue System does, and give no result.</summary>
        public static Result Run(string luaCode, bool debug = false, bool allowExceptions = false)
        {
            // The debug argument is ignored in this stub, while the Dialogue System logs the Lua
            // code to the console when it is true.
            if (string.IsNullOrWhiteSpace(luaCode))
            {
                return NoResult;
            }
            try
            {
                return new Result(Environment.DoString(luaCode).ToScalar());
            }
            catch (Exception e)
            {
                if (allowExceptions)
                {
                    throw;
                }
                Exception inner = e;
                while (inner.InnerException != null)
                {
                    inner = inner.InnerException;
                }
                Debug.LogError("Dialogue System: Lua code '" + luaCode + "' threw exception '" + inner.Message + "'\n" + inner);
                return NoResult;
            }
        }

        /// <summary>True when the condition is empty or evaluates to a true value.</summary>
        public static bool IsTrue(string luaCondition, bool debug = false, bool allowExceptions = false)
        {
            if (string.IsNullOrWhiteSpace(luaCondition))
            {
                return true;
            }
            Result result = Run("return " + luaCondition, debug, allowExceptions);
            return result.HasReturnValue && result.luaValue.CastToBool();
        }

        /// <summary>Makes the method callable from Lua under that name; Lua numbers arrive as the parameter's numeric type.</summary>
        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            // The Dialogue System's default Lua interpreter hands Lua numbers to registered
            // methods as double, so their number parameters must be declared double. This stub
            // instead converts each argument to the parameter's own type, so a method taking int
            // or float also works here.
            ParameterInfo[] parameters = method.GetParameters();
            Environment.Globals[functionName] = DynValue.NewCallback((context, args) =>
            {
                var values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    values[i] = ToClr(i < args.Count ? args[i] : DynValue.Nil, parameters[i].ParameterType);
                }
                object returned;
                try
                {
                    returned = method.Invoke(method.IsStatic ? null : target, values);
                }
                catch (TargetInvocationException e)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
                return method.ReturnType == typeof(void) ? DynValue.Void : ToLua(returned);
            }, functionName);
        }

        public static void UnregisterFunction(string functionName)
        {
            Environment.Globals.Remove(functionName);
        }

        /// <summary>Drops the whole environment (tables and registered functions); the next use starts a new one.</summary>
        public static void Reset()
        {
            environment = null;
        }

        internal static DynValue ToLua(object value)
        {
            switch (value)
            {
                case null: return DynValue.Nil;
                case DynValue d: return d;
                case bool b: return DynValue.NewBoolean(b);
                case string s: return DynValue.NewString(s);
                case Enum e: return DynValue.NewNumber(Convert.ToDouble(e));
                case IConvertible c when value.GetType().IsPrimitive || value is decimal:
                    return DynValue.NewNumber(c.ToDouble(System.Globalization.CultureInfo.InvariantCulture));
                default: return DynValue.FromObject(Environment, value);
            }
        }

        private static object ToClr(DynValue value, Type type)
        {
            if (type == typeof(string))
            {
                return value.IsNil() ? null : value.Type == DataType.String ? value.String : new Result(value).AsString;
            }
            if (type == typeof(bool))
            {
                return value.Type == DataType.String ? new Result(value).AsBool : value.CastToBool();
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                double number = value.CastToNumber() ?? 0;
                return type == typeof(int) ? (int)number : Convert.ChangeType(number, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (type == typeof(DynValue))
            {
                return value;
            }
            return value.IsNil() ? null : value.ToObject(type);
        }
    }
}
