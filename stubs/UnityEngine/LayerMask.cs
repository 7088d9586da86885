// Stand-in for the Unity engine: LayerMask and the fixed table of layer names.
namespace UnityEngine
{
    public struct LayerMask
    {
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "TransparentFX": return 1;
                case "Ignore Raycast": return 2;
                case "Water": return 4;
                case "UI": return 5;
                case "MyUI": return 8;
                default: return -1;
            }
        }
    }
}
