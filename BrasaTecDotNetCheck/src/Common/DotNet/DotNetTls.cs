/*
 * Reports how TLS is configured for this machine and process. It reads the SCHANNEL per-protocol
 * Client keys and the .NET Framework v4.0.30319 crypto values under HKLM, and it probes which
 * SecurityProtocolType values the running framework knows by name or accepts. One instance, built
 * in the static constructor, is reached through Instance and holds no state. The registry readers
 * return false with an out value of 0 when the key is missing or reading throws, and the public
 * wrappers then answer false. Callers therefore cannot tell a missing setting from one set to 0.
 */
using Microsoft.Win32;
using System;
using System.Net;

namespace BrasaTec.Common.DotNet
{
	public class DotNetTls
	{
		/// <summary>
		/// Numeric SecurityProtocolType values to pass to CanSetSecurityProtocol. They are flags
		/// and can be OR-ed, e.g. Tls12Value | Tls13Value = 3072 + 12288 = 15360.
		/// </summary>
		public const int SystemDefaultValue = 0;
		public const int Ssl3Value = 48;
		public const int Tls10Value = 192;
		public const int Tls11Value = 768;
		public const int Tls12Value = 3072;
		public const int Tls13Value = 12288;

		/// <summary>
		/// Member names checked by SecurityProtocolTypeHas; TLS 1.0 is the enum member "Tls", not
		/// "Tls10".
		/// </summary>
		public const string SystemDefaultEnum = "SystemDefault";
		public const string Ssl3Enum = "Ssl3";
		public const string Tls10Enum = "Tls";
		public const string Tls11Enum = "Tls11";
		public const string Tls12Enum = "Tls12";
		public const string Tls13Enum = "Tls13";

		/// <summary>
		/// Protocol subkey names inserted into the SCHANNEL path, e.g. ...\Protocols\TLS
		/// 1.2\Client.
		/// </summary>
		public const string Tls10Key = "TLS 1.0";
		public const string Tls11Key = "TLS 1.1";
		public const string Tls12Key = "TLS 1.2";
		public const string Tls13Key = "TLS 1.3";

		private const string SystemDefaultTlsVersionsKey = "SystemDefaultTlsVersions";
		private const string SchUseStrongCryptoKey = "SchUseStrongCrypto";
		private const string DisabledByDefaultKey = "DisabledByDefault";
		private const string EnabledKey = "Enabled";

		private static readonly DotNetTls _instance;

		static DotNetTls() => _instance = new DotNetTls();

		private DotNetTls() { }

		public static DotNetTls Instance => _instance;

		private bool GetTlsClientKeyIntFromRegistry(string tlsVersion, string key, out int value)
		{
			try
			{
				using RegistryKey tls12Key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\SecurityProviders\SCHANNEL\Protocols\" + tlsVersion + @"\Client", false);
				
				// A missing key returns false. A present key whose value is absent yields null
				// from GetValue, which Convert.ToInt32 turns into 0, so that case returns true
				// with 0.
				if (tls12Key != null)
				{
					int disabledByDefault = Convert.ToInt32(tls12Key.GetValue(key));
					value = disabledByDefault;
					return true;
				}
			}
			catch (Exception)
			{
			}

			value = 0;
			return false;
		}

		public bool RegistryKeyTlsClientDisabledByDefault(string tlsVersion)
		{
			bool result = GetTlsClientKeyIntFromRegistry(tlsVersion, DisabledByDefaultKey, out int disabledByDefault);
			// Only exactly 1 counts as set; 0, any other number, or a failed read gives false.
			if (result) return disabledByDefault == 1;
			return false;
		}

		public bool RegistryKeyTlsClientEnabled(string tlsVersion)
		{
			bool result = GetTlsClientKeyIntFromRegistry(tlsVersion, EnabledKey, out int enabled);
			if (result) return enabled == 1;
			return false;
		}

		/// <summary>
		/// https://support.fortra.com/doc0000050
		/// Support for TLS 1.1 and 1.2
		/// .NET Versions 2 to 4
		/// The following registry settings are required for supporting older .NET versions by .NET 4.6.2:
		/// • [HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\.NETFramework\v2.0.50727]
		///     "SchUseStrongCrypto"=dword:00000001
		/// • [HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\.NETFramework\v4.0.30319]
		///     "SchUseStrongCrypto"=dword:00000001
		/// 
		/// For x64 based platforms, two additional entries are needed:
		/// • [HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\.NETFramework\v2.0.50727]
		///     "SchUseStrongCrypto"=dword:00000001
		/// • [HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\.NETFramework\v4.0.30319]
		///     "SchUseStrongCrypto"=dword:00000001
		/// 
		/// The following registry settings are required for supporting .NET 4.6.2 to (optionally) inherit the OS crypto
		/// settings by default. This should be tested before deployment.
		/// • [HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\.NETFramework\v4.0.30319]
		///     "SystemDefaultTlsVersions"=dword:00000001
		/// 
		/// For 64 bit platforms, one additional entry is needed:
		/// • [HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\.NETFramework\v4.0.30319]
		///     "SystemDefaultTlsVersions"=dword:00000001
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private bool GetCryptoKeyIntFromRegistry(string key, out int value, bool wow64 = false)
		{
			// wow64 inserts WOW6432Node into the path, so the 32-bit view of the same v4.0.30319
			// settings is read instead of the native one.
			try
			{
				using RegistryKey cryptoKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE" + (wow64 ? @"\WOW6432Node" : "") + @"\Microsoft\.NETFramework\v4.0.30319", false);
				
				if (cryptoKey != null)
				{
					// As with the SCHANNEL reader, an absent value becomes 0 while the method
					// still returns true.
					int _value = Convert.ToInt32(cryptoKey.GetValue(key));
					value = _value;
					return true;
				}
			}
			catch (Exception)
			{
			}

			value = 0;
			return false;
		}

		public bool RegistrySystemDefaultTlsVersions(bool wow64)
		{
			bool result = GetCryptoKeyIntFromRegistry(SystemDefaultTlsVersionsKey, out int systemDefaultTlsVersions, wow64);
			if (result) return systemDefaultTlsVersions == 1;
			return false;
		}

		public bool RegistrySchUseStrongCrypto(bool wow64)
		{
			bool result = GetCryptoKeyIntFromRegistry(SchUseStrongCryptoKey, out int schUseStrongCrypto, wow64);
			if (result) return schUseStrongCrypto == 1;
			return false;
		}

		public bool SecurityProtocolTypeHas(string enumName)
		{
			return Extensions.EnumContainsName<SecurityProtocolType>(enumName);
		}

		/// <summary>
		/// Tries the assignment to learn whether the runtime accepts the value. The finally block
		/// restores the saved setting even after the true return, so the process-wide protocol is
		/// unchanged afterwards. A rejected value throws, is swallowed, and gives false.
		/// </summary>
		public bool CanSetSecurityProtocol(int value)
		{
			SecurityProtocolType protocolType = ServicePointManager.SecurityProtocol;

			try
			{
				ServicePointManager.SecurityProtocol = (SecurityProtocolType)value;
				return true;
			}
			catch
			{
			}
			finally
			{
				ServicePointManager.SecurityProtocol = protocolType;
			}

			return false;
		}
	}
}
