/// <summary>
/// The Miryn-era name of JallalixButton, with the same default sound, scale and label colours.
/// </summary>
public class MirynButton : JallalixButton
{
}
