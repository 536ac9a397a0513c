/// <summary>
/// An item drop that adds no behaviour beyond ItemDropController.
/// </summary>
public class GlyphController : ItemDropController
{
}
