// Stand-in for PixelCrushers.DialogueSystem.DialogueLua: the Variable, Actor, Item, Location and
// Quest tables of the Lua environment, read and written from C#.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using MoonSharp.Interpreter;

namespace PixelCrushers.DialogueSystem
{
    public static class DialogueLua
    {
        /// <summary>
        /// Unlike the Dialogue System, which also keeps a Conversation table in Lua for
        /// conversation state, this stub sets up only these four tables, with Quest pointing at
        /// Item.
        /// </summary>
        private static readonly string[] TableNames = { "Variable", "Actor", "Item", "Location" };

        /// <summary>The Dialogue System's table key for a name: every character other than a letter, digit or underscore becomes an underscore.</summary>
        public static string StringToTableIndex(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            var sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                sb.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
            }
            return sb.ToString();
        }

        /// <summary>Empty tables in a new environment; Quest is the Item table under another name.</summary>
        internal static void InitializeTables(Script script)
        {
            foreach (string name in TableNames)
            {
                script.Globals[name] = new Table(script);
            }
            script.Globals["Quest"] = script.Globals.Get("Item");
            QuestLog.RegisterLuaFunctions(script);
        }

        /// <summary>Empties the four tables (Quest follows Item).</summary>
        internal static void ClearTables()
        {
            foreach (string name in TableNames)
            {
                GetTable(name).Clear();
            }
        }

        /// <summary>Puts the database's assets in the tables, leaving values already set as they are.</summary>
        public static void AddDatabase(DialogueDatabase database)
        {
            if (database == null)
            {
                return;
            }
            Table variables = GetTable("Variable");
            foreach (Variable variable in database.variables)
            {
                string key = StringToTableIndex(variable.Name);
                if (variables.RawGet(key) == null)
                {
                    Field field = Field.Lookup(variable.fields, "Initial Value");
                    variables[key] = field == null ? DynValue.NewString(string.Empty) : FieldValue(field);
                }
            }
            AddAssets("Actor", database.actors);
            AddAssets("Item", database.items);
            AddAssets("Location", database.locations);
        }

        private static void AddAssets<T>(string tableName, List<T> assets) where T : Asset
        {
            Table table = GetTable(tableName);
            foreach (T asset in assets)
            {
                Table element = GetElement(table, asset.Name);
                foreach (Field field in asset.fields)
                {
                    string key = StringToTableIndex(field.title);
                    if (element.RawGet(key) == null)
                    {
                        element[key] = FieldValue(field);
                    }
                }
            }
        }

        /// <summary>A database field as the Lua value of its type.</summary>
        internal static DynValue FieldValue(Field field)
        {
            string value = field.value ?? string.Empty;
            switch (field.type)
            {
                case FieldType.Number:
                case FieldType.Actor:
                case FieldType.Item:
                case FieldType.Location:
                    return DynValue.NewNumber(double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0);
                case FieldType.Boolean:
                    return DynValue.NewBoolean(string.Equals(value, "true", System.StringComparison.OrdinalIgnoreCase));
                default:
                    return DynValue.NewString(value);
            }
        }

        internal static Table GetTable(string tableName)
        {
            DynValue table = Lua.Environment.Globals.Get(tableName);
            if (table.Type != DataType.Table)
            {
                var created = new Table(Lua.Environment);
                Lua.Environment.Globals[tableName] = created;
                return created;
            }
            return table.Table;
        }

        private static Table GetElement(Table table, string element)
        {
            string key = StringToTableIndex(element);
            DynValue value = table.RawGet(key);
            if (value == null || value.Type != DataType.Table)
            {
                var created = new Table(Lua.Environment);
                table[key] = created;
                return created;
            }
            return value.Table;
        }

        public static Lua.Result GetVariable(string variable)
        {
            return new Lua.Result(GetTable("Variable").Get(StringToTableIndex(variable)));
        }

        public static void SetVariable(string variable, object value)
        {
            GetTable("Variable")[StringToTableIndex(variable)] = Lua.ToLua(value);
        }

        public static Lua.Result GetTableField(string tableName, string element, string field)
        {
            DynValue row = GetTable(tableName).Get(StringToTableIndex(element));
            return new Lua.Result(row.Type == DataType.Table ? row.Table.Get(StringToTableIndex(field)) : DynValue.Nil);
        }

        public static void SetTableField(string tableName, string element, string field, object value)
        {
            GetElement(GetTable(tableName), element)[StringToTableIndex(field)] = Lua.ToLua(value);
        }

        public static Lua.Result GetActorField(string actor, string field) => GetTableField("Actor", actor, field);

        public static void SetActorField(string actor, string field, object value) => SetTableField("Actor", actor, field, value);

        public static Lua.Result GetItemField(string item, string field) => GetTableField("Item", item, field);

        public static void SetItemField(string item, string field, object value) => SetTableField("Item", item, field, value);

        public static Lua.Result GetLocationField(string location, string field) => GetTableField("Location", location, field);

        public static void SetLocationField(string location, string field, object value) => SetTableField("Location", location, field, value);

        public static Lua.Result GetQuestField(string quest, string field) => GetTableField("Item", quest, field);

        public static void SetQuestField(string quest, string field, object value) => SetTableField("Item", quest, field, value);

        /// <summary>The four tables as a Lua chunk that sets every value again when run.</summary>
        internal static string SerializeTables()
        {
            var sb = new StringBuilder();
            foreach (string tableName in TableNames)
            {
                foreach (TablePair pair in GetTable(tableName).Pairs)
                {
                    string key = tableName + "[" + Literal(pair.Key) + "]";
                    if (pair.Value.Type == DataType.Table)
                    {
                        sb.Append(key).Append('=').Append(key).Append(" or {}\n");
                        foreach (TablePair field in pair.Value.Table.Pairs)
                        {
                            string value = Literal(field.Value);
                            if (value != null)
                            {
                                sb.Append(key).Append('[').Append(Literal(field.Key)).Append("]=").Append(value).Append('\n');
                            }
                        }
                    }
                    else
                    {
                        string value = Literal(pair.Value);
                        if (value != null)
                        {
                            sb.Append(key).Append('=').Append(value).Append('\n');
                        }
                    }
                }
            }
            return sb.ToString();
        }

        private static string Literal(DynValue value)
        {
            switch (value.Type)
            {
                case DataType.Boolean:
                    return value.Boolean ? "true" : "false";
                case DataType.Number:
                    return value.Number.ToString("R", CultureInfo.InvariantCulture);
                case DataType.String:
                    var sb = new StringBuilder("\"");
                    foreach (char c in value.String)
                    {
                        if (c == '"' || c == '\\')
                        {
                            sb.Append('\\').Append(c);
                        }
                        else if (c < ' ')
                        {
                            sb.Append('\\').Append(((int)c).ToString("000"));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                    }
                    return sb.Append('"').ToString();
                default:
                    return null;
            }
        }
    }
}
