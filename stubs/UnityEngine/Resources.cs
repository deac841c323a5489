// Plain engine stand-in (not Unity's code): Resources.Load finds what the host placed for a path
// (Engine.AddResource), else a text file under the Resources folder beside the program.
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] textExtensions = { ".json", ".txt", ".bytes", ".xml", ".csv" };

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (Engine.resources.TryGetValue(path, out var asset))
            {
                return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
            }
            // Only text assets come from disk here, while Unity also loads prefabs, textures and
            // other asset types.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                return null;
            }
            foreach (var extension in textExtensions)
            {
                var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing here, unlike Unity, which unloads unused assets.
            return SceneManager.Enqueue(() => { });
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
