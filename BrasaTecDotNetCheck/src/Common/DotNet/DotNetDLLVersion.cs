/*
 * Reads version details of a file on disk and returns each as a string, or an empty string when
 * the path is null, the file does not exist, or reading throws. FileVersion and ProductVersion
 * read the file's Win32 version resource through FileVersionInfo. The three assembly methods load
 * the file with Assembly.ReflectionOnlyLoadFrom and read its name version, its runtime image
 * version, or a named argument of one of its attributes. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace BrasaTec.Common.DotNet
{
	public class DotNetDLLVersion
	{
		public string FileVersion(string path)
		{
			try
			{
				if (path == null || !path.CheckExistsFile()) return string.Empty;
				
				var myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
				var result = myFileVersionInfo.FileVersion;
				return result;
			}
			catch
			{
				return string.Empty;
			}
		}
		
		public string ProductVersion(string path)
		{
			try
			{
				if (path == null || !path.CheckExistsFile()) return string.Empty;
				
				var myFileVersionInfo = FileVersionInfo.GetVersionInfo(path);
				var result = myFileVersionInfo.ProductVersion;
				return result;
			}
			catch
			{
				return string.Empty;
			}
		}
		
		public string AssemblyVersion(string path)
		{
			try
			{
				if (path == null || !path.CheckExistsFile()) return string.Empty;
				
				var assembly = Assembly.ReflectionOnlyLoadFrom(path);
				
				if (assembly == null) return string.Empty;
				
				string version = assembly.GetName().Version.ToString(4);
				return version;
			}
			catch
			{
				return string.Empty;
			}
		}
		
		public string AssemblyImageRuntimeVersion(string path)
		{
			try
			{
				if (path == null || !path.CheckExistsFile()) return string.Empty;
				
				var assembly = Assembly.ReflectionOnlyLoadFrom(path);
				
				if (assembly == null) return string.Empty;
				
				string imageRutimeVersion = assembly.ImageRuntimeVersion;
				return imageRutimeVersion;
			}
			catch
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// https://stackoverflow.com/questions/39125156/programmatically-get-a-target-net-framework-version-of-a-target-executable
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public string AssemblyTargetFramework(string path)
		{
			try
			{
				if (path == null || !path.CheckExistsFile()) return string.Empty;
				
				var assembly = Assembly.ReflectionOnlyLoadFrom(path);
				
				IList<CustomAttributeData> attrDatas = assembly.GetCustomAttributesData();
				
				// Walks every attribute's named arguments and returns the first one named
				// FrameworkDisplayName, compared case-insensitively, whichever attribute carries
				// it.
				foreach (CustomAttributeData data in attrDatas)
				{
					if (data.NamedArguments == null) continue;
					
					foreach (var builder in data.NamedArguments)
					{
						var name = builder.MemberInfo.Name;
						if (!name.Equals("FrameworkDisplayName", StringComparison.InvariantCultureIgnoreCase)) continue;
						
						var tValue = builder.TypedValue;
						var value = tValue.Value;
						
						// A null argument value throws here and is caught, so the result is then
						// an empty string.
						return value.ToString();
					}
				}
			}
			catch
			{
			}

			return string.Empty;
		}
	}
}
