using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace BrasaTec.Tests
{
    static class TestFiles
    {
        /// <summary>The repository root: the first folder above the tests that holds BrasaTec.sln.</summary>
        public static readonly string Root = FindRoot();

        static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "BrasaTec.sln")))
                dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>A file built by another project of the solution, in the configuration of the tests.</summary>
        public static string BuiltFile(string projectFolder, string fileName)
        {
            var configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Parent.Name;
            return Path.Combine(Root, projectFolder, "bin", configuration, "net48", fileName);
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BrasaTec.Tests", Guid.NewGuid().ToString("N"))).FullName;
        }

        public static string Sha256Hex(byte[] data)
        {
            using (var sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(data).Select(b => b.ToString("x2")));
        }
    }
}
