// Stand-in for the Unity engine: Resources.Load from <Engine.ResourcesPath>/<path>.txt (view files, text, blank art and sound).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        private static readonly string[] imageFolders = { "Textures", "Texture", "Icon", "Atlas" };
        private static readonly string[] soundFolders = { "Musics", "Sounds", "Audio" };
        // Particle effect art: a blank prefab that the code may add and show.
        private static readonly string[] effectFolders = { "WSParticleEffect" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Prefabs/** and Cartoon/** (the animation prefabs) are view files (prefab templates); other text is a TextAsset. An image or a sound (by the asked
        // type, or by the path's first folder) is a blank placeholder, and so is particle effect art (a blank prefab).
        // Otherwise a missing file gives null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            Type type = systemTypeInstance ?? typeof(Object);
            path = path.Replace('\\', '/').Trim('/');
            string kind = Kind(path, type);
            string key = (kind ?? "file") + ":" + path.ToLowerInvariant();
            Object found;
            if (cache.TryGetValue(key, out found) && found != null)
            {
                return type.IsInstanceOfType(found) ? found : null;
            }
            string shortName = path.Substring(path.LastIndexOf('/') + 1);
            // Images, sounds and effect art are made without looking for any file, so here these
            // loads never give null for a missing asset, unlike Unity; every image is a blank 64
            // by 64 texture.
            if (kind == "image")
            {
                found = new Texture2D(64, 64);
            }
            else if (kind == "sound")
            {
                found = new AudioClip();
            }
            else if (kind == "effect")
            {
                found = new GameObject(shortName, true);
            }
            else
            {
                // Only a .txt file is looked for, while Unity also makes text assets from other
                // extensions such as .json or .bytes.
                string file = FindFile(path + ".txt");
                if (file == null)
                {
                    return null;
                }
                if (path.StartsWith("Prefabs/", StringComparison.OrdinalIgnoreCase) || path.StartsWith("Cartoon/", StringComparison.OrdinalIgnoreCase) || type == typeof(GameObject))
                {
                    found = ViewFile.Parse(File.ReadAllText(file), path);
                }
                else
                {
                    found = new TextAsset(File.ReadAllBytes(file));
                }
            }
            if (found == null)
            {
                return null;
            }
            found.name = shortName;
            cache[key] = found;
            return type.IsInstanceOfType(found) ? found : null;
        }

        /// <summary>
        /// Only removes the object from this cache, so a later Load builds a new one; Unity also
        /// releases the asset's loaded data.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
            Forget(assetToUnload);
        }

        internal static void Forget(Object asset)
        {
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> p in cache)
            {
                if ((object)p.Value == asset)
                {
                    keys.Add(p.Key);
                }
            }
            foreach (string k in keys)
            {
                cache.Remove(k);
            }
        }

        internal static void ClearCache()
        {
            cache.Clear();
        }

        private static string Kind(string path, Type type)
        {
            if (typeof(Texture).IsAssignableFrom(type))
            {
                return "image";
            }
            if (typeof(AudioClip).IsAssignableFrom(type))
            {
                return "sound";
            }
            if (type != typeof(Object))
            {
                return null;
            }
            string first = path.IndexOf('/') < 0 ? string.Empty : path.Substring(0, path.IndexOf('/'));
            foreach (string f in imageFolders)
            {
                if (string.Equals(first, f, StringComparison.OrdinalIgnoreCase))
                {
                    return "image";
                }
            }
            foreach (string f in soundFolders)
            {
                if (string.Equals(first, f, StringComparison.OrdinalIgnoreCase))
                {
                    return "sound";
                }
            }
            foreach (string f in effectFolders)
            {
                if (string.Equals(first, f, StringComparison.OrdinalIgnoreCase))
                {
                    return "effect";
                }
            }
            return null;
        }

        // The file under the Resources folder, matching names without regard to case as Unity does.
        private static string FindFile(string relative)
        {
            string root = Engine.ResourcesPath;
            string exact = Path.Combine(root, relative);
            if (File.Exists(exact))
            {
                return exact;
            }
            string dir = root;
            string[] parts = relative.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                if (!Directory.Exists(dir))
                {
                    return null;
                }
                bool last = i == parts.Length - 1;
                string match = null;
                IEnumerable<string> entries = last ? Directory.EnumerateFiles(dir) : Directory.EnumerateDirectories(dir);
                foreach (string e in entries)
                {
                    if (string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase))
                    {
                        match = e;
                        break;
                    }
                }
                if (match == null)
                {
                    return null;
                }
                dir = match;
            }
            return dir;
        }
    }
}
