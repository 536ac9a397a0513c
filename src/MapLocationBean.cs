using UnityEngine;

/// <summary>
/// Where an NPC stands: a scene name ("" for a spot outside any schedule, "-" for no map) and the
/// pose it is placed with.
/// </summary>
public class MapLocationBean
{
    public MapLocationBean(string location, Vector3 position, Quaternion rotation)
    {
        Location = location;
        Position = position;
        Rotation = rotation;
    }

    public string Location { get; private set; }
    public Vector3 Position { get; private set; }
    public Quaternion Rotation { get; private set; }
}
