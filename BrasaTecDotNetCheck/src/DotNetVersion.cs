/*
 * Detects installed .NET Framework versions from HKLM\SOFTWARE\Microsoft\NET Framework Setup\NDP.
 * Versions 2.0 to 4.0 are found by subkey name under NDP. Versions 4.5 and later come from the
 * Release value under v4\Full, which is mapped to a three-digit number such as 450 for 4.5 or 481
 * for 4.8.1. Every Has property reads the registry again; nothing is cached. Errors are caught and
 * described in LastException, and the method then reports false or -1.
 */
using Microsoft.Win32;
using System;
using System.Runtime.CompilerServices;

namespace BrasaTec
{
	/// <summary>
	/// https://docs.microsoft.com/es-es/dotnet/framework/migration-guide/versions-and-dependencies
	/// https://docs.microsoft.com/es-es/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed
	/// https://docs.microsoft.com/es-es/dotnet/framework/migration-guide/versions-and-dependencies
	/// </summary>
	public class DotNetVersion
	{
		private static readonly DotNetVersion _instance;
		
		static DotNetVersion() => _instance = new DotNetVersion();
		
		private DotNetVersion() { }
		
		public static DotNetVersion Instance => _instance;

		private bool HasVersion2To4FromRegistry(string targetVersion)
		{
			try
			{
				using RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\", false);
				
				if (ndpKey == null) return false;
				
				string[] subkeynames = ndpKey.GetSubKeyNames();
				
				foreach (string versionKeyName in subkeynames)
				{
					// Skips NDP subkeys whose names do not begin with "v".
					if (!versionKeyName.StartsWith("v")) continue;
					
					// Prefix match, so "v2.0" matches "v2.0.50727"; the "v4" subkey used by 4.5+
					// does not match "v4.0".
					if (versionKeyName.StartsWith(targetVersion, StringComparison.InvariantCultureIgnoreCase))
						return true;
				}
			}
			catch (Exception ex)
			{
				LastException = ex.Message + "\r\n" + ex.StackTrace;
			}

			return false;
		}

		private bool HasVersion45PlusFromRegistry(int targetVersion, bool checkPlus)
		{
			try
			{
				using RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", false);
				
				if (ndpKey == null) return false;
				
				// A missing Release value converts to 0, which maps to 0 and makes every 4.5+
				// check false.
				int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));

				// e.g. Release 528040 maps to 480: Has472Plus is true since 480 >= 472, but Has472
				// is false.
				return checkPlus ? Check45PlusDotVersion(releaseKey) >= targetVersion : Check45PlusDotVersion(releaseKey) == targetVersion;
			}
			catch (Exception ex)
			{
				LastException = ex.Message + "\r\n" + ex.StackTrace;
			}

			return false;
		}

		private static int Check45PlusDotVersion(int releaseKey)
		{
			// Thresholds run in descending order and the first match wins, so 461814 gives 472 (>=
			// 461808). Values below 378389 give 0, the 4.0 family.
			if (releaseKey >= 533320) return 481;
			if (releaseKey >= 528040) return 480;
			if (releaseKey >= 461808) return 472;
			if (releaseKey >= 461308) return 471;
			if (releaseKey >= 460798) return 470;
			if (releaseKey >= 394802) return 462;
			if (releaseKey >= 394254) return 461;
			if (releaseKey >= 393295) return 460;
			if (releaseKey >= 379893) return 452;
			if (releaseKey >= 378675) return 451;
			if (releaseKey >= 378389) return 450;

			// 4.0, 4.0.1, 4.0.2, 4.0.3
			return 0;
		}

		/// <summary>
		/// Returns the raw Release number: 0 if the value is absent, -1 if the key is missing or
		/// reading failed.
		/// </summary>
		public int Version45ReleaseKeyFromRegistry()
		{
			try
			{
				using RegistryKey ndpKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\", false);
				
				if (ndpKey != null)
				{
					int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));
					return releaseKey;
				}
			}
			catch (Exception ex)
			{
				LastException = ex.Message + "\r\n" + ex.StackTrace;
			}

			return -1;
		}

		public bool Has200 => HasVersion2To4FromRegistry("v2.0");
		/// <summary>
		/// Each Plus property ORs its own check with the next higher one, so Has200Plus is true if
		/// 2.0, 3.0 or 3.5 is found. Has400Plus also becomes true through a 4.5+ Release.
		/// Has350Plus looks at 3.5 only.
		/// </summary>
		public bool Has200Plus => Has200 || Has300Plus;
		public bool Has300 => HasVersion2To4FromRegistry("v3.0");
		public bool Has300Plus => Has300 || Has350Plus;
		public bool Has350 => HasVersion2To4FromRegistry("v3.5");
		public bool Has350Plus => Has350;
		public bool Has400 => HasVersion2To4FromRegistry("v4.0");
		public bool Has400Plus => Has400 || Has450Plus;
		
		public bool Has450 => HasVersion45PlusFromRegistry(450, false);
		public bool Has451 => HasVersion45PlusFromRegistry(451, false);
		public bool Has452 => HasVersion45PlusFromRegistry(452, false);
		public bool Has460 => HasVersion45PlusFromRegistry(460, false);
		public bool Has461 => HasVersion45PlusFromRegistry(461, false);
		public bool Has462 => HasVersion45PlusFromRegistry(462, false);
		public bool Has470 => HasVersion45PlusFromRegistry(470, false);
		public bool Has471 => HasVersion45PlusFromRegistry(471, false);
		public bool Has472 => HasVersion45PlusFromRegistry(472, false);
		public bool Has480 => HasVersion45PlusFromRegistry(480, false);
		public bool Has481 => HasVersion45PlusFromRegistry(481, false);
		
		public bool Has450Plus => HasVersion45PlusFromRegistry(450, true);
		public bool Has451Plus => HasVersion45PlusFromRegistry(451, true);
		public bool Has452Plus => HasVersion45PlusFromRegistry(452, true);
		public bool Has460Plus => HasVersion45PlusFromRegistry(460, true);
		public bool Has461Plus => HasVersion45PlusFromRegistry(461, true);
		public bool Has462Plus => HasVersion45PlusFromRegistry(462, true);
		public bool Has470Plus => HasVersion45PlusFromRegistry(470, true);
		public bool Has471Plus => HasVersion45PlusFromRegistry(471, true);
		public bool Has472Plus => HasVersion45PlusFromRegistry(472, true);
		public bool Has480Plus => HasVersion45PlusFromRegistry(480, true);
		public bool Has481Plus => HasVersion45PlusFromRegistry(481, true);

		/// <summary>
		/// Holds the message and stack trace of the most recent caught error; a later success does
		/// not clear it.
		/// </summary>
		public string LastException { get; private set; }
	}
}
