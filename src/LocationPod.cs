/*
 * Indexes location beans by Name three ways: all of them, only Glyph ones and only Photo ones. The
 * filtered dictionaries hold the same bean objects as LocationDict.
 */
using System.Collections.Generic;
using System.Linq;

public class LocationPod {	
	public Dictionary<string, LocationBean> LocationDict  { get; private set; }
	/// <summary>
	/// Code in the same assembly can replace GlyphDict and PhotoDict after construction, but
	/// LocationDict cannot be replaced.
	/// </summary>
	public Dictionary<string, LocationBean> GlyphDict     { get; internal set; }
	public Dictionary<string, LocationBean> PhotoDict     { get; internal set; }
	
	public LocationPod (List<LocationBean> locationBeanList) {
		var keySelector = new System.Func<LocationBean, string>(locationBean => locationBean.Name);

		// If two beans share a Name, ToDictionary throws, so the pod is never built with a
		// location silently dropped.
		LocationDict = locationBeanList.ToDictionary(keySelector);

		GlyphDict    = locationBeanList.FindAll(location => location.LocationType == LocationType.Glyph)
		                               .ToDictionary(keySelector);
		
		PhotoDict    = locationBeanList.FindAll(location => location.LocationType == LocationType.Photo)
		                               .ToDictionary(keySelector);
	}
}
