using System;
using System.IO;
namespace HarvestAndTrustee
{
    /// <summary>
    /// Reads key=value settings from an ini file in managed code, since kernel32's
    /// GetPrivateProfileString does not exist under Mono.
    /// </summary>
    public class IniFile
    {
        private string path;
        public IniFile(string path)
        {
            this.path = path;
        }
        /// <summary>
        /// Returns the value of key under [section], or "" when the file, the section or the key is
        /// missing. Names match without regard to case, as in Windows ini files.
        /// </summary>
        public string Read(string key, string section)
        {
            if (!File.Exists(path))
            {
                return "";
            }
            string current = null;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return "";
        }
    }
}
