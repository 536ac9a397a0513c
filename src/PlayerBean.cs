/*
 * Exposes the player's name, energy, coin, gender and character-created flag as properties stored
 * in Dialogue System Lua variables rather than fields, so dialogue scripts and this code read and
 * write the same values.
 */
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class PlayerBean : CharacterBean
{
    private const string MAX_ENERGY_KEY = "maxEnergy";
    private const string ENERGY_KEY = "energy";
    private const string COIN_KEY = "coin";
    private const string GENDER_KEY = "gender";
    private const string CREATE_CHARACTER_KEY = "isCreateCharacter";
    private const string NAME_KEY = "name";
    
    
    /// <summary>
    /// The name given here goes to CharacterBean's constructor; the Name property below reads the
    /// Lua variable instead.
    /// </summary>
    public PlayerBean(string name) : base(name)
    {
    }

    public string Name
    {
        get => DialogueLua.GetVariable(NAME_KEY).AsString;
        set => DialogueLua.SetVariable(NAME_KEY,value);
    }

    public int MaxEnergy
    {
        get => DialogueLua.GetVariable(MAX_ENERGY_KEY).AsInt;
        set => DialogueLua.SetVariable(MAX_ENERGY_KEY, value);
    }

    public int Energy
    {
        get => DialogueLua.GetVariable(ENERGY_KEY).AsInt;
        set
        {
            // Clamps against the current MaxEnergy. With MaxEnergy 100, setting 130 stores 100 and
            // setting -5 stores 0. Lowering MaxEnergy later does not reclamp the stored energy.
            DialogueLua.SetVariable(ENERGY_KEY, Mathf.Clamp(value, 0, MaxEnergy));
        }
    }

    public int Coin
    {
        get => DialogueLua.GetVariable(COIN_KEY).AsInt;
        set => DialogueLua.SetVariable(COIN_KEY, value);
    }

    public GenderType Gender
    {
        get
        {
            // The setter stores the enum's integer value, and it is turned back into GenderType
            // here.
            var genderIndex = DialogueLua.GetVariable(GENDER_KEY).AsInt;
            return EnumUtil.ConvertToEnum<GenderType>(genderIndex);
        }
        set => DialogueLua.SetVariable(GENDER_KEY, (int) value);
    }
    
    public bool IsCreateCharacter
    {
        get => DialogueLua.GetVariable(CREATE_CHARACTER_KEY).AsBool;
        set => DialogueLua.SetVariable(CREATE_CHARACTER_KEY, value);
    }
}
