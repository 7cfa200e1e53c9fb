using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FIXOMS.util
{
    /// <summary>
    /// The kernel32 private-profile read that IniFile makes, done in managed code for Mono (Linux
    /// has no kernel32): the same file, sections and keys, names matched without regard to case,
    /// values trimmed and freed of enclosing quotes, the result cut to the buffer size.
    /// </summary>
    public class PrivateProfile
    {
        public static int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder result, int size, string fileName)
        {
            string value = defaultValue ?? "";
            string current = null;
            if (File.Exists(fileName))
            {
                foreach (string line in File.ReadAllLines(fileName, Encoding.Default))
                {
                    string t = line.Trim();
                    if (t.StartsWith("[") && t.EndsWith("]"))
                    {
                        current = t.Substring(1, t.Length - 2).Trim();
                        continue;
                    }
                    int eq = t.IndexOf('=');
                    if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                        && string.Equals(t.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        value = t.Substring(eq + 1).Trim();
                        if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                            value = value.Substring(1, value.Length - 2);
                        break;
                    }
                }
            }
            if (value.Length > size - 1) value = value.Substring(0, Math.Max(size - 1, 0));
            result.Length = 0;
            result.Append(value);
            return value.Length;
        }
    }
}
