/*
 * Caches game-wide tuning constants read from Dialogue System variables. SetConstantVariable
 * indexes the list by name and parses eight named entries into typed fields, which the read-only
 * properties expose. Main calls it first in its setup chain, passing the master database's
 * variables. Until then every number reads 0, and the dictionary and the equipment-set string are
 * null.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public class LuaConstantVariableManager : MonoBehaviour
{
    private Dictionary<string, Variable> constantVariableDict;
    private int maxEnergy;
    private string defaultEquipmentSet;
    private int maxSendGiftFriendPointPerDay;
    private int defaultSendGiftFriendPoint;
    private int favoriteSendGiftFriendPoint;
    private int unlikeSendGiftFriendPoint;
    private int playGameFriendPoint;
    private float playGameSkipTime;

    public Dictionary<string, Variable> ConstantVariableDict => constantVariableDict;
    public int MaxEnergy => maxEnergy;
    public string DefaultEquipmentSet => defaultEquipmentSet;
    public int MaxSendGiftFriendPointPerDay => maxSendGiftFriendPointPerDay;
    public int DefaultSendGiftFriendPoint => defaultSendGiftFriendPoint;
    public int FavoriteSendGiftFriendPoint => favoriteSendGiftFriendPoint;
    public int UnlikeSendGiftFriendPoint => unlikeSendGiftFriendPoint;
    public int PlayGameFriendPoint => playGameFriendPoint;
    public float PlayGameSkipTime => playGameSkipTime;

    public void SetConstantVariable(List<Variable> variables)
    {
        // ToDictionary throws if two variables share a Name, and each lookup below throws
        // KeyNotFoundException if its name is missing. Every variable name must therefore be
        // unique, and all eight must be present. Each call replaces the whole dictionary.
        constantVariableDict = variables.ToDictionary(v => v.Name);
        // int.Parse uses the current culture and float.Parse the invariant one, since the database
        // writes decimals with a dot; each throws on text that does not parse.
        maxEnergy = int.Parse(ConstantVariableDict["maxEnergy"].InitialValue);
        // Kept as raw text, unlike the other constants.
        defaultEquipmentSet = ConstantVariableDict["defaultEquipmentSet"].InitialValue;
        maxSendGiftFriendPointPerDay = int.Parse(ConstantVariableDict["maxSendGiftFriendPointPerDay"].InitialValue);
        defaultSendGiftFriendPoint = int.Parse(ConstantVariableDict["defaultSendGiftFriendPoint"].InitialValue);
        favoriteSendGiftFriendPoint = int.Parse(ConstantVariableDict["favoriteSendGiftFriendPoint"].InitialValue);
        unlikeSendGiftFriendPoint = int.Parse(ConstantVariableDict["unlikeSendGiftFriendPoint"].InitialValue);
        playGameFriendPoint = int.Parse(ConstantVariableDict["playGameFriendPoint"].InitialValue);
        // For example, an InitialValue of "2.5" gives 2.5f whatever the device's culture.
        playGameSkipTime = float.Parse(ConstantVariableDict["playGameSkipTime"].InitialValue, CultureInfo.InvariantCulture);
    }
}
