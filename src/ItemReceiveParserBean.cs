using System;
using UnityEngine;

/// <summary>
/// JsonUtility fills these fields by name. Missing keys leave them at zero.
/// </summary>
[Serializable]
public class ItemReceiveParserBean {
    /// ID vật phẩm
    public int itemID;

    /// Số lượng vật phẩm
    public int amount;

    /// Tỉ lệ vật phẩm
    public float percentage;
}
