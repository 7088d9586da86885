// Stand-in for the Unity engine: Texture2D (art is loaded as blank placeholders).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        internal Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }
    }
}
