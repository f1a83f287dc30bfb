using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BrasaTec.Common.FileIO
{
    #region indiceIO Util  w/o dependancies

    /// <summary>
    /// Most helpers swallow exceptions and report failure as false, null, -1 or an empty string;
    /// those without a try block, such as DeleteFile and MoveFile, let exceptions through.
    /// </summary>
    public static class IoUtil
    {
        #region constants

        public static string GetCmdExePath
        {
            get
            {
                var sysFolder = Environment.SystemDirectory;
                // Built from the system directory; the file is not checked for existence.
                return Path.Combine(sysFolder, "cmd.exe");
            }
        }

        /// <summary> http://stackoverflow.com/questions/283456/how-can-i-get-the-assembly-file-version

        public static string AssemblyDirectory => Path.GetDirectoryName(AssemblyPath);

        /// <summary> http://www.2sil.com/ionet-backend/Content/Documentation/VersionOfExecutingAssembly_VersionNumberAndBuildDate.htm

        public static string AssemblyPath
        {
            get
            {
                // CodeBase is a file URI; unescaping turns sequences such as %20 back into the
                // characters of the real path.
                var codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                var uri = new UriBuilder(codeBase);
                var path = Uri.UnescapeDataString(uri.Path);
                return path;
            }
        }

        #endregion

        #region File Directory Utility Path Functions

        public static string GetApplicationName => AppDomain.CurrentDomain.FriendlyName;

        /// <summary>
        /// Gets the path of the specified file which must reside in the launch dir of our current process.
        /// If the specified dir does not exist, returns a string anyway that is the combination of the val of DllDirectory and name.
        /// </summary>
        /// <param name="name">Name of a file or directory in the current execution path for our app</param>
        /// <returns></returns>
        public static string GetAssemblyDirectoryChildPath(string name)
        {
            // Path.Combine returns name itself when name is rooted, so the result then lies
            // outside the assembly directory.
            return Path.Combine(AssemblyDirectory, name);
        }

        /// <param name="directory">Name of a file or directory in the current execution path for our app</param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetAssemblyDirectoryChildPath(string directory, string name)
        {
            return Path.Combine(AssemblyDirectory, directory, name);
        }

        /// <summary>
        ///     Convert any path (such as an absolute path, relative path or UNC path)
        ///     to a normalized string for comparison. All of the following paths have the same normalized path value:
        ///     c:\abc\def, C:\ABC\DeF, C:/ABC/DEF/, C:\...\DEF, c:\xyz\..\abc\def
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string NormalizePath(string path)
        {
            // http://stackoverflow.com/questions/3138278/compare-directory-paths-that-may-have-the-trailing-slash-printed-or-not -- Wow is this an ugly Framework!
            var fullPath = path;
            // absolute paths and UNC paths can be passed into new Uri(), but relative paths cannot...
            if (!IsAbsoluteLocalPath(path))
                fullPath = Path.GetFullPath(path);      // make an absolute path
            // this next step will collapse '..' and '\..\' and all "file-space reference links" (DOS COMMANDS: perhaps not links)
            var normPath = Path.GetFullPath(new Uri(fullPath).LocalPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            // Trailing separators are trimmed, so a drive root such as C:\ comes back as C:. Case
            // is kept; callers compare ignoring case.
            return normPath;
        }

        /// <summary>
        /// Return a normalized path derived from the filePath argument.
        /// The basepath is set to the direcotyPath argument. MUST NOT CONTAIN FILENAME.
        /// The relativePath includes the subdirectory paths and filename.
        /// http://stackoverflow.com/questions/56002/uri-to-return-to-same-page
        /// http://stackoverflow.com/questions/275689/how-to-get-relative-path-from-absolute-path
        /// </summary>
        /// <param name="filePath">The full-path for the file.</param>
        /// <param name="directoryPath">Path only. Must not include filename.</param>
        /// <returns></returns>
        public static string GetNormalizedChildPath(string filePath, string directoryPath)
        {
            // Example: filePath c:\a\b\f.txt with directoryPath c:\a gives c:\a\f.txt, since only
            // the file name is carried over.
            var normalizedFilepath = NormalizePath(filePath);
            var normalizedDirectoryPath = NormalizePath(directoryPath);
            var childFilePath = GetChildPath(normalizedDirectoryPath, Path.GetFileName(normalizedFilepath));
            return childFilePath;
        }

        /// <param name="filePath">The full-path for the file.</param>
        /// <param name="directoryPath">Path only. Must not include filename.</param>
        /// <returns></returns>
        public static bool IsInDirectory(string filePath, string directoryPath)
        {
            var normalizedFilepath = NormalizePath(filePath);
            var childFilePath = GetNormalizedChildPath(filePath, directoryPath);
            // True only for direct children, compared ignoring case: c:\a\f.txt is in c:\a, but
            // c:\a\b\f.txt is not.
            return string.Equals(normalizedFilepath, childFilePath, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool IsFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            try
            {
                // GetAttributes throws for a missing path, so a missing path is neither a file nor
                // a directory here or in IsDirectory.
                var attr = File.GetAttributes(path);
                return !attr.HasFlag(FileAttributes.Directory);
            }
            catch
            {
            }
            return false;
        }

        public static bool IsDirectory(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            try
            {
                var attr = File.GetAttributes(path);
                return attr.HasFlag(FileAttributes.Directory);
            }
            catch
            {
            }
            return false;
        }

        public static bool CheckExistsFile(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            try
            {
                return File.Exists(path);
            }
            catch
            {
            }
            return false;
        }

        public static bool CheckExistsDirectory(string path)
        {
            if (string.IsNullOrEmpty(path)) return false;
            try
            {
                var di = new DirectoryInfo(path);
                return di.Exists;
            }
            catch
            {
            }
            return false;
        }

        public static bool ChildExists(string directoryPath, string itemname)
        {
            var exists = CheckExistsDirectory(directoryPath);
            if (!exists)
                return false;
            // itemname may hold several components, as in bin\jadserv.exe; a file or a directory
            // of that name both count.
            var fname = Path.Combine(directoryPath, itemname);
            return (CheckExistsFile(fname) || CheckExistsDirectory(fname));
        }

        public static string CleanPath(string path)
        {
            if (CheckExistsFile(path))
            {
                var fi = new FileInfo(path);
                return fi.FullName;
            }
            // Paths that do not exist come back unchanged, relative or not; existing ones are
            // expanded to full paths.
            if (!CheckExistsDirectory(path)) return path;

            var di = new DirectoryInfo(path);
            return di.FullName;
        }

        public static bool ContainsBinDir(string path)
        {
            // True only when bin\jadserv.exe exists under path.
            return CheckExistsDirectory(path) && ChildExists(path, "bin") && ChildExists(path, @"bin\jadserv.exe");
        }

        public static bool ContainsDbDir(string path)
        {
            // deploy or system may be a file or a directory, since ChildExists accepts either.
            return ContainsDeployDir(path) || ContainsSystemDir(path);
        }

        public static bool ContainsDeployDir(string path)
        {
            return CheckExistsDirectory(path) && ChildExists(path, @"deploy");
        }

        public static bool ContainsSystemDir(string path)
        {
            return CheckExistsDirectory(path) && ChildExists(path, @"system");
        }

        public static bool CopyFile(string sourcePath, string destinationPath, bool overwrite, out string errorMessage)
        {
            if ((string.IsNullOrEmpty(sourcePath)) || (string.IsNullOrEmpty(destinationPath)))
            {
                errorMessage = "Invalid path.\nCouldn't copy <" + sourcePath + "> to <" + destinationPath + ">";
                return false;
            }
            try
            {
                // errorMessage is set on every path out of the method; it stays empty on success.
                errorMessage = "";
                // An existing directory as destination receives the file under its own name; any
                // other destination is used as the target file path.
                File.Copy(sourcePath,
                          IsDirectory(destinationPath) ? Path.Combine(destinationPath, Path.GetFileName(sourcePath)) : destinationPath, overwrite);
                return true;
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return false;
        }

        public static bool CopyDirectory(string sourceDirPath, string destDirPath, bool copySubDirs, bool overwriteFiles)
        {
            DirectoryInfo dir;
            try
            {
                dir = new DirectoryInfo(sourceDirPath);
                // A failure part way leaves the files already copied in place.
                DirectoryCopy(dir, destDirPath, copySubDirs, overwriteFiles);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private static void DirectoryCopy(DirectoryInfo dir, string destDirName, bool copySubDirs, bool overwriteFiles)
        {
            // Get the subdirectories for the specified directory.
            if (!dir.Exists)
            {
                throw new DirectoryNotFoundException
                    ("Source directory does not exist or could not be found: "
                     + dir.FullName);
            }

            // Subdirectories are listed before the destination is created, so a destination inside
            // the source is not copied into itself at this level.
            var dirs = dir.GetDirectories();
            // If the destination directory doesn't exist, create it. 
            if (!Directory.Exists(destDirName))
            {
                Directory.CreateDirectory(destDirName);
            }

            // Get the files in the directory and copy them to the new location.
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                var temppath = Path.Combine(destDirName, file.Name);
                // With overwriteFiles false, an existing target file throws and stops the whole
                // copy.
                file.CopyTo(temppath, overwriteFiles);
            }

            // If copying subdirectories, copy them and their contents to new location. 
            if (!copySubDirs) return;

            foreach (var subdir in dirs)
            {
                var temppath = Path.Combine(destDirName, subdir.Name);
                // Nested levels always copy subdirectories, since this point is reached only when
                // copySubDirs is true.
                DirectoryCopy(new DirectoryInfo(subdir.FullName), temppath, true, overwriteFiles);
            }
        }

        public static bool CreateFile(string path)
        {
            try
            {
                // Returns false when the file already exists; only a newly created file gives
                // true.
                if (!File.Exists(path))
                {
                    // The using block closes the handle File.Create returns, so the empty file can
                    // be opened elsewhere afterwards.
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

        public static bool CreateDirectory(string path)
        {
            try
            {
                // Creates missing parents too and succeeds on an existing directory, so an
                // existing path also returns true.
                var di = Directory.CreateDirectory(path);
                if (di.Exists)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool DeleteFile(string path)
        {
            // A missing file counts as deleted. Errors are not caught, so the method either
            // returns true or throws.
            if (!File.Exists(path)) return true;

            /* File readonly attribute will fail deletion */
            var attr = File.GetAttributes(path);

            // Read-only is cleared first because File.Delete refuses read-only files.
            if ((attr & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                attr &= ~FileAttributes.ReadOnly;
                File.SetAttributes(path, attr);
            }

            File.Delete(path);
            return true;
        }

        /// <summary>
        /// Inspired by: http://support.microsoft.com/kb/320432
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool DeleteDirectory(string path)
        {
            // A missing directory counts as deleted; on failure, items already removed stay
            // removed.
            if (!Directory.Exists(path)) return true;

            try
            {
                var root = new DirectoryInfo(path);
                DeleteFileSystemInfo(root);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool Exists(string path)
        {
            return (CheckExistsFile(path) || CheckExistsDirectory(path));
        }

        public static byte[] FileContentsAsBytes(string path)
        {
            try
            {
                // null both for a missing file and for a read failure.
                return File.Exists(path) ? File.ReadAllBytes(path) : null;
            }
            catch
            {
            }
            return null;
        }

        public static string FileContentsAsString(string path, bool utf8 = false)
        {
            try
            {
                if (!File.Exists(path))
                    return null;

                // ASCII is the default; bytes above 127 decode as '?'. A byte order mark at the
                // start still selects its own encoding.
                var encoding = Encoding.ASCII;
                if (utf8) encoding = Encoding.UTF8;

                return File.ReadAllText(path, encoding);  // Default to NON-utf8
            }
            catch
            {
            }
            return null;
        }

        public static IEnumerable<string> FileContentsAsStrings(string path, bool utf8 = false)
        {
            try
            {
                if (!File.Exists(path))
                    return null;

                // Same encoding rule as FileContentsAsString; null on a missing file or read
                // error.
                var encoding = Encoding.ASCII;
                if (utf8) encoding = Encoding.UTF8;

                return File.ReadAllLines(path, encoding);  // Default to NON-utf8
            }
            catch
            {
            }
            return null;
        }

        public static bool FileWriteBytes(string path, byte[] contents)
        {
            try
            {
                File.WriteAllBytes(path, contents);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static bool FileWriteLines(string path, string[] contents)
        {
            try
            {
                File.WriteAllLines(path, contents);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static bool FileWriteText(string path, string contents)
        {
            try
            {
                // WriteAllText writes UTF-8 without a byte order mark and replaces an existing
                // file; non-ASCII text reads back intact only with utf8 true.
                File.WriteAllText(path, contents);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static bool ChildFileExists(string directoryPath, string filename)
        {
            return CheckExistsFile(GetChildPath(directoryPath, filename));
        }

        public static bool ChildDirectoryExists(string basePath, string name, bool createDirectoryIfMissing = true)
        {
            // With the default createDirectoryIfMissing the directory is created first, so this
            // usually returns true; an existing file of that name blocks creation and gives false.
            return CheckExistsDirectory(GetChildDirectory(basePath, name, createDirectoryIfMissing));
        }
        /// <summary>
        /// Returns a directory path which is the specified child of the basepath. The name argument can include additional path components.
        /// If the directory exists then provide it. If it does not then create it.
        /// </summary>
        /// <param name="basePath"></param>
        /// <param name="name"></param>
        /// <param name="createDirectoryIfMissing"></param>
        /// <returns></returns>
        public static string GetChildDirectory(string basePath, string name, bool createDirectoryIfMissing = true)
        {
            try
            {
                // Empty string, not null, for missing arguments or failure.
                if ((string.IsNullOrEmpty(basePath)) || (string.IsNullOrEmpty(name))) return "";

                var subdirPath = Path.Combine(basePath, name);
                // The path is returned even when creation fails.
                if (!Exists(subdirPath) & createDirectoryIfMissing)
                    CreateDirectory(subdirPath);
                return subdirPath;
            }
            catch
            {
            }
            return "";
        }

        /// <summary>
        /// Returns an absolute path for a child of the given directory. NOTE: The file or directory does not need to exist
        /// </summary>
        /// <param name="directoryPath"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetChildPath(string directoryPath, string filename)
        {
            var path = Path.Combine(directoryPath, filename);
            return CleanPath(path);
        }

        public static string GetChildPath(string directoryPath, string directory, string filename)
        {
            var path = Path.Combine(directoryPath, directory, filename);
            return CleanPath(path);
        }
        public static List<FileInfo> GetDirectoryChildren(string path, string fileExtension)
        {
            var fileNames = new List<FileInfo>();
            if (!CheckExistsDirectory(path)) return fileNames;

            var di = new DirectoryInfo(path);
            var files = di.GetFiles();
            // Matches FileInfo.Extension exactly, leading dot and case included: ".exe" matches
            // a.exe but not b.EXE, and "exe" matches nothing. Top-level files only.
            fileNames.AddRange(files.Where(file => fileExtension == file.Extension));
            return fileNames;
        }

        public static FileVersionInfo GetExeVersion(string exepath)
        {
            // null when the file does not exist.
            return File.Exists(exepath) ? FileVersionInfo.GetVersionInfo(exepath) : null;
        }

        public static string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

        public static string GetFileName(string path)
        {
            return Path.GetFileName(path);
        }

        public static string GetFileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public static long GetFileSize(string path)
        {
            // -1 for a missing path or a folder.
            if (!CheckExistsFile(path)) return -1;

            var fInfo = new FileInfo(path);
            return fInfo.Length;
        }

        /*
          ProductMajorPart means "major version" of product.
          ProductMinorPart	means "minor version" of product.
          ProductBuildPart means  "build number" of product. - Version number
          ProductPrivatePart means "revision number" of product. - Build number
      */

        /// <summary>
        /// Server discovery protocol does not want a SI HotFix. It goes up to the build number in 3 octets of MajoPart,MinorPart and BuildPart
        /// Client handshake: Major(v2) and Minor(v3) blocks v4 and v5 are incorrect. v4 is the "Build" not "Version" and matters based on matching (Major,Minor,Build)
        /// And then the PrivatePart would reflect the Hotfix version.
        /// </summary>
        /// <param name="binpath"></param>
        /// <returns></returns>
        public static string GetJadeVersion(string binpath)
        {
            var jadepath = Path.Combine(binpath, "jade.exe");
            if (!File.Exists(jadepath))
                return "0.0.00.000";

            var jadeBPI = FileVersionInfo.GetVersionInfo(jadepath);
            var jadePatchLevel = jadeBPI.FilePrivatePart;

            // Only files directly in binpath are scanned.
            foreach (var filepath in Directory.GetFiles(binpath))
            { // exe or dll files
                // EndsWith is case-sensitive, so names ending in .EXE or .DLL are skipped.
                if (!(filepath.EndsWith(".exe") || filepath.EndsWith(".dll")) || !File.Exists(filepath)) continue;

                var fvi = FileVersionInfo.GetVersionInfo(filepath);
                // A file counts only if its major, minor and build match jade.exe; the highest
                // private part among them becomes the patch level.
                if (!jadeBPI.SameVersionMajorMinorBuild(fvi) || fvi.FilePrivatePart <= jadePatchLevel)
                    continue;

                jadePatchLevel = fvi.FilePrivatePart;
            }

            return $"{jadeBPI.FileMajorPart}.{jadeBPI.FileMinorPart}." +
                   $"{$"{jadeBPI.FileBuildPart}".PadLeft(2, '0')}." +
                   $"{$"{jadePatchLevel}".PadLeft(3, '0')}";
        }

        /// <summary>
        /// Returns base DIRECTORY path without trailing backslash of the path passed in. 
        /// 	Input :  c:\test\nothing.exe	               returns c:\test
        ///  	Input :  c:\test                               returns c:\
        /// Depends upon DirectoryInfo.Parent behavior.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetParentDirectory(string path)
        {
            var currdir = new DirectoryInfo(path);
            // A root has no parent, which gives an empty string.
            return currdir.Parent?.FullName ?? string.Empty;
        }

        /// <summary>
        /// A base directory holds bin\jadserv.exe plus a deploy or system entry; a bin directory
        /// holds jadserv.exe itself.
        /// </summary>
        public static bool IsBaseDir(string path)
        {
            return CheckExistsDirectory(path) && ContainsBinDir(path) && ContainsDbDir(path);
        }

        public static bool IsBinDir(string path)
        {
            return CheckExistsDirectory(path) && ChildExists(path, "jadserv.exe");
        }

        public static void MoveFile(string sourceFileName, string destFileName)
        {
            // Does nothing when the source is missing; other failures throw.
            if (!File.Exists(sourceFileName)) return;
            File.Move(sourceFileName, destFileName);
        }

        public static bool RenameFile(string sourceFileName, string destFileName)
        {
            try
            {
                if (!File.Exists(sourceFileName)) return false;
                // File.Move fails when destFileName exists, which gives false here.
                File.Move(sourceFileName, destFileName);
                return true;
            }
            catch
            {
            }
            return false;
        }

        public static bool RenameDirectory(string sourceDirName, string destDirName)
        {
            try
            {
                if (!Directory.Exists(sourceDirName)) return false;
                Directory.Move(sourceDirName, destDirName);
                return true;
            }
            catch
            {
            }
            return false;
        }
        public static bool FileRemoveReadOnlyAttribute(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    var fi = new FileInfo(filePath);
                    if (fi.IsReadOnly)
                    {
                        fi.IsReadOnly = false;
                    }

                    // True for any existing file, read-only or not.
                    return true;
                }
            }
            catch
            { }
            return false;
        }

        #endregion

        #region recursive delete helper (internal only)

        /// <summary> 
        /// Deletes any read-only items (directories or files) before deleting the given parent file or directory. 
        /// </summary> 
        /// <param name="fsi"></param>
        public static void DeleteFileSystemInfo(FileSystemInfo fsi)
        {
            // Attributes are reset to Normal before each delete so read-only entries do not block
            // it.
            fsi.Attributes = FileAttributes.Normal;

            var di = fsi as DirectoryInfo; // If the FileSystemInfo is a DirectoryInfo, it can contain children.
            // Children are deleted first because Delete without recursion needs an empty
            // directory.
            if (di != null)
                foreach (var childInfo in di.GetFileSystemInfos())
                    DeleteFileSystemInfo(childInfo);

            fsi.Delete();
        }

        #endregion

        #region Path helper functions

        public static bool HasFiles(string path)
        {
            try
            {
                var di = new DirectoryInfo(path);
                // Counts only files directly in path, not in subdirectories.
                return (di.Exists) && (di.GetFiles("*.*").Length != 0);
            }
            catch
            {
            }
            return false;
        }

        public static string GetAbsolutePath(string path)
        {
            try
            {
                return Path.GetFullPath(path);
            }
            catch
            {
            }
            // Input that cannot be resolved comes back unchanged, so the caller cannot tell
            // failure from success.
            return path;
        }

        public static string GetAbsolutePath(string path, string basePath)
        {
            try
            {
                // Path.Combine drops basePath when path is rooted. basePath must be absolute, or
                // the Uri constructor throws and path comes back unchanged.
                var combinedPath = Path.Combine(basePath, path);
                return Path.GetFullPath(new Uri(combinedPath).LocalPath);
            }
            catch
            {
            }
            return path;
        }

        public static bool IsAbsoluteLocalPath(string path)
        {
            // Needs more than three characters with ":\" or ":/" at the second and third
            // positions, so C:\ itself and UNC paths give false; the first character is not
            // checked.
            if ((path == null) || (path.Length <= 3)) return false;
            var dirSep = path.Substring(1, 2);
            return dirSep.Equals(@":\", StringComparison.InvariantCultureIgnoreCase) || dirSep.Equals(@":/", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Evaluates whether the path is UNC formatted \\host\shared - IE starts with the two '\'
        /// This method does NOT check for existance or attempt to validate.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsAbsoluteUNCPath(string path)
        {
            // Also needs more than three characters, so \\a gives false.
            if ((path == null) || (path.Length <= 3)) return false;
            return path.StartsWith(@"\\");
        }

        public static string GetFilePathInDirectory(string path, string newDirectoryPath)
        {
            try
            {
                // Keeps only the file name of path and places it under newDirectoryPath; on
                // failure the input comes back.
                var fileName = Path.GetFileName(path);
                var newPath = Path.Combine(newDirectoryPath, fileName);
                return newPath;
            }
            catch
            {
            }
            return path;
        }

        #endregion
    }

    #endregion

    #region class PEinfo

    /// <summary>
    /// Reads a whole file into memory and parses the DOS header, DOS stub and COFF file header in
    /// file order; only Machine is consulted, by GetArchitectureIs64Bit.
    /// </summary>
    public class PeInfo
    {
        #region Structure Data

        /// <summary>
        /// Dos头结构
        /// </summary>
        private class DosHeader
        {
            #region 构造函数
            #endregion

            #region 字段
            /// <summary>
            /// Index开始位置
            /// </summary>
            public long FileStarIndex;

            /// <summary>
            /// Index结束位置
            /// </summary>
            public long FileEndIndex;

            /// <summary>
            /// 文件标志
            /// </summary>
            public byte[] EMagic = new byte[2];

            /// <summary>
            /// 最后页字节数
            /// </summary>
            public byte[] ECblp = new byte[2];

            /// <summary>
            /// 文件页总数
            /// </summary>
            public byte[] ECp = new byte[2];

            /// <summary>
            /// 重定位项数目
            /// </summary>
            public byte[] ECrlc = new byte[2];

            /// <summary>
            /// 首部尺寸
            /// </summary>
            public byte[] ECparhdr = new byte[2];

            /// <summary>
            /// 最小附加段
            /// </summary>
            public byte[] EMinalloc = new byte[2];

            /// <summary>
            /// 最大附加段
            /// </summary>
            public byte[] EMaxalloc = new byte[2];

            /// <summary>
            /// 初始化堆栈(SS)位置
            /// </summary>
            public byte[] ESs = new byte[2];

            /// <summary>
            /// 初始化堆栈(SP)位置
            /// </summary>
            public byte[] ESp = new byte[2];

            /// <summary>
            /// 文件校验和
            /// </summary>
            public byte[] ECsum = new byte[2];

            /// <summary>
            /// 初始化指令指针(IP)位置
            /// </summary>
            public byte[] EIp = new byte[2];

            /// <summary>
            /// 初始化指令指针(CS)位置
            /// </summary>
            public byte[] ECs = new byte[2];

            /// <summary>
            /// 重定位表地址
            /// </summary>
            public byte[] ERva = new byte[2];

            /// <summary>
            /// 覆盖号
            /// </summary>
            public byte[] EFg = new byte[2];

            /// <summary>
            /// 保留字
            /// </summary>
            public byte[] EBl1 = new byte[8];

            /// <summary>
            /// OEM标识符
            /// </summary>
            public byte[] EOemid = new byte[2];

            /// <summary>
            /// OEM信息
            /// </summary>
            public byte[] EOeminfo = new byte[2];

            /// <summary>
            /// 保留字
            /// </summary>
            public byte[] EBl2 = new byte[20];

            /// <summary>
            /// 新EXE头的文件地址
            /// </summary>
            public byte[] EPestar = new byte[2];
            #endregion
        }

        /// <summary>
        /// Dos存根
        /// </summary>
        private class DosStub
        {
            #region 构造函数
            /// <summary>
            /// 构造函数传入大小
            /// </summary>
            /// <param name="size">数据大小</param>
            public DosStub(long size)
            {
                DosStubData = new byte[size];
            }
            #endregion

            #region 字段
            /// <summary>
            /// 提示内容数据
            /// </summary>
            public byte[] DosStubData;

            /// <summary>
            /// Index开始位置
            /// </summary>
            public long FileStarIndex;

            /// <summary>
            /// Index结束位置
            /// </summary>
            public long FileEndIndex;
            #endregion
        }

        /// <summary>
        /// PE头
        /// </summary>
        private class PeHeader
        {
            #region 构造函数
            #endregion

            #region 字段
            /// <summary>
            /// Index开始位置
            /// </summary>
            public long FileStarIndex;

            /// <summary>
            /// Index结束位置
            /// </summary>
            public long FileEndIndex;

            /// <summary>
            /// 固定头标志
            /// </summary>
            public byte[] Header = new byte[4];

            /// <summary>
            /// 机器类型
            /// </summary>
            public byte[] Machine = new byte[2];

            /// <summary>
            /// 文件块有几大块
            /// </summary>
            public byte[] NumberOfSections = new byte[2];

            /// <summary>
            /// 文件创建日期和时间
            /// </summary>
            public byte[] TimeDateStamp = new byte[4];

            /// <summary>
            /// 指后COFF符号表的文件偏移量，此符号表为调试程序所用
            /// </summary>
            public byte[] PointerToSymbolTable = new byte[4];

            /// <summary>
            /// 文件中符号表的长度，此符号表位于COFF文件尾部
            /// </summary>
            public byte[] NumberOfSymbols = new byte[4];

            /// <summary>
            /// 可选头的大小字节数,将OPTIONAL_HEADER32作为扩展，可选头的大小字节数会增加
            /// </summary>
            public byte[] SizeOfOptionalHeader = new byte[2];

            /// <summary>
            /// 文件属性
            /// </summary>
            public byte[] Characteristics = new byte[2];
            #endregion
        }

        #endregion

        #region  Function

        private readonly byte[] _peFileByte;
        private long _peFileIndex;

        /// <summary>
        /// 载入文件
        /// </summary>
        /// <param name="fileName">文件路径</param>
        public PeInfo(string fileName)
        {
            // The entire file is buffered, so memory grows with file size. A missing or too short
            // file makes the constructor throw.
            var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);

            _peFileByte = new byte[fs.Length];
            fs.Read(_peFileByte, 0, _peFileByte.Length);
            fs.Close();

            // Order matters: each loader continues at _peFileIndex where the previous one stopped.
            LoadDosHeader();
            LoadDosStub();
            LoadPeHeader();
        }

        /// <summary>
        /// 获取程序是否为64为平台
        /// </summary>
        /// <returns></returns>
        public bool GetArchitectureIs64Bit()
        {
            // BitConverter gives bytes in host order, which matches the little-endian Machine
            // field on a little-endian host; only the low two bytes are compared.
            var ec8664 = BitConverter.GetBytes(0x8664);
            return (_peHeader.Machine[0] == ec8664[0] && _peHeader.Machine[1] == ec8664[1]);
        }

        /// <summary>
        /// byte反转成long
        /// </summary>
        /// <param name="data">byte数据</param>
        /// <returns>long数据</returns>
        private static long GetLong(byte[] data)
        {
            var returnValue = string.Empty;

            // Bytes are taken last to first, treating data as little-endian: {0x3C, 0x01} builds
            // "013C", which is 316. Arrays longer than four bytes give 0.
            if (data.Length <= 4)
            {
                for (var i = data.Length - 1; i != -1; i--)
                {
                    returnValue += data[i].ToString("X02", CultureInfo.InvariantCulture);
                }
            }
            else
            {
                return 0;
            }

            return Convert.ToInt64(returnValue, 16);
        }

        private DosHeader _dosHeader;

        /// <summary>
        /// 载入Dos头
        /// </summary>
        private void LoadDosHeader()
        {
            _dosHeader = new DosHeader {FileStarIndex = _peFileIndex};

            Loadbyte(ref _dosHeader.EMagic);
            Loadbyte(ref _dosHeader.ECblp);
            Loadbyte(ref _dosHeader.ECp);
            Loadbyte(ref _dosHeader.ECrlc);
            Loadbyte(ref _dosHeader.ECparhdr);
            Loadbyte(ref _dosHeader.EMinalloc);
            Loadbyte(ref _dosHeader.EMaxalloc);
            Loadbyte(ref _dosHeader.ESs);
            Loadbyte(ref _dosHeader.ESp);
            Loadbyte(ref _dosHeader.ECsum);
            Loadbyte(ref _dosHeader.EIp);
            Loadbyte(ref _dosHeader.ECs);
            Loadbyte(ref _dosHeader.ERva);
            Loadbyte(ref _dosHeader.EFg);
            Loadbyte(ref _dosHeader.EBl1);
            Loadbyte(ref _dosHeader.EOemid);
            Loadbyte(ref _dosHeader.EOeminfo);
            Loadbyte(ref _dosHeader.EBl2);
            // The fields before this one add up to 60 bytes, so EPestar is read at offset 60 and
            // the header ends at 62. Only two bytes are read, which holds offsets up to 65535.
            Loadbyte(ref _dosHeader.EPestar);

            _dosHeader.FileEndIndex = _peFileIndex;
        }

        private DosStub _dosStub;

        /// <summary>
        /// 载入Dos存根
        /// </summary>
        private void LoadDosStub()
        {
            // The stub spans from offset 62 to the PE header offset; an offset below 62 gives a
            // negative size and the allocation throws.
            var size = GetLong(_dosHeader.EPestar) - _peFileIndex;
            _dosStub = new DosStub(size) {FileStarIndex = _peFileIndex};

            Loadbyte(ref _dosStub.DosStubData);

            _dosStub.FileEndIndex = _peFileIndex;
        }

        private PeHeader _peHeader;

        /// <summary>
        /// 载入PE头
        /// </summary>
        private void LoadPeHeader()
        {
            _peHeader = new PeHeader {FileStarIndex = _peFileIndex};
            // Starts at the offset from EPestar, since the stub read ended there; Machine follows
            // the 4-byte signature.
            Loadbyte(ref _peHeader.Header);
            Loadbyte(ref _peHeader.Machine);
            Loadbyte(ref _peHeader.NumberOfSections);
            Loadbyte(ref _peHeader.TimeDateStamp);
            Loadbyte(ref _peHeader.PointerToSymbolTable);
            Loadbyte(ref _peHeader.NumberOfSymbols);
            Loadbyte(ref _peHeader.SizeOfOptionalHeader);
            Loadbyte(ref _peHeader.Characteristics);

            _peHeader.FileEndIndex = _peFileIndex;
        }

        /// <summary>
        /// 载入byte
        /// </summary>
        /// <param name="data">byte</param>
        private void Loadbyte(ref byte[] data)
        {
            // Copies data.Length bytes from the current offset and advances it; reading past the
            // end of the file throws IndexOutOfRangeException.
            for (var i = 0; i != data.Length; i++)
            {
                data[i] = _peFileByte[_peFileIndex];
                _peFileIndex++;
            }
        }
        #endregion
    }
    #endregion
}
