using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace assistant
{
    /// <summary>
    /// A profile file in the manner of Windows' GetPrivateProfileString and
    /// WritePrivateProfileString: "[section]" lines followed by "key=value" lines, names compared
    /// without regard to case, in the system's default encoding. It holds option.ini and the
    /// account .stc files.
    /// </summary>
    public class IniFile
    {
        private string path;

        public IniFile(string path)
        {
            this.path = path;
        }

        public string Read(string section, string key)
        {
            return Read(section, key, "");
        }

        /// <summary>
        /// A missing file, section or key reads as def.
        /// </summary>
        public string Read(string section, string key, string def)
        {
            List<string> lines = ReadLines();
            int line = FindKey(lines, FindSection(lines, section), key);
            if (line < 0) return def;
            return lines[line].Substring(lines[line].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Creates the file, section or key where missing. A null value removes the key, and a
        /// null key removes the whole section.
        /// </summary>
        public void Write(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int start = FindSection(lines, section);
            if (key == null || value == null)
            {
                if (start < 0) return;
                if (key == null) lines.RemoveRange(start, SectionEnd(lines, start) - start);
                else
                {
                    int line = FindKey(lines, start, key);
                    if (line < 0) return;
                    lines.RemoveAt(line);
                }
            }
            else
            {
                if (start < 0)
                {
                    lines.Add("[" + section + "]");
                    start = lines.Count - 1;
                }
                int line = FindKey(lines, start, key);
                if (line >= 0) lines[line] = key + "=" + value;
                else
                {
                    // After the section's last non-blank line, so a blank line before the next
                    // section stays where it is.
                    int end = SectionEnd(lines, start);
                    while (end > start + 1 && lines[end - 1].Trim() == "") end--;
                    lines.Insert(end, key + "=" + value);
                }
            }
            File.WriteAllLines(path, lines.ToArray(), Encoding.Default);
        }

        private List<string> ReadLines()
        {
            if (!File.Exists(path)) return new List<string>();
            return new List<string>(File.ReadAllLines(path, Encoding.Default));
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]")
                    && string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Index of the line after the section's last line: the next section header or the end.
        /// </summary>
        private static int SectionEnd(List<string> lines, int start)
        {
            int i = start + 1;
            while (i < lines.Count && !lines[i].Trim().StartsWith("[")) i++;
            return i;
        }

        private static int FindKey(List<string> lines, int start, string key)
        {
            if (start < 0) return -1;
            int end = SectionEnd(lines, start);
            for (int i = start + 1; i < end; i++)
            {
                int pos = lines[i].IndexOf('=');
                if (pos > 0 && string.Equals(lines[i].Substring(0, pos).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
