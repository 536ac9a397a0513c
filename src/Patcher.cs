/*
 * Runs one-time data patches against a version string kept in a Dialogue System Lua variable.
 * RunPatch seeds 0.0.1 when the variable reads "nil". It then runs, in list order, the action of
 * every PatchVersion from PatchVersionCreator that is newer than the stored version, and finally
 * stores this build's version.
 */
using PixelCrushers.DialogueSystem;

public class Patcher
{
    public const string VERSION_KEY = "version";
    
    private string CurrentVersion
    {
        get => DialogueLua.GetVariable(VERSION_KEY).AsString;
        set => DialogueLua.SetVariable(VERSION_KEY, value);
    }

    public int CurrentVersionNumber => BuildUtil.GetConvertIntAppVersion(CurrentVersion);

    public void RunPatch()
    {
        if (CurrentVersion == "nil")
        {
            CurrentVersion = "0.0.1";
        }
        
        PatchVersionCreator patchVersionCreator = new PatchVersionCreator();
        patchVersionCreator.PatchVersionList.ForEach(patchVersion =>
        {
            patchVersion.CheckToPatch(CurrentVersionNumber);
        });
        
        // Storing the build version afterwards means the next run only patches versions above this
        // build.
        CurrentVersion = MirynConstants.BUNDLE_VERSION;
    }
}

public class PatchVersion
{
    public PatchVersion(string version, System.Action action = null)
    {
        Version = version;
        if (action != null)
        {
            Action = action;
        }
    }

    public string Version { get; private set; }
    public System.Action Action { get; private set; }
    
    public int VersionNumber => BuildUtil.GetConvertIntAppVersion(Version);

    public void CheckToPatch(int currentVersion)
    {
        bool isNeedToPatch = IsNeedToPatch(currentVersion);
        if (isNeedToPatch && Action != null)
        {
            Action.Invoke();
        }
    }

    private bool IsNeedToPatch(int currentVersion)
    {
        // The comparison is strict, so a patch equal to the stored version is skipped.
        return currentVersion < VersionNumber;
    }
}
