/*
 * Holds one location's record fields, which are set once in the constructor and read-only from
 * outside. The availability flag is not kept on the object: each get and set goes straight to the
 * Dialogue System's Lua location table.
 */
using PixelCrushers.DialogueSystem;

public class LocationBean {
	public int          ID            { get; private set; }
	public string       Name          { get; private set; }
	public string       Description   { get; private set; }
	public string       Title         { get; private set; }
	public string       Author        { get; private set; }
	public string       Path          { get; private set; }
	public LocationType LocationType  { get; private set; }
	
	const string IS_AVAILABLE_KEY = "isAvailable";
	/// <summary>
	/// The flag is keyed by Name, so two beans with the same Name read and write one shared value.
	/// </summary>
	public bool IsAvailable {
		get { return DialogueLua.GetLocationField(Name, IS_AVAILABLE_KEY).AsBool; }
		set { DialogueLua.SetLocationField(Name, IS_AVAILABLE_KEY, value); }
	}

	public LocationBean(int iD, string name, string description, string title, string author, string path, LocationType locationType) {
		ID   = iD;
		Name = name;
		Description  = description;
		Title        = title;
		Author       = author;
		Path         = path;
		LocationType = locationType;
	}
}
