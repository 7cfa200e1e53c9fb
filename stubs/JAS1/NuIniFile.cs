// Stand-in for NuDotNet.NuIniFile (closed library): reads an ini file, lists and renames its
// sections and writes it back, keeping every other line as it was.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NuDotNet
{
    public class NuIniFile
    {
        private string m_Path;
        private List<string> m_Lines = new List<string>();

        public void Open(string path)
        {
            m_Path = path;
        }

        public void Load()
        {
            m_Lines = new List<string>(File.ReadAllLines(m_Path, Encoding.Default));
        }

        public string[] GetSections()
        {
            List<string> sections = new List<string>();
            foreach (string line in m_Lines)
            {
                string name = SectionName(line);
                if (name != null) sections.Add(name);
            }
            return sections.ToArray();
        }

        public bool ModifySection(string oldName, string newName)
        {
            for (int i = 0; i < m_Lines.Count; i++)
            {
                if (SectionName(m_Lines[i]) == oldName)
                {
                    m_Lines[i] = "[" + newName + "]";
                    return true;
                }
            }
            return false;
        }

        /// <summary>Value of a key in a section, or "" (used by the JAS1 client for Host/Port).</summary>
        public string GetValue(string section, string key)
        {
            string current = null;
            foreach (string line in m_Lines)
            {
                string name = SectionName(line);
                if (name != null) { current = name; continue; }
                int eq = line.IndexOf('=');
                if (current != null && eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(eq + 1).Trim();
            }
            return "";
        }

        public void Save()
        {
            File.WriteAllLines(m_Path, m_Lines.ToArray(), Encoding.Default);
        }

        public void Close()
        {
            m_Lines = new List<string>();
        }

        private static string SectionName(string line)
        {
            string t = line.Trim();
            if (t.Length >= 2 && t[0] == '[' && t[t.Length - 1] == ']') return t.Substring(1, t.Length - 2).Trim();
            return null;
        }
    }
}
