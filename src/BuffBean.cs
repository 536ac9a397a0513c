/*
 * Describes one buff type. It loads the buff's icon from Resources, builds its description key and
 * reads the buff's value as text from the Lua constant table. The GetValueAs getters convert that
 * text on each read. Ownership comes from the linked key item.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using System.Collections.Generic;

public class BuffBean
{
    readonly string valueStr;

    public BuffBean(BuffType buffType, PermanentKeyItem specialKeyItemBean)
    {
        this.BuffType = buffType;
        SpecialKeyItemBean = specialKeyItemBean;
        // Paths and keys come from the enum name: for example, Discount gives
        // "Sprites/Buff/Discount", "buff_discount_description" and "buffDiscountValue".
        string iconPath = string.Format("Sprites/Buff/{0}", BuffType);
        BuffIcon = Resources.Load<Sprite>(iconPath);
        string descriptionKey = string.Format("buff_{0}_description", BuffType.ToString().ToLower());
        // With no format arguments, BuffDescription holds the key text itself.
        BuffDescription = string.Format(descriptionKey);
        string valueKey = string.Format("buff{0}Value", BuffType);
        Dictionary<string, Variable> constantVariableDict = Main.LuaConstantVariableManager.ConstantVariableDict;
        // When the constant is absent, valueStr stays null, and the bool, int and float getters
        // then throw.
        if (constantVariableDict.ContainsKey(valueKey))
        {
            valueStr = constantVariableDict[valueKey].InitialValue;
        }
    }

    public BuffType BuffType { get; private set; }
    public PermanentKeyItem SpecialKeyItemBean { get; private set; }
    public Sprite BuffIcon { get; private set; }    
    public string BuffDescription { get; private set; }

    public bool GetValueAsBool
    {
        get
        {
            return bool.Parse(valueStr);
        }
    }

    public int GetValueAsInt
    {
        get
        {
            return int.Parse(valueStr);
        }
    }

    public float GetValueAsFloat
    {
        get
        {
            // Parsed on every read; the constant is written with a dot, whatever the device's locale.
            return float.Parse(valueStr, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public string GetValueAsString
    {
        get
        {
            return valueStr;
        }
    }

    public bool IsHave {
        get {
            return SpecialKeyItemBean.IsHave;
        }
    }
}
