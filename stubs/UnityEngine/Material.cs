// Stand-in for the Unity engine: Material, a texture and named colours.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        internal Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Texture mainTexture { get; set; }

        /// <summary>
        /// Colours are only stored by name in this stub. Nothing reads them back or draws with
        /// them, unlike a Unity material, whose colours reach the shader.
        /// </summary>
        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }
    }
}
