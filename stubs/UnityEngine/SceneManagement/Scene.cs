// Stand-in for UnityEngine.SceneManagement.Scene: a handle on a scene SceneManager keeps; its root objects are the live ones put in it.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneData
    {
        internal int handle;
        internal string name;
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

        public bool isLoaded => data != null && data.isLoaded;

        public GameObject[] GetRootGameObjects()
        {
            SceneData d = data;
            return d == null ? new GameObject[0] : Engine.LiveObjects().Where(g => g.transform.parent is null && g.sceneData == d).ToArray();
        }

        public override bool Equals(object other) => other is Scene s && s.data == data;

        public override int GetHashCode() => handle;

        public override string ToString() => name;
    }
}
