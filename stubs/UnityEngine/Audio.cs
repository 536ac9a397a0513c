// Stand-in for UnityEngine.AudioClip: a clip has a name and length.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; 0 for a blank clip.</summary>
        public float length { get; set; }
    }
}
