/*
 * Provides stateless extension helpers for gzip compression, culture-independent conversion, size
 * and memory strings, hashing, null-tolerant case-insensitive string tests, enums, paths, quiet
 * file I/O, file-version comparison and XML loading. There are no fields, so calls can come in any
 * order. The internal layering is short: SizeStringToMLong chains SizeStringToLong into
 * SizeLongToLong, FileContentsAsBytes reuses ToBytes, and LoadXmlFile and LoadXmlBase64 both end
 * in LoadXmlStream, which probes the XML declaration before the real parse. Methods marked 'No
 * exceptions' turn failures into null, false or an out message, while many others let framework
 * exceptions through.
 */
namespace BrasaTec.Common.Extension
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// Holds only static methods and no static fields, so no call leaves state behind for the next
    /// one.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Wraps the array in a MemoryStream positioned at 0 and defers to the Stream overload, so
        /// the whole array is compressed.
        /// </summary>
        public static byte[] DoGzip(this byte[] data)
        {
            using (var msi = new MemoryStream(data))
            {
                return msi.DoGzip();
            }
        }

        /// <summary>
        /// Compresses from the stream's current position to its end, so bytes before that position
        /// are left out; the result is a complete gzip payload that DoUnGzip can expand.
        /// </summary>
        public static byte[] DoGzip(this Stream msi)
        {
            using (var mso = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray, because disposal writes the last
                // compressed block and the gzip trailer; reading mso earlier would give truncated
                // data. Disposal also closes mso, and MemoryStream.ToArray still works on a closed
                // stream.
                using (var gs = new GZipStream(mso, CompressionMode.Compress))
                {
                    msi.CopyTo(gs);
                    gs.Flush();
                }

                return mso.ToArray();
            }
        }

        /// <summary>
        /// Uses the same wrapping as DoGzip(byte[]); bytes that are not valid gzip make the
        /// decompressor throw instead of giving an empty result.
        /// </summary>
        public static byte[] DoUnGzip(this byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            {
                return msi.DoUnGzip();
            }
        }

        /// <summary>
        /// Decompresses from the current position. Disposing the GZipStream also closes msi, so a
        /// caller's stream can't be read or repositioned after this returns.
        /// </summary>
        public static byte[] DoUnGzip(this Stream msi)
        {
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }

                return mso.ToArray();
            }
        }

        /// <summary>
        /// Looks up the converter for the static type T, not the runtime type of value, and formats
        /// without culture, so 1.5 gives "1.5" on every machine.
        /// </summary>
        public static string ConvertToInvariantString<T>(this T value)
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            return converter.ConvertToInvariantString(value);
        }

        /// <summary>
        /// Reverses ConvertToInvariantString by casting the converter's result to T; text the
        /// converter can't parse raises the converter's exception here.
        /// </summary>
        public static T ConvertFromInvariantString<T>(this string value)
        {
            var converter = TypeDescriptor.GetConverter(typeof(T));
            return (T)converter.ConvertFromInvariantString(value);
        }

        /// <summary>
        /// Parses through IConvertible under the invariant culture, so
        /// "1.5".ChangeType&lt;double&gt;() gives 1.5 whatever the machine's decimal separator is.
        /// </summary>
        public static T ChangeType<T>(this string value)
        {
            return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Drops every character that has no ASCII code, because the replacement fallback
        /// substitutes an empty string, so "café" becomes "caf". Any exception, such as one from a
        /// null input, makes the method return the input as it was passed.
        /// </summary>
        public static string ToAscii(this string dirty)
        {
            try
            {
                Encoding outputEnc = Encoding.GetEncoding("us-ascii", new EncoderReplacementFallback(string.Empty), new DecoderExceptionFallback());
                // The encode and decode round trip does the filtering: encoding discards non-ASCII
                // characters, and decoding bytes that are all ASCII can't reach the exception
                // fallback.
                string safe = outputEnc.GetString(outputEnc.GetBytes(dirty));
                return safe;
            }
            catch
            {
                return dirty;
            }
        }

        // tool to make a string from a hashtable
        public static string HashtableToString(this Hashtable table)
        {
            // Builds one "key, value" line per entry, each ending in "\n", in the table's
            // enumeration order, which follows hash buckets rather than insertion order. An empty
            // table gives "".
            var result = "";

            var enu = table.GetEnumerator();

            while (enu.MoveNext())
            {
                // Keys and values are rendered by string concatenation, so a null value adds
                // nothing and the line becomes "key, \n".
                result += enu.Key + ", ";
                result += enu.Value + "\n";
            }

            return result;
        }

        /// <summary>
        /// Widens to double and calls the double overload, so the int, long and ulong versions all
        /// share one scaling and formatting rule.
        /// </summary>
        public static string GetHumanSize(this int len, int decimalPlaces = 2, bool showAll = false)
        {
            return ((double)len).GetHumanSize(decimalPlaces, showAll);
        }

        public static string GetHumanSize(this long len, int decimalPlaces = 2, bool showAll = false)
        {
            return ((double)len).GetHumanSize(decimalPlaces, showAll);
        }

        public static string GetHumanSize(this ulong len, int decimalPlaces = 2, bool showAll = false)
        {
            return ((double)len).GetHumanSize(decimalPlaces, showAll);
        }

        /// <summary>
        /// Divides by 1024 until the value is below 1024 or the unit reaches TB, then formats it
        /// with the current culture. Example: 1536 is divided once to 1.5, format "0.##" gives "1.5
        /// KB", and with showAll the format "0.00" gives "1.50 KB".
        /// </summary>
        public static string GetHumanSize(this double len, int decimalPlaces = 2, bool showAll = false)
        {
            string[] sizes = { "B ", "KB", "MB", "GB", "TB" };
            int order = 0;

            // The index cap keeps anything larger in TB, so 2^50 bytes prints as "1024 TB".
            // Negative values never enter the loop and print in B.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len = len / 1024;
            }

            // With decimalPlaces of 0 or less the format is "0", which rounds to a whole number.
            // '#' placeholders drop trailing zeros, while '0' placeholders keep them.
            string dps = decimalPlaces > 0 ? "0." + "".PadRight(decimalPlaces, showAll ? '0' : '#') : "0";
            // The "B " unit carries its own trailing space so it is as wide as the two-letter
            // units; 512 gives "512 B ".
            string result = len.ToString(dps) + " " + sizes[order];
            return result;
        }

        /// <summary>
        ///     'value' is assumed to be bytes to start with.
        ///     'target' is denomination you would like to convert to.
        ///     return value is 'value' converted to 'target' denomination.
        /// </summary>
        public static long SizeLongToLong(this long value, string target)
        {
            // The target letter must match exactly, ignoring case, so "KB", "MB" or null leave the
            // divisor at 1. Integer division truncates: 1,500,000 bytes to "M" gives 1.
            long repl = 1;
            if (EqualsI(target, "K")) repl = 1024;
            if (EqualsI(target, "M")) repl = 1048576;
            if (EqualsI(target, "G")) repl = 1073741824;
            if (EqualsI(target, "T")) repl = 1099511627776;

            return value / repl;
        }

        /// <summary>
        /// Picks a binary multiplier from the last character: "10k" gives 10 × 1024 = 10240, while
        /// "10KB" doesn't end in K and gives 10. Only the first run of digits, with an optional
        /// leading minus, is used, so "1.5G" reads as 1 × 1073741824 and text with no digits yields
        /// 0.
        /// </summary>
        public static long SizeStringToLong(this string sizeString)
        {
            long repl = 1;
            if (EndsWithI(sizeString, "K")) repl = 1024;
            if (EndsWithI(sizeString, "M")) repl = 1048576;
            if (EndsWithI(sizeString, "G")) repl = 1073741824;
            if (EndsWithI(sizeString, "T")) repl = 1099511627776;

            var s = Regex.Match(sizeString, @"-?\d+").Value;
            long ml = s.ToLong();
            return ml * repl;
        }

        /// <summary>
        /// Parses exactly like SizeStringToLong but with decimal multipliers, so "10k" gives 10000
        /// here.
        /// </summary>
        public static long SizeString1000ToLong(this string sizeString)
        {
            long repl = 1;
            if (EndsWithI(sizeString, "K")) repl = 1000;
            if (EndsWithI(sizeString, "M")) repl = 1000000;
            if (EndsWithI(sizeString, "G")) repl = 1000000000;
            if (EndsWithI(sizeString, "T")) repl = 1000000000000;

            var s = Regex.Match(sizeString, @"-?\d+").Value;
            long ml = s.ToLong();
            return ml * repl;
        }

        public static long SizeStringToMLong(this string sizeString)
        {
            // Parses with binary multipliers, then converts to whole mebibytes: "2G" gives
            // 2147483648 and then 2048, and "1500K" gives 1536000 and then 1.
            return sizeString.SizeStringToLong().SizeLongToLong("M");
        }

        /// <summary>
        ///     Effectively converts a string such as "0.0.0.0,,7878" to an int 7878.
        ///     Three commas makes four Split segments.
        /// </summary>
        public static int ConvertNetworkStringToPort(this string value, int defaultValue)
        {
            var result = defaultValue;
            // Empty segments are kept, so the port is always the third comma-separated segment.
            // Fewer than three segments return defaultValue, but a third segment that isn't an
            // integer goes through ToInt and yields 0, not defaultValue.
            var parts = value.Split(new[] { "," }, StringSplitOptions.None);
            return parts.Length < 3 ? result : parts[2].ToInt();
        }

        /// <summary>
        ///     Effectively converts a string such as "0.0.0.0,,7878,extrastuff" to a string "extrastuff"
        ///     Three commas makes four Split segments.
        /// </summary>
        public static string ConvertNetworkStringExtra(this string value)
        {
            var parts = value.Split(new[] { "," }, StringSplitOptions.None);
            // Only the fourth segment is returned, so "a,,1,x,y" gives "x".
            return parts.Length >= 4 ? parts[3] : "";
        }

        public static int IntMinimum(this int value, int defaultValue)
        {
            // Works as a lower clamp that returns the larger of the two: 3.IntMinimum(5) is 5 and
            // 8.IntMinimum(5) is 8.
            return value < defaultValue ? defaultValue : value;
        }

        /// <summary>
        ///     Expects string values such as "1G", "4m", "555k"
        /// </summary>
        public static string GetMemoryMinimum(this string value, string minimumValue)
        {
            // Parses both sides with decimal multipliers, and -1 marks text that can't be parsed.
            // "1G" against "512M" compares 1e9 with 5.12e8 and keeps "1G". "abc" against "512M"
            // gives -1 < 5.12e8 and returns "512M". When neither side parses, neither test passes
            // and minimumValue is returned.
            double small = value.ConvertMemoryStringToLong(-1);
            double large = minimumValue.ConvertMemoryStringToLong(-1);

            // A value that parses to zero also falls through to minimumValue because of the small
            // > 0 test.
            return small < large ? minimumValue : small > 0 ? value : minimumValue;
        }

        /// <summary>
        ///     Expects string values such as "1G", "4m", "555k"
        ///     Returns simple value in bytes based on the 'M' for million, 'K' for thousand, etc.
        /// </summary>
        public static long ConvertMemoryStringToLong(this string value, int defaultValue)
        {
            // The part before the suffix must parse as a whole int: "4m" gives 4 × 1,000,000.
            // "1.5G" fails ToInt and returns defaultValue, and a lone "K" leaves an empty number,
            // which also returns defaultValue.
            long repl = 1;
            var result = value.Trim();
            if (string.IsNullOrEmpty(result)) return defaultValue;
            if (result.EndsWith("G", StringComparison.InvariantCultureIgnoreCase)) repl = 1000000000;
            if (result.EndsWith("M", StringComparison.InvariantCultureIgnoreCase)) repl = 1000000;
            if (result.EndsWith("K", StringComparison.InvariantCultureIgnoreCase)) repl = 1000;
            var strNumberPortion = result;
            if (result.EndsWith("G", StringComparison.InvariantCultureIgnoreCase) ||
                result.EndsWith("M", StringComparison.InvariantCultureIgnoreCase) ||
                result.EndsWith("K", StringComparison.InvariantCultureIgnoreCase)) strNumberPortion = result.Substring(0, result.Length - 1);

            var linksize = strNumberPortion.ToInt(-1);
            if (linksize == -1) return defaultValue;
            // Widening to long before multiplying lets "3G" produce 3,000,000,000, which is beyond
            // the int range.
            var uncompressedSize = ((long)linksize) * repl;
            return uncompressedSize;
        }

        public static string SHA1String(this string data)
        {
            // Hashes the UTF-16 little-endian bytes of the string, so the digest differs from one
            // taken over UTF-8 text; "A" is hashed as the two bytes 0x41 0x00.
            return SHA1(Encoding.Unicode.GetBytes(data));
        }

        public static string SHA256String(this string data)
        {
            return SHA256(Encoding.Unicode.GetBytes(data));
        }

        public static string SHA512String(this string data)
        {
            return SHA512(Encoding.Unicode.GetBytes(data));
        }

        public static string SHA1(this byte[] data)
        {
            // Each call creates its own algorithm instance, so calls never share hashing state.
            return System.Security.Cryptography.SHA1.Create().GetChecksum(data, 0, data.Length);
        }

        public static string SHA256(this byte[] data)
        {
            return System.Security.Cryptography.SHA256.Create().GetChecksum(data, 0, data.Length);
        }

        public static string SHA512(this byte[] data)
        {
            return System.Security.Cryptography.SHA512.Create().GetChecksum(data, 0, data.Length);
        }

        public static string GetChecksum(this HashAlgorithm hashAlgorithm, byte[] data, int offset, int count)
        {
            // Initialize resets the instance, and the requested range is then hashed as one final
            // block. The digest comes out as lowercase hex with no separators, for example 64
            // characters for SHA-256.
            hashAlgorithm.Initialize();
            hashAlgorithm.TransformFinalBlock(data, offset, count);
            // BitConverter gives text like "AB-CD-..", so the dashes are removed and the letters
            // lowered.
            var result = BitConverter.ToString(hashAlgorithm.Hash).Replace("-", string.Empty).ToLowerInvariant();
            return result;
        }

        /// <summary>
        ///     Deprecated. Use System.Linq.Enumerable.Contains(this IEnumerable{string} source, string value, IEqualityComparer{string} comparer);
        /// </summary>
        [Obsolete("Use list.Contains(match, StringComparer.OrdinalIgnoreCase)")]
        public static bool ContainsX(this List<string> list, string value, bool ignoreCase = false)
        {
            // With ignoreCase false the test is List.Contains, which uses ordinal string equality.
            return ignoreCase ? list.Any(s => s.Equals(value, StringComparison.OrdinalIgnoreCase)) : list.Contains(value);
        }

        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> sequence)
        {
            // Filters lazily, so nothing runs until the result is enumerated.
            return sequence.Where(e => e != null);
        }

        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T?> sequence) where T : struct
        {
            // This overload handles nullable value types and also unwraps them, so {1, null, 3} as
            // int? values yields the ints 1 and 3.
            return sequence.Where(e => e != null).Select(e => e.Value);
        }

        public static IEnumerable<T> WhereNotNullString<T>(this IEnumerable<T> sequence)
        {
            // Also drops elements whose ToString returns null or "", such as empty strings.
            return sequence.Where(e => e != null && !string.IsNullOrEmpty(e.ToString()));
        }

        public static string ExceptionTree(this Exception ex)
        {
            // Walks from the outermost exception inward through InnerException and writes each
            // one's message and stack trace, followed by a blank line. A null exception gives "".
            if (ex == null)
            {
                return "";
            }

            var errorString = new StringBuilder();

            do
            {
                errorString.AppendLine($"Exception: {ex.Message}");
                errorString.AppendLine($"Stack Trace: {ex.StackTrace}");
                errorString.AppendLine();
                // Reassigning the parameter is the loop's only cursor; the loop ends at the first
                // exception that has no inner exception.
                ex = ex.InnerException;
            } while (ex != null);

            return errorString.ToString();
        }

        public static string[] SplitLines(this string input, StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries)
        {
            // Only "\r\n" separates lines, so text with bare "\n" endings comes back as a single
            // element. With the default option empty lines are dropped, and null or "" gives an
            // empty array.
            return !string.IsNullOrEmpty(input) ? input.Split(new[] { "\r\n" }, options) : new string[0];
        }

        public static string[] SplitPipes(this string input, StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries)
        {
            // Follows the same rules with "|": "a||b" gives {"a","b"} by default and {"a","","b"}
            // with StringSplitOptions.None.
            return !string.IsNullOrEmpty(input) ? input.Split(new[] { "|" }, options) : new string[0];
        }

        public static string[] SplitSeparator(this string input, string[] separator, StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries)
        {
            return !string.IsNullOrEmpty(input) ? input.Split(separator, options) : new string[0];
        }

        public static bool HasFileAttribute(this FileAttributes fa, FileAttributes flag)
        {
            // Returns true only when every bit of flag is set in fa, so a flag of 0 always counts
            // as present.
            return (fa & flag) == flag;
        }

        public static string GetExceptionDetails(this Exception exception)
        {
            // Reads every public property of the exception's runtime type, so derived types add
            // their extra properties. Each line has the form "Name = value", null values print as
            // empty, and lines are joined with "\r\n". A property getter that throws makes this
            // method throw too.
            var properties = exception.GetType().GetProperties();
            var fields = properties
                .Select(property => new
                {
                    property.Name,
                    Value = property.GetValue(exception, null)
                })
                .Select(x => x.Name + " = " + (x.Value?.ToString() ?? string.Empty));
            return string.Join("\r\n", fields.ToArray());
        }

        public static string GetDescription(this Enum value)
        {
            // Returns null when the value equals no named member, for example an undefined number
            // or a flags combination with no member of its own, or when that member has no
            // DescriptionAttribute.
            var type = value.GetType();
            var name = Enum.GetName(type, value);
            if (name == null) return null;
            var field = type.GetField(name);
            if (field == null) return null;
            var attr = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return attr?.Description;
        }

        /// <summary>
        /// Writes a header row and then one row per DataRow. Every cell is wrapped in double quotes
        /// with any inner quotes doubled, and each row ends with Environment.NewLine. A table with
        /// no columns returns null instead of "".
        /// </summary>
        public static string ToCsv(this DataTable dataTable)
        {
            var sb = new StringBuilder();

            if (dataTable.Columns.Count == 0) return null;
            foreach (var ob in dataTable.Columns)
            {
                // The header text is each column's ToString.
                if (ob == null) sb.Append(","); else sb.Append("\"" + ob.ToString().Replace("\"", "\"\"") + "\",");
            }
            // Every cell appends a trailing comma, and replacing just the final character turns
            // the last comma into the line break, so "\"a\",\"b\"," becomes "\"a\",\"b\"" followed
            // by a newline.
            sb.Replace(",", Environment.NewLine, sb.Length - 1, 1);
            foreach (DataRow dr in dataTable.Rows)
            {
                foreach (var ob in dr.ItemArray)
                {
                    // Database nulls show up in ItemArray as DBNull.Value, whose text is empty, so
                    // they are written as "" rather than through the null branch.
                    if (ob == null) sb.Append(","); else sb.Append("\"" + ob.ToString().Replace("\"", "\"\"") + "\",");
                }
                sb.Replace(",", Environment.NewLine, sb.Length - 1, 1);
            }
            return sb.ToString();
        }

        /// <summary>
        ///     Use this to get the 'name' version of an enum value.
        /// </summary>
        public static string ToEnumName<T>(this T e)
        {
            // Returns null when e isn't a defined single value of T; T must be an enum type or
            // Enum.GetName throws.
            return Enum.GetName(typeof(T), e);
        }

        /// <summary>
        ///     'Name' should be an enum NAME string, NOT the enum value.  For example, "Debug"
        /// </summary>
        /// <typeparam name="T">Needed only to specify the type of enum.  For example, ELogType</typeparam>
        /// <returns>Returns whether string Name value is valid for the given enum type.</returns>
        public static bool EnumContainsName<T>(this string name)
        {
            string[] names = Enum.GetNames(typeof(T));
            foreach (string nam in names)
            {
                // Names are compared ignoring case, so "debug" and "DEBUG" both match a member
                // named Debug. Numeric text like "1" never matches because only names are
                // compared.
                if (EqualsI(nam, name))
                {
                    return true;
                }
            }

            return false;
        }

        public static T2 ConvertEnumToEnum<T1, T2>(this T1 obj)
        {
            if (!typeof(T1).IsEnum)
            {
                throw new ArgumentException("T1 must be an enumerated type");
            }

            if (!typeof(T2).IsEnum)
            {
                throw new ArgumentException("T2 must be an enumerated type");
            }

            // Converts by name, not by number: the formatted source value is parsed as a T2 name
            // ignoring case, so A.Red maps to B.Red even when their numbers differ. A flags
            // combination formats as "Read, Write" and parses as the same names in T2. An
            // undefined T1 value formats as its number, such as "7", and becomes T2 value 7. Any
            // other text makes Enum.Parse throw ArgumentException.
            T2 result = (T2)Enum.Parse(typeof(T2), $"{obj}".Trim(), true);
            return result;
        }

        public static T2 ConvertToStringToEnum<T1, T2>(this T1 obj)
        {
            if (!typeof(T2).IsEnum)
            {
                throw new ArgumentException("T2 must be an enumerated type");
            }

            // Works with any T1 because only its formatted text is used; "  red " parses after
            // trimming.
            T2 result = (T2)Enum.Parse(typeof(T2), $"{obj}".Trim(), true);
            return result;
        }

        public static T ConvertStringToEnum<T>(this string obj)
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T2 must be an enumerated type");
            }

            // Null is replaced by an empty string, which Enum.Parse rejects with
            // ArgumentException, so null input still throws, with that exception type.
            if (obj == null) obj = "";
            T result = (T)Enum.Parse(typeof(T), obj.Trim(), true);
            return result;
        }

        public static string GetExtension(this string path)
        {
            return Path.GetExtension(path);
        }

        public static bool Exists(this string path)
        {
            // File.Exists is false for a directory, so the directory check is needed to report
            // existing directories.
            return path.CheckExistsFile() || path.CheckExistsDirectory();
        }

        /// <summary>
        ///     The advantage to having these is the 'null'ness check of string.
        /// </summary>
        public static bool CheckExistsFile(this string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }

        public static bool CheckExistsDirectory(this string path)
        {
            if (!string.IsNullOrEmpty(path))
            {
                var di = new DirectoryInfo(path);
                return di.Exists;
            }

            return false;
        }

        public static string GetFileName(this string path)
        {
            return Path.GetFileName(path);
        }

        public static string GetFileNameWithoutExtension(this string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        ///     Deletes a file, clearing its read-only attribute first.
        /// </summary>
        public static bool DeleteFile(this string path)
        {
            // A missing file counts as success. The read-only bit is cleared first because
            // File.Delete refuses read-only files. Any other failure is thrown as an exception, so
            // this method never returns false.
            if (!File.Exists(path)) return true;
            var attributes = File.GetAttributes(path);

            if ((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // Clears only the read-only bit; hidden, system and other attributes are written
                // back as they were.
                attributes = attributes & ~FileAttributes.ReadOnly;
                File.SetAttributes(path, attributes);
            }

            File.Delete(path);
            return true;
        }

        public static string GetChildPath(this string directoryPath, string childFilename)
        {
            // Path.Combine returns childFilename unchanged when it is rooted. CleanPath expands
            // the result to a full path only when it already exists.
            string path = Path.Combine(directoryPath, childFilename);
            return path.CleanPath();
        }

        /// <summary>
        ///     If possible, resolve path to simple path text in path parameter.
        ///     Otherwise, return path parameter.
        /// </summary>
        public static string CleanPath(this string path)
        {
            // A path that doesn't exist comes back exactly as passed, so relative text stays
            // relative. An existing one becomes absolute against the current directory, so
            // "logs\..\a.txt" becomes the full path of a.txt.
            if (path.CheckExistsFile())
            {
                var fi = new FileInfo(path);
                return fi.FullName;
            }

            if (!path.CheckExistsDirectory()) return path;
            var di = new DirectoryInfo(path);
            return di.FullName;
        }

        public static string GetParentDirectory(this string path)
        {
            // A root such as "C:\" has no parent and gives "". A relative path is first resolved
            // against the current directory.
            var di = new DirectoryInfo(path);
            return di.Parent?.FullName ?? string.Empty;
        }

        /// <summary>
        ///     No exceptions.
        /// </summary>
        public static bool CreateFile(this string path)
        {
            try
            {
                // Returns true only when this call created the file; a file that already exists,
                // or any error, gives false.
                if (!File.Exists(path))
                {
                    // The using disposes the returned FileStream, so the new empty file isn't left
                    // open.
                    using (File.Create(path))
                    {
                        if (File.Exists(path))
                        {
                            return true;
                        }
                    }
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        ///     No exceptions.
        /// </summary>
        public static bool CreateDirectory(this string path)
        {
            try
            {
                // Creates any missing parent directories too, and a directory that already exists
                // also gives true.
                var result = Directory.CreateDirectory(path);
                if (result.Exists)
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        ///     No exceptions.
        /// </summary>
        public static byte[] FileContentsAsBytes(this string path)
        {
            try
            {
                // A missing file or any error gives null, while an empty file gives an empty
                // array.
                if (!File.Exists(path)) return null;
                // FileShare.ReadWrite lets this read a file that another process still holds open
                // for writing.
                using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    var result = fs.ToBytes();
                    return result;
                }
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        ///     No exceptions.
        /// </summary>
        public static string FileContentsAsString(this string path, bool utf8 = false)
        {
            try
            {
                if (!File.Exists(path)) return null;
                // ASCII is the default, so without a byte-order mark every byte above 127 reads
                // back as '?'. Pass utf8 true for UTF-8 text.
                var encoding = Encoding.ASCII;
                if (utf8) encoding = Encoding.UTF8;
                var result = File.ReadAllText(path, encoding);
                return result;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        ///     No exceptions.
        /// </summary>
        public static IEnumerable<string> FileContentsAsStrings(this string path, bool utf8 = false)
        {
            try
            {
                if (!File.Exists(path)) return null;
                var encoding = Encoding.ASCII;
                if (utf8) encoding = Encoding.UTF8;
                // Follows the same rules as FileContentsAsString, but reads and splits the whole
                // file into lines at once and returns the array as the enumerable.
                var result = File.ReadAllLines(path, encoding);
                return result;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        ///     Overwrites.  Nothing else.
        /// </summary>
        public static bool FileWriteBytes(this string path, byte[] contents)
        {
            try
            {
                // Creates or truncates the file. A missing directory, an access problem or a null
                // argument gives false.
                File.WriteAllBytes(path, contents);
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        ///     Overwrites.  Nothing else.
        /// </summary>
        public static bool FileWriteLines(this string path, string[] contents)
        {
            try
            {
                // Writes each element followed by a line break, so the file ends with one.
                File.WriteAllLines(path, contents);
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        ///     Overwrites.  Nothing else.
        /// </summary>
        public static bool FileWriteText(this string path, string contents)
        {
            try
            {
                // Writes UTF-8 with no byte-order mark.
                File.WriteAllText(path, contents);
                return true;
            }
            catch
            {
            }

            return false;
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            // A null comparer means TKey's default equality comparer is used.
            return DistinctBy(source, keySelector, null);
        }

        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            // The arguments are checked here, outside the iterator, so a null source or selector
            // throws at the call and not at the first enumeration.
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (keySelector == null) throw new ArgumentNullException(nameof(keySelector));
            return DistinctByIterator(source, keySelector, comparer);
        }

        static IEnumerable<TSource> DistinctByIterator<TSource, TKey>(IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IEqualityComparer<TKey> comparer)
        {
            // The first element for each key wins and source order is kept: keys 1, 2, 1, 3 yield
            // the elements at positions 0, 1 and 3. keySelector runs once per element.
            var knownKeys = new HashSet<TKey>(comparer);
            foreach (var element in source)
            {
                if (knownKeys.Add(keySelector(element)))
                    yield return element;
            }
        }

        public static bool IsIPv6Reserved(this string ipv6)
        {
            // Compares text prefixes ignoring case, so it only recognises addresses whose first
            // group is written as four hex digits. "fe80::1" matches, but compressed text such as
            // "::1" matches none of the prefixes. Each prefix is a whole first group, so
            // "2001:db8::1" does not match "2000".
            return
                StartsWithI(ipv6, "0000") ||
                StartsWithI(ipv6, "0100") ||
                StartsWithI(ipv6, "0200") ||
                StartsWithI(ipv6, "0400") ||
                StartsWithI(ipv6, "0800") ||
                StartsWithI(ipv6, "1000") ||
                StartsWithI(ipv6, "2000") ||
                StartsWithI(ipv6, "4000") ||
                StartsWithI(ipv6, "6000") ||
                StartsWithI(ipv6, "8000") ||
                StartsWithI(ipv6, "a000") ||
                StartsWithI(ipv6, "c000") ||
                StartsWithI(ipv6, "e000") ||
                StartsWithI(ipv6, "f000") ||
                StartsWithI(ipv6, "f800") ||
                StartsWithI(ipv6, "fc00") ||
                StartsWithI(ipv6, "fe00") ||
                StartsWithI(ipv6, "fe80") || // local network
                StartsWithI(ipv6, "fec0") ||
                StartsWithI(ipv6, "ff00");
        }

        public static string GetCleanIPv6(this string address)
        {
            // Removes the zone suffix after the last '%', so "fe80::1%12" becomes "fe80::1". A '%'
            // at index 0 leaves the text as it was.
            var result = address;

            // Strip % and get rest of original value, because even IPAddress re.ToString() includes the %
            if (result.Contains("%"))
            {
                var index = result.LastIndexOfI("%");
                if (index > 0 && index < result.Length)
                {
                    result = result.Substring(0, index);
                }
            }

            return result;
        }

        public static string[] MemoryStreamToStringArray(this MemoryStream ms)
        {
            ms.Flush();
            // Rewinding means the whole buffer is read, whatever position writing ended at.
            ms.Position = 0;
            var lines = new List<string>();

            // The reader uses a byte-order mark when there is one and otherwise assumes UTF-8.
            // Disposing it also disposes ms, so the caller can't use the stream afterwards.
            using (var sr = new StreamReader(ms))
            {
                while (true)
                {
                    // ReadLine splits on "\n", "\r" or "\r\n" and strips the break; a last line
                    // with no terminator is still returned.
                    var s = sr.ReadLine();
                    if (s == null) break;
                    lines.Add(s);
                }

                return lines.ToArray();
            }
        }

        public static string MemoryStreamToString(this MemoryStream ms)
        {
            ms.Flush();
            ms.Position = 0;

            // Applies the same encoding and disposal rules as MemoryStreamToStringArray, but
            // returns the text with its line breaks kept.
            using (var sr = new StreamReader(ms))
            {
                var s = sr.ReadToEnd();
                return s;
            }
        }

        // Convert a stream to an array of bytes
        public static byte[] ToBytes(this Stream input)
        {
            // Copies from the current position in 16 KB chunks until Read returns 0. input is
            // neither rewound nor disposed, so the caller keeps ownership of it.
            var buffer = new byte[16 * 1024];
            using (var ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        public static Stream ConvertTextEncoding(this Stream from, Encoding sourceEncoding, Encoding destinationEncoding = null)
        {
            // utf8 holds destinationEncoding when one is given and UTF-8 otherwise.
            var utf8 = destinationEncoding ?? Encoding.UTF8;
            var ms = new MemoryStream();
            // Decodes with sourceEncoding alone, because byte-order-mark detection is turned off.
            // Disposing the reader closes from.
            using (var sr = new StreamReader(from, sourceEncoding, false))
            {
                using (var sw = new StreamWriter(ms, utf8))
                {
                    // Rewrites each line with WriteLine, so line endings become
                    // Environment.NewLine and the output always ends with one, even when the
                    // source did not. An empty source writes no lines.
                    while (sr.Peek() >= 0)
                    {
                        sw.WriteLine(sr.ReadLine());
                    }

                    sw.Flush();
                    // The copy is taken before the writer's disposal closes ms, and the returned
                    // stream starts at position 0. The writer also emits the encoding's preamble,
                    // so with Encoding.UTF8 the output begins with a UTF-8 byte-order mark.
                    return new MemoryStream(ms.ToArray());
                }
            }
        }

        /// <summary>
        ///     Accesses the case insensitive version of Remove.
        /// </summary>
        /// <param name="source">The source string</param>
        /// <param name="remove">The string we want to remove from the source string.</param>
        public static string RemoveI(this string source, string remove, int firstN = 1)
        {
            // firstN caps how many occurrences are removed; the default removes only the first
            // one.
            return source.Remove(remove, true, firstN);
        }

        public static string Remove(this string source, string remove, bool caseInsensitive, int firstN = 1)
        {
            // This test ends the recursion: each call removes one match and recurses with firstN
            // one lower, so reaching zero stops it.
            if (firstN <= 0 || string.IsNullOrEmpty(source) || string.IsNullOrEmpty(remove))
            {
                return source;
            }

            var startAt = source.IndexOf(remove, caseInsensitive ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);

            // Each search restarts at the beginning of the shortened string, so a removal can join
            // two pieces into a new match: "aabb" with "ab" and firstN 2 removes index 1 to give
            // "ab", then removes that to give "".
            return startAt < 0 ? source : (source.Remove(startAt, remove.Length)).Remove(remove, caseInsensitive, firstN = firstN - 1);
        }

        /// <summary>
        ///     Takes a string like "0102052c" and returns {byte[4] {0x01, 0x02, 0x05, 0x2c}}
        /// </summary>
        public static byte[] StringToByteArray(this string hex)
        {
            // Reads two hex digits per byte, in upper or lower case. An odd last character is
            // ignored, so "abc" gives {0xab}, and a character that isn't hex makes Convert.ToByte
            // throw.
            return Enumerable.Range(0, hex.Length / 2).Select(x => Convert.ToByte(hex.Substring(x * 2, 2), 16)).ToArray();
        }

        public static string UppercaseFirst(this string str)
        {
            if (string.IsNullOrEmpty(str)) return string.Empty;
            // Lowercases the rest of the string too, so "hELLO wORLD" becomes "Hello world". Both
            // case changes use the current culture, and null gives "" rather than null.
            return char.ToUpper(str[0]) + str.Substring(1).ToLower();
        }

        /// <summary>
        ///     Just like string.IsNullOrEmpty(String value).  But now it can be called on 'value.IsNullOrEmpty()'
        /// </summary>
        public static bool IsNullOrEmpty(this string x)
        {
            return string.IsNullOrEmpty(x);
        }

        /// <summary>
        ///     Just like string.IsNullOrWhiteSpace(String value).  But now it can be called on 'value.IsNullOrWhiteSpace()'
        /// </summary>
        public static bool IsNullOrWhiteSpace(this string x)
        {
            return string.IsNullOrWhiteSpace(x);
        }

        public static string StripToDigits(this string str)
        {
            // char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
            return str.Where(char.IsDigit).Aggregate(string.Empty, (current, c) => current + c);
        }

        public static int CompareToI(this string x, string y)
        {
            if (x == null && y == null) return 0;
            // A single null sorts first, whichever side it is on.
            if (x == null || y == null) return x == null ? -1 : 1;
            // Otherwise returns a negative, zero or positive value, as string.Compare does,
            // ignoring case.
            return string.Compare((string)x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool ContainsI(this string x, string y)
        {
            // A null on either side counts as no match, and an empty y matches any non-null x.
            if (x == null || y == null) return false;
            return x.IndexOf(y, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        public static bool EndsWithI(this string x, string y)
        {
            if (x == null || y == null) return false;
            return x.EndsWith(y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool EqualsI(this string x, string y)
        {
            // Two nulls count as equal and a single null as unequal; EqualsStaticI and OpEqualsI
            // follow the same rule.
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            return x.Equals(y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool EqualsStaticI(this string x, string y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            return string.Equals(x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int IndexOfI(this string x, string y, int startIndex)
        {
            if (x == null || y == null) return -1;
            return x.IndexOf(y, startIndex, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int IndexOfI(this string x, string y, int startIndex, int count)
        {
            if (x == null || y == null) return -1;
            return x.IndexOf(y, startIndex, count, StringComparison.InvariantCultureIgnoreCase);
        }

        public static int IndexOfI(this string x, string y)
        {
            if (x == null || y == null) return -1;
            return x.IndexOf(y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsDefault(this string value)
        {
            if (value == null) return false;
            // Matches the literal marker "<default>" ignoring case; null is never default.
            return value.EqualsI("<default>");
        }

        public static bool IsDouble(this string str1)
        {
            if (str1 == null) return false;
            double d;
            // Parses with the current culture, so "1,5" can be a number on one machine and not on
            // another. Thousands separators and exponents are accepted.
            if (double.TryParse(str1, out d))
            {
                return true;
            }
            return false;
        }

        public static bool IsInteger(this string str1)
        {
            if (str1 == null) return false;
            int i;
            // Accepts only whole numbers in int range, so "2147483648" is false here but true
            // through IsDouble.
            if (int.TryParse(str1, out i))
            {
                return true;
            }
            return false;
        }

        public static bool IsNumber(this string str1)
        {
            if (str1 == null) return false;
            return (str1.IsInteger() || str1.IsDouble());
        }

        public static int LastIndexOfI(this string x, string y)
        {
            if (x == null || y == null) return -1;
            return x.LastIndexOf(y, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        ///     equals, but handles nulls and case
        /// </summary>
        public static bool OpEqualsI(this string x, string y)
        {
            if (x == null && y == null) return true;
            if (x == null || y == null) return false;
            return string.Equals(x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool OpNotEqualsI(this string x, string y)
        {
            if (x == null && y == null) return false;
            if (x == null || y == null) return true;
            return !string.Equals(x, y, StringComparison.InvariantCultureIgnoreCase);
        }

        public static string PartialString(this string str, int maxLength)
        {
            // Keeps frames characters from each end, joined by "..": maxLength 7 on "abcdefghij"
            // gives frames 3 and "abc..hij", which is 8 characters. Both halves are trimmed, so
            // whitespace at a cut makes them shorter, and maxLength 1 gives just "..".
            if (str.Length <= maxLength) return str; // return already short strings
            var frames = (int)Math.Floor(maxLength / (decimal)2); // string prefix/postfix length
            var left = str.Substring(0, frames);
            var rightIndex = str.Length - frames;
            var right = str.Substring(rightIndex, frames);
            return left.Trim() + ".." + right.Trim(); // string split to start/end substrings
        }

        public static string ReplaceI(this string x, string y, string z)
        {
            if (z == null || y == null || x == null) return x;
            // The pattern is escaped so y matches as literal text. In the replacement each "$n" is
            // first rewritten to "$$n", which the outer Replace emits as a literal "$n", so "cost
            // $1" is inserted as typed rather than as a group reference.
            return Regex.Replace(x, Regex.Escape(y), Regex.Replace(z, "\\$[0-9]+", "$$$0"), RegexOptions.IgnoreCase);
        }

        public static bool StartsWithI(this string x, string y)
        {
            if (x == null || y == null) return false;
            return x.StartsWith(y, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        ///     Strip out if string is an end slash path string.
        /// </summary>
        public static string StripEndSlash(this string path)
        {
            // Null becomes "". All trailing backslashes are removed, so "C:\dir\\" gives "C:\dir",
            // while forward slashes are left alone.
            if (path == null) return "";
            if (!path.EndsWith(@"\")) return path;
            char[] c = { '\\' };
            return path.TrimEnd(c);
        }

        /// <summary>
        ///     Only accepts characters with IsLetterOrDigit.
        /// </summary>
        public static string StripToLetterOrDigit(this string str)
        {
            return str == null ? "" : str.Where(char.IsLetterOrDigit).Aggregate(string.Empty, (current, c) => current + c);
        }

        public static string ToLowerI(this string str)
        {
            // Null gives "" rather than null, as ToUpperI also does.
            return str?.ToLower(CultureInfo.InvariantCulture) ?? "";
        }

        public static string ToUpperI(this string str)
        {
            return str?.ToUpper(CultureInfo.InvariantCulture) ?? "";
        }

        public static bool ToBoolean(this string value)
        {
            // Only "true" in any casing counts; "1", "yes" and null all give false.
            return !string.IsNullOrEmpty(value) && "true".EqualsI(value);
        }

        public static int ToInt(this string value, int defaultValue = 0)
        {
            if (string.IsNullOrEmpty(value)) return defaultValue;
            // Parses with the current culture; overflow, decimals such as "3.5" and stray text all
            // give defaultValue.
            return int.TryParse(value, out var result) ? result : defaultValue;
        }

        public static long ToLong(this string value, long defaultValue = 0)
        {
            if (string.IsNullOrEmpty(value)) return defaultValue;
            return long.TryParse(value, out var result) ? result : defaultValue;
        }

        public static double ToDouble(this string value, double defaultValue = 0)
        {
            if (string.IsNullOrEmpty(value)) return defaultValue;
            return double.TryParse(value, out var result) ? result : defaultValue;
        }

        public static string ToStringI(this bool value)
        {
            // Gives lowercase text, unlike bool.ToString, which gives "True".
            return value ? "true" : "false";
        }

        public static string ToStringI(this int value)
        {
            return ((long)value).ToStringI();
        }

        public static string ToStringI(this long value)
        {
            // Invariant formatting keeps the minus sign and digits the same whatever the machine's
            // culture.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///     Like Trim but one string...same functionality as removing a prefix.
        /// </summary>
        public static string TrimStart(this string target, string trimString)
        {
            // Removes the prefix repeatedly, so "abababc".TrimStart("ab") gives "c". Returning
            // early for an empty trimString also keeps the loop from running forever, since every
            // string starts with "". The StartsWith here compares using the current culture.
            if (string.IsNullOrEmpty(trimString)) return target;

            var result = target;
            while (result.StartsWith(trimString))
            {
                result = result.Substring(trimString.Length);
            }

            return result;
        }

        /// <summary>
        ///     Like Trim but one string...same functionality as removing a suffix.
        /// </summary>
        public static string TrimEnd(this string target, string trimString)
        {
            // Mirrors TrimStart at the end of the string, so "x.log.log".TrimEnd(".log") gives
            // "x".
            if (string.IsNullOrEmpty(trimString)) return target;

            var result = target;
            while (result.EndsWith(trimString))
            {
                result = result.Substring(0, result.Length - trimString.Length);
            }

            return result;
        }

        public static string TrimStartAny(this string target, string trimChars)
        {
            // Treats trimChars as a set of single characters, so "ab" trims any mix of 'a' and
            // 'b': "babxa" becomes "xa".
            return target.TrimStart(trimChars.ToCharArray());
        }

        public static string TrimEndAny(this string target, string trimChars)
        {
            return target.TrimEnd(trimChars.ToCharArray());
        }

        /// <summary>
        ///     Compares only major,minor,build and discards private.
        /// </summary>
        public static bool SameVersionMajorMinorBuild(this FileVersionInfo file, FileVersionInfo compareTo)
        {
            return
                (file.FileMajorPart == compareTo.FileMajorPart) &&
                (file.FileMinorPart == compareTo.FileMinorPart) &&
                (file.FileBuildPart == compareTo.FileBuildPart);
        }

        public static bool NewerThan(this FileVersionInfo file, FileVersionInfo compareTo)
        {
            if (file.FileMajorPart > compareTo.FileMajorPart) return true;
            if ((file.FileMajorPart == compareTo.FileMajorPart) && (file.FileMinorPart > compareTo.FileMinorPart)) return true;
            if ((file.FileMajorPart == compareTo.FileMajorPart) && (file.FileMinorPart == compareTo.FileMinorPart) && (file.FileBuildPart > compareTo.FileBuildPart)) return true;
            if ((file.FileMajorPart == compareTo.FileMajorPart) && (file.FileMinorPart == compareTo.FileMinorPart) && (file.FileBuildPart == compareTo.FileBuildPart) && (file.FilePrivatePart > compareTo.FilePrivatePart)) return true;
            return false;
        }

        public static bool OlderThan(this FileVersionInfo file, int compareToMajor, int compareToMinor)
        {
            // Equal major and minor give false. 2.9 is older than (3, 0), and 3.0 is not older
            // than (2, 9).
            if (file.FileMajorPart < compareToMajor) return true;
            if (file.FileMajorPart > compareToMajor) return false;
            if (file.FileMinorPart < compareToMinor) return true;
            if (file.FileMinorPart > compareToMinor) return false;
            return false;
        }

        public static bool OlderThan(this FileVersionInfo file, int compareToMajor, int compareToMinor, int compareToBuild)
        {
            // Reuses the two-part check and compares build only when major and minor are equal, so
            // 2.5.1 is older than (2, 5, 3) but not older than (2, 4, 9).
            if (file.OlderThan(compareToMajor, compareToMinor)) return true;
            if (file.FileMajorPart != compareToMajor || file.FileMinorPart != compareToMinor) return false;
            if (file.FileBuildPart < compareToBuild) return true;
            if (file.FileBuildPart > compareToBuild) return false;
            return false;
        }

        public static bool NewerThan(this FileVersionInfo file, int compareToMajor, int compareToMinor)
        {
            if (file.FileMajorPart > compareToMajor) return true;
            if (file.FileMajorPart < compareToMajor) return false;
            if (file.FileMinorPart > compareToMinor) return true;
            if (file.FileMinorPart < compareToMinor) return false;
            return false;
        }

        public static bool NewerThan(this FileVersionInfo file, int compareToMajor, int compareToMinor, int compareToBuild)
        {
            // Follows the same cascade: 2.5.3 against (2, 5, 1) fails the two-part test, passes
            // the equality guard, and is newer on build.
            if (file.NewerThan(compareToMajor, compareToMinor)) return true;
            if (file.FileMajorPart != compareToMajor || file.FileMinorPart != compareToMinor) return false;
            if (file.FileBuildPart > compareToBuild) return true;
            if (file.FileBuildPart < compareToBuild) return false;
            return false;
        }

        public static bool NewerThan(this FileVersionInfo file, int compareToMajor, int compareToMinor, int compareToBuild, int compareToPrivate)
        {
            // Compares the private part only when major, minor and build all match.
            if (file.NewerThan(compareToMajor, compareToMinor, compareToBuild)) return true;
            if (file.FileMajorPart != compareToMajor || file.FileMinorPart != compareToMinor || file.FileBuildPart != compareToBuild) return false;
            if (file.FilePrivatePart > compareToPrivate) return true;
            if (file.FilePrivatePart < compareToPrivate) return false;
            return false;
        }

        public static XAttribute GetAttributeIgnoreCase(this XElement element, string name)
        {
            // Matches the local name only, ignoring namespace and case, and returns the first such
            // attribute in document order, or null.
            return element.Attributes().FirstOrDefault(x => string.Equals(x.Name.LocalName, name, StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasAttributeIgnoreCase(this XElement element, string name)
        {
            return element.GetAttributeIgnoreCase(name) != null;
        }

        public static XmlAttribute GetAttributeIgnoreCase(this XmlElement element, string name)
        {
            // Applies the same matching rules to XmlElement attributes.
            return element.Attributes.Cast<XmlAttribute>().FirstOrDefault(elementAttribute => string.Equals(elementAttribute.LocalName, name, StringComparison.OrdinalIgnoreCase));
        }

        public static bool HasAttributeIgnoreCase(this XmlElement element, string name)
        {
            return element.GetAttributeIgnoreCase(name) != null;
        }

        public static string GetXDocumentEncoding(this TextReader testReader)
        {
            try
            {
                // Parses the whole document to reach its declaration and consumes the reader.
                // Returns "" when there is no declaration or no encoding attribute, or when the
                // XML fails to parse.
                var testDocument = XDocument.Load(testReader);
                return testDocument.Declaration?.Encoding ?? "";
            }
            catch
            {
                // can fail due to xml errors, etc.
            }

            return "";
        }

        public static string GetXmlDocumentEncoding(this TextReader testReader)
        {
            try
            {
                // With XmlResolver null no external entities or DTDs are fetched while probing.
                // Only a declaration that is the document's first node is counted.
                var testDocument = new XmlDocument { XmlResolver = null };
                testDocument.Load(testReader);
                if (testDocument.HasChildNodes &&
                    (testDocument.FirstChild is XmlDeclaration firstChild))
                {
                    return firstChild.Encoding ?? "";
                }
            }
            catch
            {
                // can fail due to xml errors, etc.
            }

            return "";
        }

        /// <summary>
        ///     No exceptions.
        /// </summary>
        public static XmlDocument LoadXmlFile(this string xmlFilePath, out string LoadException)
        {
            // supports any encoding in file, including non-unicode
            LoadException = "";
            try
            {
                // The file is opened for reading only. A failure is reported through LoadException
                // and the method returns null.
                using (var fileStream = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    return fileStream.LoadXmlStream();
                }
            }
            catch (Exception loadException)
            {
                // LoadException gets the full exception text, including type and stack trace, and
                // the return value is null.
                LoadException = $"{loadException}";
                return null;
            }
        }

        /// <summary>
        ///     Similar to LoadXmlFile, but loads from an xml string with embedded encoding (UTF-8, etc.) and
        ///     base64 wrapper around that.
        ///     No exceptions.
        /// </summary>
        public static XmlDocument LoadXmlBase64(this string base64Data, out string LoadException)
        {
            // supports any encoding in file, including non-unicode
            LoadException = "";
            try
            {
                // Text that isn't valid base64 throws a FormatException here, which the catch
                // turns into a null result.
                var fileContent = Convert.FromBase64String(base64Data);
                using (var memStream = new MemoryStream(fileContent))
                {
                    return memStream.LoadXmlStream();
                }
            }
            catch (Exception loadException)
            {
                LoadException = $"{loadException}";
                return null;
            }
        }

        /// <summary>
        /// Probes the XML declaration, then reads the stream again from the start with the encoding
        /// it names. The stream must be seekable because Position is reset, and it is disposed by
        /// the time the method returns.
        /// </summary>
        public static XmlDocument LoadXmlStream(this Stream fileStream)
        {
            // The probe decodes as UTF-8 unless a byte-order mark says otherwise. A file that
            // declares encoding="ISO-8859-1" and contains byte 0xE9 still parses here, because
            // that byte becomes U+FFFD, so Latin-1 is found and used for the real read.
            using (TextReader tempReader = new StreamReader(fileStream, Encoding.UTF8, true, 1024))
            {
                var encodingToUse = Encoding.UTF8;
                var specifiedEncoding = tempReader.GetXmlDocumentEncoding();
                var specified = !specifiedEncoding.IsNullOrEmpty();
                if (specified)
                {
                    try
                    {
                        // An encoding name the platform doesn't know is written to the console,
                        // and UTF-8 stays selected.
                        encodingToUse = Encoding.GetEncoding(specifiedEncoding);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                    }
                }
                else
                {
                    // Reached only when the UTF-8 probe found no encoding, for example because
                    // parsing failed; the second probe decodes the bytes as single-byte
                    // windows-1252 text.
                    fileStream.Position = 0;
                    TextReader alt = new StreamReader(fileStream, Encoding.GetEncoding("windows-1252"), true, 1024);
                    specifiedEncoding = alt.GetXmlDocumentEncoding();
                    specified = !specifiedEncoding.IsNullOrEmpty();
                    if (specified)
                    {
                        try
                        {
                            encodingToUse = Encoding.GetEncoding(specifiedEncoding);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex);
                        }
                    }
                }

                // Both probes moved the stream, so it is rewound before the real read.
                fileStream.Position = 0;
                // With no declared encoding the read falls back to Encoding.Default, which depends
                // on the platform; either reader still follows a byte-order mark.
                using (TextReader actual = specified ? new StreamReader(fileStream, encodingToUse) : new StreamReader(fileStream, Encoding.Default))
                {
                    var xmlDocument = new XmlDocument { XmlResolver = null };
                    // The resolver is null on both the document and the reader, so no external
                    // resources are loaded during the parse.
                    var settings = new XmlReaderSettings { XmlResolver = null };
                    var xmlTextReader = XmlReader.Create(actual, settings);
                    xmlDocument.Load(xmlTextReader);
                    return xmlDocument;
                }
            }
        }
    }
}
