// Stand-in for Unity's Resources and TextAsset (UnityEngine is not rebuilt here): Load answers the
// text of the file of that name, of any extension, under the Resources folder beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public class TextAsset
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : TextAsset
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, path + ".*") : new string[0];
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) as T;
        }
    }
}
