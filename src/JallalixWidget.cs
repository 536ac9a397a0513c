/// <summary>
/// Subclass of UIWidget with no added behaviour; GestureDetector sizes its collider to it.
/// </summary>
public class JallalixWidget : UIWidget
{
}
