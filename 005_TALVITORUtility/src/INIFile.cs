using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TALVITOR.Utility
{
    /// <summary>
    /// INI文件读写（[节]、键=值，与Windows的配置文件格式相同，用托管代码实现）
    /// </summary>
    public class INIFile
    {
        private static readonly object lockFile = new object();

        public string path;

        public INIFile(string INIPath)
        {
            path = INIPath;
        }

        /// <summary>
        /// 写INI文件，文件或节不存在时创建
        /// </summary>
        /// <param name="Section">节</param>
        /// <param name="Key">键</param>
        /// <param name="Value">值</param>
        public void IniWriteValue(string Section, string Key, string Value)
        {
            lock (lockFile)
            {
                List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.Default)) : new List<string>();
                string line = Key + "=" + (Value ?? string.Empty);
                int sectionIndex = FindSection(lines, Section);
                if (sectionIndex < 0)
                {
                    lines.Add("[" + Section + "]");
                    lines.Add(line);
                }
                else
                {
                    // A new key goes after the last non-empty line of the section.
                    int insertIndex = sectionIndex + 1;
                    int i;
                    for (i = sectionIndex + 1; i < lines.Count && !IsSection(lines[i]); i++)
                    {
                        if (IsKey(lines[i], Key))
                        {
                            lines[i] = line;
                            break;
                        }
                        if (lines[i].Trim().Length > 0)
                        {
                            insertIndex = i + 1;
                        }
                    }
                    if (i >= lines.Count || IsSection(lines[i]))
                    {
                        lines.Insert(insertIndex, line);
                    }
                }
                // GetBytes writes no byte order mark, as the Windows profile functions do not.
                File.WriteAllBytes(path, Encoding.Default.GetBytes(string.Join("\r\n", lines.ToArray()) + "\r\n"));
            }
        }

        /// <summary>
        /// 读INI文件，文件、节或键不存在时返回空字符串
        /// </summary>
        /// <param name="Section">节</param>
        /// <param name="Key">键</param>
        /// <returns></returns>
        public string IniReadValue(string Section, string Key)
        {
            lock (lockFile)
            {
                if (!File.Exists(path))
                {
                    return string.Empty;
                }
                string[] lines = File.ReadAllLines(path, Encoding.Default);
                int sectionIndex = FindSection(lines, Section);
                if (sectionIndex < 0)
                {
                    return string.Empty;
                }
                for (int i = sectionIndex + 1; i < lines.Length && !IsSection(lines[i]); i++)
                {
                    if (IsKey(lines[i], Key))
                    {
                        return lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
                    }
                }
                return string.Empty;
            }
        }

        private static int FindSection(IList<string> lines, string section)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (IsSection(line) && string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static bool IsSection(string line)
        {
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]");
        }

        private static bool IsKey(string line, string key)
        {
            // Names are compared without case, as Windows does; comment lines start with ';'.
            int index = line.IndexOf('=');
            return index > 0 && !line.TrimStart().StartsWith(";") && string.Equals(line.Substring(0, index).Trim(), key, StringComparison.OrdinalIgnoreCase);
        }
    }
}
