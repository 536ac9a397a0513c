using System.Collections.Generic;

/// <summary>
/// The patches Patcher runs on an older save, oldest first.
/// </summary>
public class PatchVersionCreator
{
    /// <summary>
    /// No save needs patching yet, so the list is empty.
    /// </summary>
    public List<PatchVersion> PatchVersionList { get; private set; }

    public PatchVersionCreator()
    {
        PatchVersionList = new List<PatchVersion>();
    }
}
