/*
 * Parses small configuration strings. Comma-separated network entries give a port from their third
 * field and an extra value from their fourth. Memory sizes such as "500M" or "3G" become byte
 * counts using decimal multipliers. The two minimum helpers raise a value to a floor.
 */
using System;

using static BrasaTec.Common.Extension.Extensions;

namespace BrasaTec.Common.Extension
{
	public static class ConvertUtil
	{
		public static int ConvertNetworkStringToPort(string value, int defaultValue)
		{
			var result = defaultValue;
			string[] values = value.Split(new string[] { "," }, StringSplitOptions.None);
			if (values.Length < 3) return result;
			// e.g. "host,tcp,8080" splits into three fields and returns values[2] = "8080" as an
			// int; defaultValue is used only when there are fewer than three fields.
			return values[2].ToInt(0);
		}

		public static string ConvertNetworkStringExtra(string value)
		{
			string[] values = value.Split(new string[] { "," }, StringSplitOptions.None);
			if (values.Length < 4) return "";
			return values[3];
		}

		// Cambia a minimo
		public static int IntMinimum(int value, int defaultValue)
		{
			// Returns the larger of the two, e.g. IntMinimum(5, 10) = 10.
			return value < defaultValue ? defaultValue : value;
		}

		public static string MemoryMinimum(string value, string minimumValue)
		{
			// Unparsable strings become -1. If value is unparsable and the minimum is not, -1 <
			// min returns minimumValue; e.g. ("200M", "512M") gives 200000000 < 512000000, so
			// "512M".
			double vLong = ConvertMemoryStringToLong(value, -1);
			double vMinLong = ConvertMemoryStringToLong(minimumValue, -1);

			if (vLong < vMinLong) return minimumValue;
			if (vLong > 0) return value;
			return minimumValue;
		}

		public static long ConvertMemoryStringToLong(string value, int defaultValue)
		{
			// Ejemplo 500M, 3G
			long mult = 1;

			string _value = value.Trim();
			if (string.IsNullOrEmpty(_value)) return defaultValue;

			// Suffixes are case-insensitive and decimal: "3G" means 3 * 1000000000, not a power of
			// 1024.
			if (_value.EndsWith("G", StringComparison.InvariantCultureIgnoreCase)) mult = 1000000000;
			if (_value.EndsWith("M", StringComparison.InvariantCultureIgnoreCase)) mult = 1000000;
			if (_value.EndsWith("K", StringComparison.InvariantCultureIgnoreCase)) mult = 1000;

			string value0 = _value;
			if (_value.EndsWith("G", StringComparison.InvariantCultureIgnoreCase) ||
				_value.EndsWith("M", StringComparison.InvariantCultureIgnoreCase) ||
				_value.EndsWith("K", StringComparison.InvariantCultureIgnoreCase)) value0 = _value.Substring(0, _value.Length - 1);

			var vv = value0.ToInt(-1);
			// Any result of -1 from ToInt is treated as a parse failure.
			if (vv == -1) return defaultValue;

			// Widening to long before multiplying keeps "3G" = 3000000000 from overflowing int.
			long v0 = vv;

			var rr = v0 * mult;

			return rr;
		}
	}
}
