/*
 * Caches one post-processing material per shader name. Get builds the material on first request
 * and returns the same instance afterwards. Dispose destroys all of them and empties the cache, so
 * later requests build new ones.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        #region State
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }
        #endregion

        #region Public functions
        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // An unknown shader name throws instead of caching anything.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name uses the text after the last slash: "Hidden/Post FX/Bloom" becomes
                // "PostFX - Bloom", and with no slash the whole name is kept. DontSave keeps the
                // material out of saved scenes.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in m_Materials)
                GraphicsUtils.Destroy(material.Value);

            m_Materials.Clear();
        }
        #endregion
    }
}
