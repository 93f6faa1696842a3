/*
 * Creates each post-processing material once per shader name and reuses it. Get either finds the
 * name in the cache or builds a material marked DontSave, so it is not saved with the scene.
 * Dispose destroys every cached material and empties the cache.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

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
            using (var enumerator = m_Materials.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var material = enumerator.Current.Value;
                    GraphicsUtils.Destroy(material);
                }
            }

            m_Materials.Clear();
        }
    }
}
