/// <summary>
/// PlayerPrefs set-up, run first when the game loads.
/// </summary>
public static class PlayerPrefsUtil
{
    /// <summary>
    /// The game keeps its saved state in the Dialogue System's save data, and no PlayerPrefs key
    /// needs a default, so there is nothing to prepare.
    /// </summary>
    public static void Init()
    {
    }
}
