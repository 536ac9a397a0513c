// Stand-in for the JSONObject asset: parses JSON text for real (through Newtonsoft.Json) into a small tree.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// A parsed JSON value. Objects and arrays keep their children in <see cref="list"/> (objects also their
/// names in <see cref="keys"/>, same order); numbers are in <see cref="n"/> and <see cref="i"/>, strings
/// in <see cref="str"/>, booleans in <see cref="b"/>. Empty text gives a NULL value.
/// </summary>
public class JSONObject
{
    public enum Type
    {
        NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL
    }

    public Type type;
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public string str;
    public float n;
    public long i;
    public bool b;

    public JSONObject(string text) : this(string.IsNullOrWhiteSpace(text) ? JValue.CreateNull() : JToken.Parse(text))
    {
    }

    private JSONObject(JToken token)
    {
        switch (token.Type)
        {
            case JTokenType.Object:
                type = Type.OBJECT;
                foreach (var property in ((JObject)token).Properties())
                {
                    keys.Add(property.Name);
                    list.Add(new JSONObject(property.Value));
                }
                break;
            case JTokenType.Array:
                type = Type.ARRAY;
                foreach (var item in (JArray)token)
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JTokenType.Integer:
            case JTokenType.Float:
                type = Type.NUMBER;
                n = token.Value<float>();
                i = token.Type == JTokenType.Integer ? token.Value<long>() : (long)n;
                break;
            case JTokenType.Boolean:
                type = Type.BOOL;
                b = token.Value<bool>();
                break;
            case JTokenType.Null:
            case JTokenType.Undefined:
                type = Type.NULL;
                break;
            default:
                type = Type.STRING;
                str = token.ToString();
                break;
        }
    }

    /// <summary>
    /// The named field of an object, or null when there is none.
    /// </summary>
    public JSONObject GetField(string name)
    {
        var index = keys.IndexOf(name);
        return index >= 0 ? list[index] : null;
    }
}
