using UnityEngine;

public enum TabletButtonType {
    /// <summary>
    /// Implicitly numbered from 0; reordering changes any serialized values.
    /// </summary>
    Todo,
    Map,
    Message,
    Column,
    Photo,
    Contact,
    News
}
