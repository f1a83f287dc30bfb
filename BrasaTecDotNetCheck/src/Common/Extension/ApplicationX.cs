/*
 * Finds the file path of the running program (ExecutablePath) or of this assembly
 * (ExecutingAssemblyPath). Both read the assembly's CodeBase URI and demand path-discovery
 * permission before returning a file path. When there is no entry assembly, ExecutablePath instead
 * asks Win32 GetModuleFileName for the current process's executable and makes the result absolute.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;

namespace BrasaTec.Common.Extension
{
	/// <summary>
	/// https://stackoverflow.com/a/9128080
	/// </summary>
	public class ApplicationX
	{
		public static string ExecutablePath
		{
			get
			{
				string b = "";
				System.Reflection.Assembly assemblyObject = System.Reflection.Assembly.GetEntryAssembly();
				if (assemblyObject == null)
				{
					// A zero module handle makes GetModuleFileName report the executable file of
					// the current process.
					b = UnsafeGetFullPath(GetModuleFileNameLongPath(NullHandleRef).ToString());
				}
				else
				{
					Uri uri = new Uri(assemblyObject.CodeBase);
					b = uri.IsFile ? uri.LocalPath + Uri.UnescapeDataString(uri.Fragment) : uri.ToString();
				}
				if (new Uri(b).Scheme == "file")
					new FileIOPermission(FileIOPermissionAccess.PathDiscovery, b).Demand();
				return b;
			}
		}

		public static string ExecutingAssemblyPath
		{
			get
			{
				string b = "";
				System.Reflection.Assembly assemblyObject = System.Reflection.Assembly.GetExecutingAssembly();
				Uri uri = new Uri(assemblyObject.CodeBase);
				b = uri.IsFile ? uri.LocalPath + Uri.UnescapeDataString(uri.Fragment) : uri.ToString();
				if (new Uri(b).Scheme == "file")
					new FileIOPermission(FileIOPermissionAccess.PathDiscovery, b).Demand();
				return b;
			}
		}

		internal static string UnsafeGetFullPath(string fileName)
		{
			// The assert covers only GetFullPath; RevertAssert in finally drops it even if
			// GetFullPath throws.
			new FileIOPermission(PermissionState.None)
			{
				AllFiles = FileIOPermissionAccess.PathDiscovery
			}.Assert();
			try
			{
				return System.IO.Path.GetFullPath(fileName);
			}
			finally
			{
				CodeAccessPermission.RevertAssert();
			}
		}

		internal static HandleRef NullHandleRef = new HandleRef(null, IntPtr.Zero);

		public static StringBuilder GetModuleFileNameLongPath(HandleRef hModule)
		{
			StringBuilder sb = new StringBuilder(260);
			int bufferSizeMultiplier = 1;

			int size;
			// A result equal to the capacity together with last error 122 (insufficient buffer)
			// means the path was cut short. The capacity then grows to at least 780, 1300, 1820…
			// characters, capped at 32767.
			while ((size = GetModuleFileName(hModule, sb, sb.Capacity)) == sb.Capacity
				&& Marshal.GetLastWin32Error() == 122
				   && sb.Capacity < 32767)
			{
				bufferSizeMultiplier += 2;
				int newBufferSize = bufferSizeMultiplier * 260;

				if (newBufferSize > 32767)
					newBufferSize = 32767;

				sb.EnsureCapacity(newBufferSize);
			}

			// size is the number of characters written, without the terminator; a failed call
			// returns 0 and leaves an empty builder.
			sb.Length = size;
			return sb;
		}

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern int GetModuleFileName(HandleRef hModule, StringBuilder buffer, int length);
	}
}
