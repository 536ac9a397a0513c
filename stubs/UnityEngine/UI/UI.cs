// Stand-in for UnityEngine.UI: only the component types the EazySoundManager demo names as field types.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}
