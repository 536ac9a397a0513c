/// <summary>
/// Groups a character with its wardrobe and vanity furniture; all three are set once by the
/// constructor and are read-only afterwards.
/// </summary>
public class RoomNpc
{
    public RoomNpc(CharacterBean owner, WardRobeFurnitureNpc wardRobe, VanityFurnitureNpc vanity)
    {
        Owner = owner;
        WardRobe = wardRobe;
        Vanity = vanity;
    }

    public CharacterBean Owner { get; private set; }
    public WardRobeFurnitureNpc WardRobe { get; private set; }
    public VanityFurnitureNpc Vanity { get; private set; }
}
