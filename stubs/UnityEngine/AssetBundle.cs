// Stand-in for the Unity engine: AssetBundle; a bundle file's content comes back as one TextAsset, its mainAsset.
using System.IO;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private Object m_MainAsset;

        internal AssetBundle(string bundleName, byte[] data)
        {
            name = bundleName;
            m_MainAsset = new TextAsset(data);
            m_MainAsset.name = bundleName;
        }

        public Object mainAsset
        {
            get { return m_MainAsset; }
        }

        // Null when there is no such file.
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            return new AssetBundle(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path));
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && m_MainAsset != null)
            {
                m_MainAsset.destroyed = true;
            }
            m_MainAsset = null;
            destroyed = true;
        }
    }
}
