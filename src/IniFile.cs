using System;
using System.Collections.Generic;
using System.IO;

namespace Eastern_Front_Launcher
{
    /// <summary>
    /// Reads and writes "key=value" lines under "[section]" headers. Section and key names match
    /// regardless of case, as the Windows INI functions do.
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// Returns the trimmed value, or "" when the file, the section or the key is missing.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path)) return "";

            string[] lines = File.ReadAllLines(path);
            int index = FindKey(lines, Section, Key);
            if (index < 0) return "";
            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Replaces the key's value, or adds the key (and the section when it is missing). The
        /// rest of the file stays as it is.
        /// </summary>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = new List<string>();
            if (File.Exists(path)) lines.AddRange(File.ReadAllLines(path));

            int index = FindKey(lines.ToArray(), Section, Key);
            if (index >= 0)
            {
                lines[index] = Key + "=" + Value;
            }
            else
            {
                int sectionIndex = lines.FindIndex(line => IsSection(line, Section));
                if (sectionIndex < 0)
                {
                    lines.Add("[" + Section + "]");
                    sectionIndex = lines.Count - 1;
                }
                lines.Insert(sectionIndex + 1, Key + "=" + Value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        private static bool IsSection(string line, string Section)
        {
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]") && String.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
        }

        // The line index of the key under the section, or -1.
        private static int FindKey(string[] lines, string Section, string Key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = IsSection(line, Section);
                }
                else if (inSection && line.Contains("=") && String.Equals(line.Substring(0, line.IndexOf('=')).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
