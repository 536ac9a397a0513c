// Stand-in for UnityEngine.SceneManagement.Scene: a handle on a scene SceneManager keeps; its root objects are the live ones put in it.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
        internal int buildIndex;
        internal bool isLoaded;
    }

    public struct Scene
    {
        internal readonly SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public int handle => data?.handle ?? 0;

        public string name => data?.name;

        public string path => data == null ? null : "Assets/Scenes/" + data.name + ".unity";

        public int buildIndex => data?.buildIndex ?? -1;

        public bool isLoaded => data != null && data.isLoaded;

        public int rootCount => GetRootGameObjects().Length;

        public bool IsValid() => data != null;

        public GameObject[] GetRootGameObjects()
        {
            SceneData d = data;
            return d == null ? new GameObject[0] : Engine.LiveObjects().Where(g => g.transform.parent is null && g.sceneData == d).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.data == b.data;

        public static bool operator !=(Scene a, Scene b) => a.data != b.data;

        public override bool Equals(object other) => other is Scene s && s.data == data;

        public override int GetHashCode() => handle;

        public override string ToString() => name;
    }
}
