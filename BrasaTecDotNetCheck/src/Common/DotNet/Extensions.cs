/*
 * Helpers for the DotNet classes: a case-insensitive test that a name is a member of an enum type,
 * and a file-existence test that turns null, empty or a thrown exception into false.
 */
using System;
using System.IO;

namespace BrasaTec.Common.DotNet
{
	internal static class Extensions
	{
		public static bool EnumContainsName<T>(string name)
		{
			string[] names = Enum.GetNames(typeof(T));

			foreach (string enumName in names)
			{
				if (enumName.Equals(name, StringComparison.InvariantCultureIgnoreCase))
					return true;
			}

			return false;
		}

		public static bool CheckExistsFile(this string path)
		{
			if (string.IsNullOrEmpty(path)) return false;

			try
			{
				return File.Exists(path);
			}
			catch
			{
				return false;
			}
		}
	}
}
