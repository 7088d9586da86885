// Stand-in for the Unity engine: TextMesh, a text component in the 3D world.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [SerializeField] private string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }
}
