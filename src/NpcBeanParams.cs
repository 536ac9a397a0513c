using System.Collections.Generic;

/// <summary>
/// NPC Bean params chứa data gốc
/// </summary>
public class NpcBeanParams {
    /// <summary>
    /// Holds the values read from NPC data. NpcBean copies them, and both share the same list
    /// instances.
    /// </summary>
    public NpcBeanParams(int iD, string name, string prerenderPath, NpcType npcType, List<int> favoriteItemIDs, List<int> unlikeItemIDs) {
        ID = iD;
        Name = name;
        PrerenderPath = prerenderPath;
        NpcType = npcType;
        FavoriteItemIDs = favoriteItemIDs;
        UnlikeItemIDs = unlikeItemIDs;
    }

    /// ID NPC
    public int ID { get; private set; }

    /// Tên NPC
    public string Name { get; private set; }

    /// Đường dẫn đồ thị của chân dung UI
    public string PrerenderPath { get; private set; }

    /// Loại NPC
    public NpcType NpcType { get; private set; }

    /// Danh sách các ID vật phẩm NPC thích
    public List<int> FavoriteItemIDs { get; private set; }

    /// Danh sách các ID vật phẩm NPC ghét
    public List<int> UnlikeItemIDs { get; private set; }
}
