/*
 * Creates one Material per shader name and caches it. Later Get calls return the same instance.
 * Dispose destroys every cached material and empties the cache.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        private Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            // Only a cache miss looks up the shader. A name that cannot be found throws an
            // ArgumentException, and nothing is cached for it.
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                if (shader == null)
                {
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));
                }

                material = new Material(shader);
                // The name keeps the text after the last slash: "A/B/Bloom" becomes "PostFX -
                // Bloom". With no slash, LastIndexOf gives -1 and the whole name is kept.
                material.name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1));
                material.hideFlags = HideFlags.DontSave;
                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in m_Materials)
            {
                GraphicsUtils.Destroy(material.Value);
            }

            // Once the cache is cleared, a later Get builds a new material instead of returning a
            // destroyed one.
            m_Materials.Clear();
        }
    }
}
