// Stand-in for the Unity engine: Shader, known by its name (nothing is drawn).
namespace UnityEngine
{
    public class Shader : Object
    {
        private Shader(string shaderName)
        {
            name = shaderName;
        }

        public static Shader Find(string name)
        {
            return new Shader(name);
        }
    }
}
