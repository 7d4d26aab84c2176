using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PELDEBEX.Client.Language
{
    /// <summary>
    /// The client's strings in the chosen language, read from the plain file Strings/&lt;language&gt;.txt beside
    /// the program: one "key=value" a line. A key without a string stands for itself.
    /// </summary>
    public static class LanguageService
    {
        private static string s_language = "en";
        private static Dictionary<string, string> s_strings;

        public static event EventHandler<string> LanguageChanged;

        public static string Folder => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strings");

        /// <summary>The languages that have a strings file.</summary>
        public static IEnumerable<string> Languages =>
            Directory.GetFiles(Folder, "*.txt").Select(Path.GetFileNameWithoutExtension).OrderBy(l => l);

        public static string Language
        {
            get => s_language;
            set
            {
                s_language = value;
                s_strings = null;
                LanguageChanged?.Invoke(null, value);
            }
        }

        public static string GetString(ResourceNo resourceNo, params object[] args)
        {
            return GetString(resourceNo.ToString(), args);
        }

        public static string GetString(string key, params object[] args)
        {
            Dictionary<string, string> strings = s_strings ?? (s_strings = File.ReadAllLines(
                    Path.Combine(Folder, s_language + ".txt"))
                .Where(l => l.Contains('='))
                .ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)));
            string value = strings.TryGetValue(key, out string s) ? s : key;
            return args.Length == 0 ? value : string.Format(value, args);
        }
    }
}
