/*
 * Keeps per-object collection states for cockroaches, turtles, trash and pots as Dialogue System
 * Lua variables. Each variable is named by a key prefix plus a 1-based index, such as
 * "trashCollect2". Start passes every configured cockroach, turtle and trash index through its
 * getter so each variable exists, then registers a daily clock action. Each day that action clears
 * all cockroach, turtle and trash states and marks up to two random cockroaches and two random
 * trash items as Spawn. Pot variables are only created on first read; they are neither pre-created
 * at Start nor reset daily.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;

/// <summary>
/// Manage สภาพของจำนวน เควส โดยอ้างอิงวันจากนาฬิกาภายในเกม
/// </summary>
public class ConserveManager : MonoBehaviour
{
    #region FIELD

    /// <summary>
    /// ชื่อ key ของตัวแปรจำนวนแมลงสาบ
    /// </summary>
    const string COCKROACH_COLLECT_KEY = "cockRoachCollect";
    /// <summary>
    /// ชื่อ key ของตัวแปรจำนวนเต่า
    /// </summary>
    const string TURTLE_COLLECT_KEY = "turtleCollect";
    /// <summary>
    /// ชื่อ key ของตัวแปรจำนวนขยะ
    /// </summary>
    const string TRASH_COLLECT_KEY = "trashCollect";
    /// <summary>
    /// ชื่อ key ของตัวแปรจำนวนกระถาง
    /// </summary>
    const string POT_COLLECT_KEY = "potCollect";

    /// <summary>
    /// number of instance spawn
    /// </summary>
    const int NUM_CONFIRM_SPAWN = 2;

    /// <summary>
    /// จำนวนแมลงสาบทั้งหมดในเกม
    /// </summary>
    [SerializeField]
    int numTotalCockRoachCollect;
    /// <summary>
    /// จำนวนเต่าทั้งหมดในเกม
    /// </summary>
    [SerializeField]
    int numTotalTurtleCollect;
    /// <summary>
    /// จำนวนขยะทั้งหมดในเกม
    /// </summary>
    [SerializeField]
    int numTotalTrashCollect;

    #endregion

    /// <summary>
    /// Calls each getter for indices 1 through the configured totals only for its side effect of
    /// creating missing variables with a default; the returned states are discarded. A total of
    /// zero or less skips that kind.
    /// </summary>
    public void Start()
    {
        for (int indexCockRoach = 1; indexCockRoach <= numTotalCockRoachCollect; indexCockRoach++)
            GetCockRoachCollect(indexCockRoach);

        for (int indexTurtle = 1; indexTurtle <= numTotalTurtleCollect; indexTurtle++)
            GetTurtleCollect(indexTurtle);

        for (int indexTrash = 1; indexTrash <= numTotalTrashCollect; indexTrash++)
            GetTrashCollect(indexTrash);

        // Adds the daily reset action to the shared clock; each call of Start adds another one.
        RegisterDayClock();
    }

    /// <summary>
    /// ดึงสถานะการเก็บแมลงของแมลงแต่ละตัวในวันนี้ ถ้าหากไม่มีตัวแปรเก็บสถานะนี้ไว้ในระบบ ตัวจัดการเควสจะสร้างตัวแปรสถานะให้โดยใส่ค่าเริ่มต้นให้เป็น ( = 0)
    /// </summary>
    /// <param name="numberCockRoach"> หมายเลขของแมลงสาบที่ต้องการดึงสถานะเก็บแมลงของมันในวันนี้ </param>
    /// <returns>
    /// สถานะการเก็บของแมลงสาบ(numberCockRoach)ตัวนี้ เป็น ConserveType
    /// </returns>
    public ConserveType GetCockRoachCollect(int numberCockRoach)
    {
        // The key is the prefix joined with the number, so number 3 reads "cockRoachCollect3".
        Lua.Result result = DialogueLua.GetVariable(COCKROACH_COLLECT_KEY + numberCockRoach);
        // A missing variable is given 0 so this and later reads find an integer; an existing value
        // is left untouched.
        if (!result.HasReturnValue)
            DialogueLua.SetVariable(COCKROACH_COLLECT_KEY + numberCockRoach, 0);

        // Reads again instead of using result, because result holds no value when the default was
        // just written.
        int currentCockRoachConserveInState = DialogueLua.GetVariable(COCKROACH_COLLECT_KEY + numberCockRoach).AsInt;
        // The stored integer is mapped by the ConvertToEnum extension; SetCockRoachCollect stores
        // the enum's integer value, so the two round-trip.
        return currentCockRoachConserveInState.ConvertToEnum<ConserveType>();
    }

    /// <summary>
    /// เซ็ทสถานะเก็บแมลงของแมลงสาบ(numberCockRoach)
    /// </summary>
    /// <param name="numberCockRoach"> หมายเลขของแมลงสาบที่ต้องการเซ็ทสถานะเก็บแมลง </param>
    /// <param name="value">
    /// สถานะการเก็บที่ต้องการเซ็ท เป็น ConserveType
    /// </param>
    public void SetCockRoachCollect(int numberCockRoach, ConserveType value)
    {
        // Writes the enum as its integer, the form GetCockRoachCollect reads back with AsInt. The
        // index is not range-checked, so any number gets its own variable.
        DialogueLua.SetVariable(COCKROACH_COLLECT_KEY + numberCockRoach, (int)value);
    }

    /// <summary>
    /// ดึงสถานะการเก็บของเต่าของเต่าแต่ละตัว ถ้าหากไม่มีตัวแปรเก็บสถานะนี้ไว้ในระบบ ตัวจัดการเควสจะสร้างตัวแปรสถานะให้โดยใส่ค่าเริ่มต้นให้เป็น false
    /// </summary>
    /// <param name="numberTurtle"> หมายเลขของเต่าที่ต้องการดึงสถานะเก็บของเต่าตัวนั้น</param>
    /// <returns>
    /// สถานะการเก็บของเต่าตัว(numberTurtle)นี้
    /// </returns>
    public bool GetTurtleCollect(int numberTurtle)
    {
        // Same create-if-missing pattern as the cockroach getter, but turtle states are plain
        // booleans defaulting to false.
        Lua.Result result = DialogueLua.GetVariable(TURTLE_COLLECT_KEY + numberTurtle);
        if (!result.HasReturnValue)
            DialogueLua.SetVariable(TURTLE_COLLECT_KEY + numberTurtle, false);

        // Read again after the default may have been written, so a new variable returns false.
        return DialogueLua.GetVariable(TURTLE_COLLECT_KEY + numberTurtle).AsBool;
    }

    /// <summary>
    /// เซ็ทสถานะเก็บของเต่า(numberTurtle)
    /// </summary>
    /// <param name="numberTurtle"> หมายเลขของเต่าที่ต้องการเซ็ทสถานะ </param>
    /// <param name="value">
    /// สถานะการเก็บที่ต้องการเซ็ท
    /// </param>
    public void SetTurtleCollect(int numberTurtle, bool value)
    {
        // Writes the boolean directly; the daily reset sets every configured turtle index back to
        // false.
        DialogueLua.SetVariable(TURTLE_COLLECT_KEY + numberTurtle, value);
    }

    /// <summary>
    /// ดึงสถานะการเก็บขยะวันนี้ ถ้าหากไม่มีตัวแปรเก็บสถานะนี้ไว้ในระบบ ตัวจัดการเควสจะสร้างตัวแปรสถานะให้โดยใส่ค่าเริ่มต้นให้เป็น ( = 0)
    /// </summary>
    /// <param name="numberTrash"> หมายเลขของขยะที่ต้องการดึงสถานะเก็บของขยะตัวนั้น</param>
    /// <returns>
    /// สถานะการเก็บของขยะตัว(numberTrash)นี้ เป็น ConserveType
    /// </returns>
    public ConserveType GetTrashCollect(int numberTrash)
    {
        // Trash uses the same integer-backed ConserveType storage as cockroaches, under the
        // "trashCollect" prefix.
        Lua.Result result = DialogueLua.GetVariable(TRASH_COLLECT_KEY + numberTrash);
        if (!result.HasReturnValue)
            DialogueLua.SetVariable(TRASH_COLLECT_KEY + numberTrash, 0);

        int currentTrashConserveInState = DialogueLua.GetVariable(TRASH_COLLECT_KEY + numberTrash).AsInt;

        // Maps back the integer that SetTrashCollect's cast wrote, or the 0 default.
        return currentTrashConserveInState.ConvertToEnum<ConserveType>();
    }

    /// <summary>
    /// เซ็ทสถานะเก็บของขยะ(numberTrash)
    /// </summary>
    /// <param name="numberTrash"> หมายเลขของขยะที่ต้องการเซ็ทสถานะ </param>
    /// <param name="value">
    /// สถานะการเก็บที่ต้องการเซ็ท เป็น ConserveType
    /// </param>
    public void SetTrashCollect(int numberTrash, ConserveType value)
    {
        DialogueLua.SetVariable(TRASH_COLLECT_KEY + numberTrash, (int)value);
    }

    /// <summary>
    /// Pot states are booleans with a false default, like turtles, but there is no configured pot
    /// total, so nothing here creates a pot variable until a caller asks for that number.
    /// </summary>
    public bool GetPotCollect(int numberPot)
    {
        Lua.Result result = DialogueLua.GetVariable(POT_COLLECT_KEY + numberPot);
        if (!result.HasReturnValue)
            DialogueLua.SetVariable(POT_COLLECT_KEY + numberPot, false);

        return DialogueLua.GetVariable(POT_COLLECT_KEY + numberPot).AsBool;
    }

    /// <summary>
    /// A pot state stays as written across days, since the daily action never touches pot keys.
    /// </summary>
    public void SetPotCollect(int numberPot, bool value)
    {
        DialogueLua.SetVariable(POT_COLLECT_KEY + numberPot, value);
    }

    /// <summary>
    /// Builds the daily action and registers it with the global clock manager under
    /// TimeIntervalType.Day.
    /// </summary>
    void RegisterDayClock()
    {
        // The clock passes its current and old times. Neither is read here.
        System.Action<System.DateTime, System.DateTime> setAllConserve = (currentTime, oldTime) =>
        {
            // Clears every configured state first so the previous day's Spawn marks and
            // collections do not carry over.
            for (int indexCockRoach = 1; indexCockRoach <= numTotalCockRoachCollect; indexCockRoach++)
                SetCockRoachCollect(indexCockRoach, ConserveType.NotCollect);

            for (int indexTurtle = 1; indexTurtle <= numTotalTurtleCollect; indexTurtle++)
                SetTurtleCollect(indexTurtle, false);

            for (int indexTrash = 1; indexTrash <= numTotalTrashCollect; indexTrash++)
                SetTrashCollect(indexTrash, ConserveType.NotCollect);

            // NUM_CONFIRM_SPAWN draws per kind; the draws are independent, so the same index can
            // come up twice and then only one object is marked.
            for (int index = 1; index <= NUM_CONFIRM_SPAWN; index++)
            {
                // Unity's integer Random.Range excludes its upper bound, so adding 1 gives 1 to
                // total; with a total of 5 the result is 1 to 5.
                int roachNo = UnityEngine.Random.Range(1, numTotalCockRoachCollect + 1);
                SetCockRoachCollect(roachNo, ConserveType.Spawn);
            }

            // Trash gets the same number of independent draws as cockroaches, over 1 to
            // numTotalTrashCollect.
            for (int index = 1; index <= NUM_CONFIRM_SPAWN; index++)
            {
                int trashNo = UnityEngine.Random.Range(1, numTotalTrashCollect + 1);
                SetTrashCollect(trashNo, ConserveType.Spawn);
            }
        };

        var manageConserveEveryDay = new ActionClockBean(setAllConserve, TimeIntervalType.Day, false, false);
        // Turtles are reset above but never marked as spawned by this action.
        Main.ClockManager.AddActionClock(manageConserveEveryDay);
    }
}
