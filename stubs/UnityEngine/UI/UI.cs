// Stand-in for UnityEngine.UI: only the component types the EazySoundManager demo names as field types.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
    }

    public class Text : Behaviour
    {
    }
}
