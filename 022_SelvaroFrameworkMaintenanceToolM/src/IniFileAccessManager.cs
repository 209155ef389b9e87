using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary
{
    /// <summary>
    /// Reads and writes one INI file ("[section]" lines, "key=value" lines, ';' comments) as the
    /// Windows profile functions do: every call reads the file again, a missing file, section or key
    /// gives the default, and a write adds the section or key when it is not there yet. The text is in
    /// the system's default encoding.
    /// </summary>
    public class IniFileAccessManager
    {
        /// <summary>
        /// Path as given; every call reads or writes it again, so changes by other writers show up
        /// on the next call.
        /// </summary>
        private readonly string _fileName;

        public IniFileAccessManager(string fileName)
        {
            _fileName = fileName;
        }

        /// <summary>
        /// Section and key match ignoring case, and the first matching key wins. The value is
        /// everything after the first '=', trimmed: "key = a=b " gives "a=b".
        /// </summary>
        public string GetString(string section, string key, string defaultString)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, section, key);
            if (index < 0)
            {
                return defaultString;
            }
            string line = lines[index];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// Integer style and invariant culture: "12" reads 12, while "12.5", "1,000" or a number
        /// past int range gives the default.
        /// </summary>
        public int GetNumber(string section, string key, int defaultNumber)
        {
            int value;
            string text = GetString(section, key, null);
            // A key present with an empty value also gives the default, since "" does not parse.
            return (text != null && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value)) ? value : defaultNumber;
        }

        /// <summary>
        /// Invariant culture, so the decimal mark is always '.'; "1,5" gives the default.
        /// </summary>
        public double GetRealValue(string section, string key, double defaultValue)
        {
            double value;
            string text = GetString(section, key, null);
            return (text != null && double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value)) ? value : defaultValue;
        }

        /// <summary>
        /// Rewrites the whole file. It returns false only on IO or access errors; other exceptions
        /// reach the caller. Other lines are kept as they were.
        /// </summary>
        public bool SetString(string section, string key, string keyValue)
        {
            try
            {
                List<string> lines = ReadLines();
                int index = FindKey(lines, section, key);
                if (index >= 0)
                {
                    // The line is rebuilt from the caller's key, so its spacing, its case and
                    // anything after the value are replaced.
                    lines[index] = key + "=" + keyValue;
                }
                else
                {
                    int sectionIndex = FindSection(lines, section);
                    if (sectionIndex < 0)
                    {
                        // A missing section goes at the end of the file, with no blank line before
                        // it.
                        lines.Add("[" + section + "]");
                        lines.Add(key + "=" + keyValue);
                    }
                    else
                    {
                        int end = sectionIndex + 1;
                        while (end < lines.Count && !IsSection(lines[end]))
                        {
                            end++;
                        }
                        // After the section's last entry, before any blank lines that close it.
                        while (end > sectionIndex + 1 && lines[end - 1].Trim().Length == 0)
                        {
                            end--;
                        }
                        lines.Insert(end, key + "=" + keyValue);
                    }
                }
                // Same encoding as ReadLines, so a read after a write gives the same text.
                File.WriteAllLines(_fileName, lines.ToArray(), Encoding.Default);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        public bool SetNumber(string section, string key, int keyValue)
        {
            return SetString(section, key, keyValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A missing file reads as no lines, so getters give defaults and a setter creates the
        /// file.
        /// </summary>
        private List<string> ReadLines()
        {
            return File.Exists(_fileName) ? new List<string>(File.ReadAllLines(_fileName, Encoding.Default)) : new List<string>();
        }

        private static bool IsSection(string line)
        {
            string trimmed = line.Trim();
            // Only a whole trimmed line in brackets is a header; "[a] ;x" is not.
            return trimmed.StartsWith("[") && trimmed.EndsWith("]");
        }

        private static int FindSection(List<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                // Trim('[', ']') strips every leading and trailing bracket, so "[[a]]" matches
                // section "a".
                if (IsSection(lines[i]) && string.Equals(lines[i].Trim().Trim('[', ']').Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static int FindKey(List<string> lines, string section, string key)
        {
            int sectionIndex = FindSection(lines, section);
            if (sectionIndex < 0)
            {
                return -1;
            }
            // Only the first section of a given name is searched, up to the next header.
            for (int i = sectionIndex + 1; i < lines.Count && !IsSection(lines[i]); i++)
            {
                string line = lines[i].TrimStart();
                int eq = line.IndexOf('=');
                // eq > 0 skips lines that start with '='. A ';' line is a comment even when it
                // holds '='.
                if (!line.StartsWith(";") && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
