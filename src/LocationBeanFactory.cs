/*
 * Builds a LocationBean from a Dialogue System Location by indexing its fields by title and
 * reading five of them.
 */
using System.Linq;
using PixelCrushers.DialogueSystem;

public static class LocationBeanFactory {
	public static LocationBean Create(Location location) {
		// ToDictionary throws if two fields share a title. Each indexer below throws if its exact,
		// case-sensitive title is absent.
		var fieldDict      = location.fields.ToDictionary(field => field.title);
		var description    = fieldDict["Description"].value;
		var title          = fieldDict["title"].value;
		var author         = fieldDict["author"].value;
		var path           = fieldDict["path"].value;
		var locationTypeStr = fieldDict["locationType"].value;

		// The type is stored as numeric text, for example "2" becomes 2. Non-numeric text makes
		// int.Parse throw.
		int locationTypeInt = int.Parse(locationTypeStr);
		LocationType locationType = EnumUtil.ConvertToEnum<LocationType>(locationTypeInt);

		return new LocationBean( location.id, location.Name, description, title, author, path, locationType);
	}
}
