using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;

namespace BrasaTec.Common.FileIO
{
    /// <summary>
    /// Writes "key=value" lines into "[section]" blocks of an INI file, in managed code so it runs
    /// where kernel32's profile calls are missing. Section and key match ignoring case; every other
    /// line is kept as it stands.
    /// </summary>
    public static class IniStatic
    {
        public static void IniWriteValue<T>(string section, string key, T value, string iniPath)
        {
            IniWriteValue(section, key, Convert.ToString(value, CultureInfo.InvariantCulture), iniPath);
        }

        /// <summary>
        /// Creates the file and the section when missing and replaces the key's value in place.
        /// Other processes may write the same file at once, so the file is held locked while it is
        /// rewritten and a sharing conflict is retried for a few seconds.
        /// </summary>
        public static void IniWriteValue(string section, string key, string value, string iniPath)
        {
            for (var retry = 0; ; retry++)
            {
                try
                {
                    using (var stream = new FileStream(iniPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                    {
                        stream.Lock(0, long.MaxValue);
                        var lines = new List<string>();
                        var reader = new StreamReader(stream, new UTF8Encoding(false), true, 4096);
                        for (string line; (line = reader.ReadLine()) != null;)
                            lines.Add(line);

                        SetValue(lines, section, key, value);

                        stream.SetLength(0);
                        var writer = new StreamWriter(stream, new UTF8Encoding(false));
                        foreach (var line in lines)
                            writer.WriteLine(line);
                        writer.Flush();
                    }
                    return;
                }
                catch (IOException) when (retry < 100)
                {
                    Thread.Sleep(50);
                }
            }
        }

        static void SetValue(List<string> lines, string section, string key, string value)
        {
            var entry = key + "=" + value;
            var insertAt = -1;
            for (var i = 0; i < lines.Count; i++)
            {
                var trimmed = lines[i].Trim();
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                {
                    if (insertAt >= 0)
                        break;
                    if (string.Equals(trimmed.Substring(1, trimmed.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase))
                        insertAt = i + 1;
                    continue;
                }
                if (insertAt < 0)
                    continue;

                var equals = lines[i].IndexOf('=');
                if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    lines[i] = entry;
                    return;
                }
                if (trimmed.Length > 0)
                    insertAt = i + 1;
            }

            if (insertAt < 0)
            {
                lines.Add("[" + section + "]");
                lines.Add(entry);
            }
            else
            {
                lines.Insert(insertAt, entry);
            }
        }
    }
}
