/*
 * Builds a report on the machine's .NET installation and on BrasaTec DLLs, key by key, through
 * IniStatic.IniWriteValue to the file at iniPath. Run first records the time, the .NET version
 * flags and the TLS settings. It then takes each "--check=" path and passes it to
 * WriteVersionInfo, which adds version fields and SHA-1/SHA-256 hashes under a section named for
 * that file. Started with no arguments, the program checks the DLLs beside its own executable and
 * launches two copies of itself for the i686 and x64 download folders; all of them write to the
 * same file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using BrasaTec.Common.Extension;
using BrasaTec.Common.FileIO; // IoUtil
using BrasaTec.Common.Crypto; // HashUtil
using BrasaTec.Common.Crypto.Certificate;
using BrasaTec.Common.DotNet; // DotNetDLLVersion;

namespace BrasaTec
{
	public class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		public static int Main(string[] args)
		{
			BrasaTecDotNetCheck c = new BrasaTecDotNetCheck();
			return c.Run(args);
		}
	}

	class BrasaTecDotNetCheck
	{
		/// <summary>
		/// Folder names of the two per-architecture download trees. Run looks for DLLs under
		/// "..\&lt;name&gt;\download\bin\", and WriteVersionInfo uses the names to tell the two
		/// copies of a DLL apart.
		/// </summary>
		const string I686 = "i686-msoft-win32-ansi";
		const string X64 = "x64-msoft-win64-ansi";
		/// <summary>
		/// Does nothing for a path that IoUtil.CheckExistsFile rejects. Checking the same file
		/// twice writes the same section and keys again.
		/// </summary>
		static void WriteVersionInfo(string path, string iniPath)
		{
			if(!IoUtil.CheckExistsFile(path))
				return;

			

			try
			{
				string nameOnly = Path.GetFileName(path);
				string arch = "";
				// arch stays empty unless EndsWithI matches one of the two "download\bin" folders:
				// "...\x64-msoft-win64-ansi\download\bin\BrasaTec.Foo.dll" sets X64. DLLs beside
				// the executable keep the bare file name as their section.
				if(path.EndsWithI(I686 + "\\download\\bin\\" + nameOnly))
				{
					arch = I686;
				}

				if(path.EndsWithI(X64 + "\\download\\bin\\" + nameOnly))
				{
					arch = X64;
				}

				// HashUtil returns an empty string when hashing fails, and that empty value is
				// still written.
				DotNetDLLVersion v = new DotNetDLLVersion();
				
				string assemblyVersion = v.AssemblyVersion(path);
				string versionUsedInCompilation = v.AssemblyImageRuntimeVersion(path);
				string versionFrameWorkUsedInCompilation = v.AssemblyTargetFramework(path);

				string fileVersion = v.FileVersion(path);
				string productVersion = v.ProductVersion(path);

				// The architecture prefix keeps the i686 and x64 copies of the same DLL from
				// overwriting each other's keys in the shared report, e.g.
				// "x64-msoft-win64-ansi|BrasaTec.Foo.dll".
				string fileId = nameOnly;
				if(arch.Length > 0)
				{
					fileId = arch + "|" + nameOnly;
				}

				// If a lookup above or a write here throws, the empty catch below ends this file's
				// entries silently. Earlier writes are not undone, and Run moves on to the next
				// path.
				IniStatic.IniWriteValue(fileId, "AssemblyVersion", assemblyVersion, iniPath);
				IniStatic.IniWriteValue(fileId, "AssemblyFileVersion", fileVersion, iniPath);
				IniStatic.IniWriteValue(fileId, "AssemblyInformationalVersion", productVersion, iniPath);
				IniStatic.IniWriteValue(fileId, "TargetFramework", versionFrameWorkUsedInCompilation, iniPath);
				IniStatic.IniWriteValue(fileId, "ImageRuntimeVersion", versionUsedInCompilation, iniPath);
				IniStatic.IniWriteValue(fileId, "SHA1", HashUtil.DoSHA1(path), iniPath);
				IniStatic.IniWriteValue(fileId, "SHA256", HashUtil.DoSHA256(path), iniPath);
			}
			catch{}
		}

		/// <summary>
		/// The flags come from the original args only. The "--batch" the parent later adds to its
		/// own generated list does not set batch, so a parent started with no arguments still waits
		/// at the end. A quoted "--ini=" value has its quotes trimmed.
		/// </summary>
		public int Run(string[] args)
		{
			bool batch = false;
			bool isChild = false;
			string iniArg = "";
			foreach(string arg in args)
			{
				if(arg.StartsWithI("--batch"))
					batch = true;

				if(arg.StartsWithI("--child"))
					isChild = true;

				if(arg.StartsWithI("--ini="))
				{
					iniArg = arg.Substring("--ini=".Length).Trim(new char[]{'"'});
				}
			}

			// Children are started without "--ini=", and a parent spawns children only when it has
			// no arguments at all. As a result, parent and children always land on this same
			// default file beside the executable.
			string exePath = ApplicationX.ExecutablePath;
			string exeParent = IoUtil.GetParentDirectory(exePath);
			string iniPath = IoUtil.GetChildPath(exeParent , "BrasaTecDotNetCheck.ini");

			if(!string.IsNullOrEmpty(iniArg))
			{
				iniPath = iniArg;
			}

			// Each field and the "timestamp" key take their own reading of DateTime.Now in local
			// time.
			IniStatic.IniWriteValue<Int32>("Updated", "year", DateTime.Now.Year, iniPath);
			IniStatic.IniWriteValue<Int32>("Updated", "month", DateTime.Now.Month, iniPath);
			IniStatic.IniWriteValue<Int32>("Updated", "day", DateTime.Now.Day, iniPath);
			IniStatic.IniWriteValue<Int32>("Updated", "hour", DateTime.Now.Hour, iniPath);
			IniStatic.IniWriteValue<Int32>("Updated", "minute", DateTime.Now.Minute, iniPath);
			IniStatic.IniWriteValue<Int32>("Updated", "second", DateTime.Now.Second, iniPath);
			IniStatic.IniWriteValue("Updated", "timestamp", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), iniPath);

			// Key names are the digits of the DotNetVersion property they come from, e.g. Has462
			// becomes "462" and Has462Plus becomes "462plus".
			IniStatic.IniWriteValue<bool>("OS", "200", DotNetVersion.Instance.Has200, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "200plus", DotNetVersion.Instance.Has200Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "300", DotNetVersion.Instance.Has300, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "300plus", DotNetVersion.Instance.Has300Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "350", DotNetVersion.Instance.Has350, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "350plus", DotNetVersion.Instance.Has350Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "400", DotNetVersion.Instance.Has400, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "400plus", DotNetVersion.Instance.Has400Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "450", DotNetVersion.Instance.Has450, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "451", DotNetVersion.Instance.Has451, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "452", DotNetVersion.Instance.Has452, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "450plus", DotNetVersion.Instance.Has450Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "451plus", DotNetVersion.Instance.Has451Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "452plus", DotNetVersion.Instance.Has452Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "460", DotNetVersion.Instance.Has460, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "461", DotNetVersion.Instance.Has461, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "462", DotNetVersion.Instance.Has462, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "460plus", DotNetVersion.Instance.Has460Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "461plus", DotNetVersion.Instance.Has461Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "462plus", DotNetVersion.Instance.Has462Plus, iniPath);

			IniStatic.IniWriteValue<bool>("OS", "470", DotNetVersion.Instance.Has470, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "471", DotNetVersion.Instance.Has471, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "472", DotNetVersion.Instance.Has472, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "470plus", DotNetVersion.Instance.Has470Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "471plus", DotNetVersion.Instance.Has471Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "472plus", DotNetVersion.Instance.Has472Plus, iniPath);

			IniStatic.IniWriteValue<bool>("OS", "480", DotNetVersion.Instance.Has480, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "481", DotNetVersion.Instance.Has481, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "480plus", DotNetVersion.Instance.Has480Plus, iniPath);
			IniStatic.IniWriteValue<bool>("OS", "481plus", DotNetVersion.Instance.Has481Plus, iniPath);

			IniStatic.IniWriteValue<Int32>("OS", "45releasekey", DotNetVersion.Instance.Version45ReleaseKeyFromRegistry(), iniPath);


			IniStatic.IniWriteValue<bool>("TLS", "SecurityProtocolTypeHasSystemDefault", DotNetTls.Instance.SecurityProtocolTypeHas(DotNetTls.SystemDefaultEnum), iniPath);
			
			IniStatic.IniWriteValue<bool>("TLS", "SecurityProtocolTypeHasSsl3", DotNetTls.Instance.SecurityProtocolTypeHas(DotNetTls.Ssl3Enum), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "SecurityProtocolTypeHasTls10", DotNetTls.Instance.SecurityProtocolTypeHas(DotNetTls.Tls10Enum), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "SecurityProtocolTypeHasTls11", DotNetTls.Instance.SecurityProtocolTypeHas(DotNetTls.Tls11Enum), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "SecurityProtocolTypeHasTls12", DotNetTls.Instance.SecurityProtocolTypeHas(DotNetTls.Tls12Enum), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "SecurityProtocolTypeHasTls13", DotNetTls.Instance.SecurityProtocolTypeHas(DotNetTls.Tls13Enum), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "CanSetSecurityProtocolSystemDefault", DotNetTls.Instance.CanSetSecurityProtocol(DotNetTls.SystemDefaultValue), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "CanSetSecurityProtocolSsl3", DotNetTls.Instance.CanSetSecurityProtocol(DotNetTls.Ssl3Value), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "CanSetSecurityProtocolTls10", DotNetTls.Instance.CanSetSecurityProtocol(DotNetTls.Tls10Value), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "CanSetSecurityProtocolTls11", DotNetTls.Instance.CanSetSecurityProtocol(DotNetTls.Tls11Value), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "CanSetSecurityProtocolTls12", DotNetTls.Instance.CanSetSecurityProtocol(DotNetTls.Tls12Value), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "CanSetSecurityProtocolTls13", DotNetTls.Instance.CanSetSecurityProtocol(DotNetTls.Tls13Value), iniPath);

			IniStatic.IniWriteValue<bool>("TLS", "SystemDefaultTlsVersions", DotNetTls.Instance.RegistrySystemDefaultTlsVersions(false), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "SchUseStrongCrypto", DotNetTls.Instance.RegistrySchUseStrongCrypto(false), iniPath);

			IniStatic.IniWriteValue<bool>("TLS", "EnabledTls10", DotNetTls.Instance.RegistryKeyTlsClientEnabled(DotNetTls.Tls10Key), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "EnabledTls11", DotNetTls.Instance.RegistryKeyTlsClientEnabled(DotNetTls.Tls11Key), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "EnabledTls12", DotNetTls.Instance.RegistryKeyTlsClientEnabled(DotNetTls.Tls12Key), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "EnabledTls13", DotNetTls.Instance.RegistryKeyTlsClientEnabled(DotNetTls.Tls13Key), iniPath);

			IniStatic.IniWriteValue<bool>("TLS", "DisabledByDefaultTls10", DotNetTls.Instance.RegistryKeyTlsClientDisabledByDefault(DotNetTls.Tls10Key), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "DisabledByDefaultTls11", DotNetTls.Instance.RegistryKeyTlsClientDisabledByDefault(DotNetTls.Tls11Key), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "DisabledByDefaultTls12", DotNetTls.Instance.RegistryKeyTlsClientDisabledByDefault(DotNetTls.Tls12Key), iniPath);
			IniStatic.IniWriteValue<bool>("TLS", "DisabledByDefaultTls13", DotNetTls.Instance.RegistryKeyTlsClientDisabledByDefault(DotNetTls.Tls13Key), iniPath);
			
			// commandLine is replaced only in the parent case, so a child, or any run given
			// arguments, processes exactly the "--check=" paths it received.
			string[] commandLine = args;
			// check both the dlls and the arguments are not both set - this would loop!
			if(!isChild && args.Length == 0)
			{
				// The parent only checks DLLs beside its own executable, passing their full paths, so
				// they are found whatever the current directory.
				List<string> thisDlls = GetBrasaTecDlls(exeParent);
				// The parent's own paths stay separate array elements and are never parsed from a
				// string, so they need no quotes.
				List<string> thisCmdLine = new List<string>() { "--batch" };
				thisCmdLine.AddRange(
					thisDlls.Select(serverFile => Path.GetFullPath(serverFile))
					.Select(fileName => "--check=" + fileName));

				commandLine = thisCmdLine.ToArray();


				// This relative folder resolves against the process's current directory, not the
				// executable's folder. A missing folder gives an empty list, and the child is
				// still started with just "--batch --child".
				List<string> i686Dlls = GetBrasaTecDlls("..\\" + I686 + "\\download\\bin\\");
				// Child arguments are joined into one command-line string, so each path is quoted
				// to keep spaces intact; the loop below trims the quotes again.
				List<string> i686CmdLine = new List<string>() { "--batch", "--child" };
				i686CmdLine.AddRange(
					i686Dlls.Select(i686File => Path.GetFullPath(i686File))
					.Select(fileName => "--check=\"" + fileName + "\""));
				// Process.Start returns without waiting, so both children run alongside the parent
				// and each other while all write to the same INI file.
				System.Diagnostics.Process.Start(exePath, string.Join(" ", i686CmdLine));

				List<string> x64Dlls = GetBrasaTecDlls("..\\" + X64 + "\\download\\bin\\");
				List<string> x64CmdLine = new List<string>() { "--batch", "--child" };
				x64CmdLine.AddRange(
					x64Dlls.Select(x64File => Path.GetFullPath(x64File))
					.Select(fileName => "--check=\"" + fileName + "\""));
				System.Diagnostics.Process.Start(exePath, string.Join(" ", x64CmdLine));
			}

			foreach(string arg in commandLine)
			{
				// Other arguments are ignored here, and a bare "--check=" gives an empty name and
				// is skipped.
				if(arg.StartsWithI("--check="))
				{
					string file = arg.Substring("--check=".Length).Trim(new char[]{'"'});
					if(file.Length > 0)
					{
						WriteVersionInfo(file, iniPath);
					}
				}
			}

			if(batch)
				return 0;
			// Without "--batch" from the original args, the console is held open by waiting on
			// input before returning 0.
			Console.WriteLine("Press any key to exit.");
			Console.Read();

			return 0;
		}
		/// <summary>
		/// Returns full paths of "BrasaTec.*.dll" in the top level of dirPath only, or an empty list
		/// if the folder is missing or unreadable, with the error printed to the console.
		/// </summary>
		static List<string> GetBrasaTecDlls(string dirPath)
		{
			List<string> files = new List<string>();
			try
			{
				if(IoUtil.CheckExistsDirectory(dirPath))
				{
					string fullDirPath = Path.GetFullPath(dirPath);
					var dir = new System.IO.DirectoryInfo(fullDirPath);
					// Only names with a further dot-separated part, such as "BrasaTec.Foo.dll",
					// fit this pattern.
					System.IO.FileInfo[] dllFiles = dir.GetFiles("BrasaTec.*.dll", System.IO.SearchOption.TopDirectoryOnly);
					files.AddRange(
						dllFiles.Select(fileInfo => fileInfo.FullName));
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex);
			}
			return files;
		}
	}
}
