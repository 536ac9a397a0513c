// Stand-in for UnityEngine.Material and Shader: colours, floats and textures kept by property name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        public Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Texture mainTexture
        {
            get => GetTexture("_MainTex");
            set => SetTexture("_MainTex", value);
        }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : Color.white;
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(int nameID, float value) => SetFloat(Shader.IDToName(nameID), value);
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        private static readonly List<string> propertyNames = new List<string>();

        /// <summary>Every name gives a shader of that name (the same one each time).</summary>
        public static Shader Find(string name)
        {
            // Unity's Shader.Find returns null for a name that matches no shader.
            if (!shaders.TryGetValue(name, out Shader s))
            {
                s = new Shader { name = name };
                shaders[name] = s;
            }
            return s;
        }

        /// <summary>
        /// IDs here are list indices counted from 0 in order of first request, so they differ from
        /// the IDs Unity hands out.
        /// </summary>
        public static int PropertyToID(string name)
        {
            int i = propertyNames.IndexOf(name);
            if (i < 0)
            {
                propertyNames.Add(name);
                i = propertyNames.Count - 1;
            }
            return i;
        }

        internal static string IDToName(int id) => id >= 0 && id < propertyNames.Count ? propertyNames[id] : "#" + id;
    }
}
