/*
 * Wraps one DirectoryInfo, held in _di, and offers copy, delete, attribute-clearing and listing
 * operations on that folder. _di is set by Path or by the internal constructor that Parent and
 * Root use. The public constructor leaves it null, so Path must be called before any other member.
 * Deletion takes two routes: EmptyFolder clears ReadOnly through ClearReadOnlyRecurse and then
 * deletes files and subfolders, gathering per-item errors into one exception, while
 * DeleteRecursive walks the tree through DeleteFileSystemInfo and resets attributes on each entry
 * before deleting it. Listings are CRLF-separated lines of pipe-separated fields: full name, last
 * write time and, for files, size.
 */
using System;
using System.IO;
using BrasaTec.Common.Extension;

namespace BrasaTec.Common.IO
{
    // Wrapper per gli aspetti relativi a directory fisiche su filesystem.

    // Classe DirectoryInfo:
    // http://msdn.microsoft.com/en-us/library/system.io.directoryinfo_members.aspx

    public class DNDirectory
    {
        private DirectoryInfo _di;

        public DNDirectory()
        {
        }

        /// <summary>
        /// Used by Parent and Root to wrap an existing DirectoryInfo without going through Path.
        /// </summary>
        internal DNDirectory(DirectoryInfo info)
        {
            _di = info;
        }

        public DirectoryInfo GetDirectoryInfo
        {
            get { return _di; }
        }

        /// <summary>
        /// The true result is fixed; a missing source, an existing target file when overwriteFiles
        /// is false, or any IO failure comes back as an exception from DirectoryCopy instead.
        /// </summary>
        public bool CopyTo(string destDirName, bool copySubDirs, bool overwriteFiles)
        {
            DirectoryCopy(_di, destDirName, copySubDirs, overwriteFiles);
            return true;
        }

        public bool CreateDirectory()
        {
            _di.Create();
            return true;
        }

        public bool CreateSubdirectory(string path)
        {
            _di.CreateSubdirectory(path);
            return true;
        }

        /// <summary>
        /// Deletes each entry directly inside this folder, files and subfolders alike, one
        /// non-recursive Delete per entry. A folder that does not exist counts as already empty and
        /// returns true.
        /// </summary>
        public bool DeleteFiles()
        {
            if (!_di.Exists) return true;

            var entries = _di.GetFileSystemInfos();

            foreach (var fsi in entries)
            {
                if (fsi == null) continue;
                if (!fsi.Exists) continue;

                // Setting Normal replaces every attribute, ReadOnly and Hidden included, so Delete
                // is not refused for a protected entry; files also get IsReadOnly cleared
                // explicitly.
                fsi.Attributes = FileAttributes.Normal;
                var fi = fsi as FileInfo;
                if (fi != null) fi.IsReadOnly = false;
                fsi.Refresh();

                fsi.Refresh();
                fsi.Delete();
            }

            return true;
        }

        /// <summary>
        /// removeTopFolder decides whether this folder itself goes after its contents. keepFolders
        /// leaves every directory in place and deletes only files, so with keepFolders set the
        /// whole folder tree survives, emptied of files, whatever removeTopFolder says.
        /// </summary>
        public bool DeleteRecursive(bool removeTopFolder, bool keepFolders)
        {
            if (!_di.Exists) return true;

            DeleteFileSystemInfo(_di, removeTopFolder, keepFolders);
            return true;
        }

        /// <summary>
        /// With continueOnError false, the first failed delete returns false at once. With it true,
        /// every failure is recorded as a "full path: message" line and all of them are thrown
        /// together as one Exception after the loops.
        /// </summary>
        public bool EmptyFolder(bool recurse, bool continueOnError)
        {
            // recurse is passed as true here whatever the caller asked, so ReadOnly is removed
            // from nested files even when this call leaves the subfolders in place.
            ClearReadOnly(true, continueOnError);
            var error = "";

            foreach (var fi in _di.GetFiles())
            {
                try
                {
                    if (fi.Exists) fi.Delete();
                }
                catch (Exception e)
                {
                    error = error + fi.FullName + ": " + e.Message + "\r\n";
                    if (!continueOnError) return false;
                }
            }

            // Without recurse the subfolders stay, and only the file errors are thrown below.
            if (recurse)
            {
                foreach (var di in _di.GetDirectories())
                {
                    try
                    {
                        // Delete(true) removes the subfolder with all its contents, which works
                        // because ClearReadOnly above already cleared ReadOnly throughout the
                        // tree.
                        if (di.Exists) di.Delete(true);
                    }
                    catch (Exception e)
                    {
                        error = error + di.FullName + ": " + e.Message + "\r\n";
                        if (!continueOnError) return false;
                    }
                }
            }

            // Reached with a non-empty error only when continueOnError is true, since otherwise
            // the first failure has already returned false.
            if (error.Length > 0)
            {
                var e = new Exception(error);
                throw e;
            }

            return true;
        }

        // alternative:
        // http://support.microsoft.com/kb/313075/it
        // Either remove FileAttributes.ReadOnly from a directory so that it can be deleted, or 
        // remove FileAttributes.ReadOnly from all its files so that the directory can be deleted.
        // Both directions are necessary.
        // EmptyFolder: has to remove ReadOnly for all files.
        // DeleteRecursive: has to remove ReadOnly for the upper-most directory.

        public bool ClearReadOnly(bool recurse, bool continueOnError)
        {
            return ClearReadOnlyRecurse(_di, recurse, continueOnError);
        }

        // ReadOnly state of the topmost directory do not need to be touched.
        // Pre-condition: directory needs to exists.

        private bool ClearReadOnlyRecurse(DirectoryInfo di, bool recurse, bool continueOnError)
        {
            // Failures build up here as "full path: message" lines when continueOnError is set and
            // are thrown once at the end, the same way EmptyFolder does.
            var error = "";

            foreach (var fi in di.GetFiles())
            {
                try
                {
                    if (fi.Exists) fi.IsReadOnly = false;
                }
                catch (Exception e)
                {
                    error = error + fi.FullName + ": " + e.Message + "\r\n";
                    if (!continueOnError) return false;
                }
            }

            foreach (var sdi in di.GetDirectories())
            {
                try
                {
                    if (sdi.Exists)
                    {
                        // Masking with ~ReadOnly removes only that flag and keeps Hidden, System
                        // and the other bits as they were.
                        sdi.Attributes = sdi.Attributes & ~FileAttributes.ReadOnly;
                        // A nested failure without continueOnError comes back as false and ends this
                        // call too; with continueOnError it throws into the catch below.
                        if (recurse && !ClearReadOnlyRecurse(sdi, true, continueOnError)) return false;
                    }
                }
                catch (Exception e)
                {
                    error = error + sdi.FullName + ": " + e.Message + "\r\n";
                    if (!continueOnError) return false;
                }
            }

            if (error.Length > 0)
            {
                var e = new Exception(error);
                throw e;
            }

            return true;
        }

        /// <summary>
        /// Lists subfolders first, then files, one entry per line. Folders appear as
        /// "fullname|time". Files have a third "|size" field, holding either the raw byte count or
        /// the GetHumanSize text. An empty folder gives an empty string.
        /// </summary>
        public string GetChildrenString(bool humanFileSizes)
        {
            var sdi = _di.GetDirectories();
            var sb = new System.Text.StringBuilder();
            // The flag is shared by both loops, so a CRLF falls between the last folder and the
            // first file, nothing comes before the first line and nothing follows the last.
            var addNewLine = false;
            foreach (var fi in sdi)
            {
                if (addNewLine) sb.Append("\r\n");
                sb.Append(fi.FullName);
                sb.Append("|");
                // In a custom format string, "/" and ":" are the current culture's date and time
                // separators, not literal characters, and HH is the 24-hour clock.
                sb.Append(fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"));
                addNewLine = true;
            }

            var fsi = _di.GetFiles();
            foreach (var fi in fsi)
            {
                if (addNewLine) sb.Append("\r\n");
                sb.Append(fi.FullName);
                sb.Append("|");
                sb.Append(fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"));
                sb.Append("|");
                // With humanFileSizes, a 1536-byte file shows as "1.5 KB"; without it, as "1536".
                sb.Append(!humanFileSizes ? fi.Length.ToString() : GetHumanSize(fi.Length));
                addNewLine = true;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces only the folder part of GetChildrenString, in the same line format.
        /// </summary>
        public string GetDirectoriesString()
        {
            var sdi = _di.GetDirectories();
            var sb = new System.Text.StringBuilder();
            var addNewLine = false;
            foreach (var fi in sdi)
            {
                if (addNewLine) sb.Append("\r\n");
                sb.Append(fi.FullName);
                sb.Append("|");
                sb.Append(fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"));
                addNewLine = true;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Produces only the file part of GetChildrenString, including the size field.
        /// </summary>
        public string GetFilesString(bool humanFileSizes)
        {
            var fsi = _di.GetFiles();
            var sb = new System.Text.StringBuilder();
            var addNewLine = false;
            foreach (var fi in fsi)
            {
                if (addNewLine) sb.Append("\r\n");
                sb.Append(fi.FullName);
                sb.Append("|");
                sb.Append(fi.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"));
                sb.Append("|");
                sb.Append(!humanFileSizes ? fi.Length.ToString() : GetHumanSize(fi.Length));
                addNewLine = true;
            }

            return sb.ToString();
        }

        public bool MoveTo(string destDirName)
        {
            _di.MoveTo(destDirName);
            return true;
        }

        /// <summary>
        /// Only swaps the wrapped folder; the path need not exist, and Exists reports whether it
        /// does. A relative path is resolved against the current directory when the DirectoryInfo
        /// is built.
        /// </summary>
        public bool Path(string path)
        {
            _di = new DirectoryInfo(path);
            return true;
        }

        /// <summary>
        /// Each count reads the folder again, so this scans the folder twice, and entries added
        /// between the two reads are counted inconsistently.
        /// </summary>
        public int ChildrenCount
        {
            get { return FilesCount + DirectoriesCount; }
        }

        public string CreationTimeValue
        {
            get { return _di.CreationTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        public int DirectoriesCount
        {
            get { return _di.GetDirectories().Length; }
        }

        public bool Exists
        {
            get { return _di.Exists; }
        }

        public int FilesCount
        {
            get { return _di.GetFiles().Length; }
        }

        public string FullName
        {
            get { return _di.FullName; }
        }

        public bool IsReadOnly
        {
            get { return (_di.Attributes & FileAttributes.ReadOnly) != 0; }
        }

        public string LastAccessTime
        {
            get { return _di.LastAccessTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        public string LastWriteTime
        {
            get { return _di.LastWriteTime.ToString("yyyy/MM/dd HH:mm:ss"); }
        }

        public string Name
        {
            get { return _di.Name; }
        }

        /// <summary>
        /// Builds a new wrapper on each call; for a root folder DirectoryInfo.Parent is null, so
        /// the returned wrapper holds null.
        /// </summary>
        public DNDirectory Parent
        {
            get { return new DNDirectory(_di.Parent); }
        }

        public DNDirectory Root
        {
            get { return new DNDirectory(_di.Root); }
        }

        /// <summary>
        /// Works depth-first: every child of a directory is handled, with deleteLevel true, before
        /// the directory itself, so only the top call can be told to spare its own level. Files are
        /// always deleted. Directories are deleted only when deleteLevel is true and keepFolders is
        /// false.
        /// </summary>
        private static void DeleteFileSystemInfo(FileSystemInfo fsi, bool deleteLevel, bool keepFolders)
        {
            // Refresh drops the cached state, so the attribute test below reads the values that
            // are now on disk.
            fsi.Attributes = FileAttributes.Normal;
            fsi.Refresh();

            var di = fsi as DirectoryInfo;
            if (di != null)
            {
                var entries = di.GetFileSystemInfos();
                if (entries.Length != 0)
                    foreach (var subFsi in entries) DeleteFileSystemInfo(subFsi, true, keepFolders);
            }

            if (!deleteLevel) return;
            if (fsi.Attributes.HasFileAttribute(FileAttributes.Directory))
            {
                if (keepFolders) return;

                fsi.Attributes = fsi.Attributes & ~FileAttributes.ReadOnly;

                fsi.Refresh();
                fsi.Delete();
            }
            else
            {
                // An entry that is neither a directory nor a FileInfo is left untouched.
                var fi = fsi as FileInfo;
                if (fi == null) return;
                fi.IsReadOnly = false;
                fi.Refresh();
                fi.Delete();
            }
        }

        /// <summary>
        ///     COde Snippet #7: http://code.msdn.microsoft.com/windowsdesktop/CSHowToCopyDirectories-317dd27c
        /// </summary>
        /// <param name="dir">Source directory.</param>
        /// <param name="destDirName">Dest directory.</param>
        /// <param name="copySubDirs">Enable subdir copy.</param>
        private static void DirectoryCopy(DirectoryInfo dir, string destDirName, bool copySubDirs, bool overwriteFiles)
        {
            // Each level copies its own files before recursing into subfolders, creating
            // destination folders as needed. A failing CopyTo, for example an existing target when
            // overwriteFiles is false, stops the copy partway and leaves the files already copied
            // in place.
            if (!dir.Exists)
                throw new DirectoryNotFoundException(
                    "Source directory does not exist or could not be found: " + dir.FullName);

            // Get the subdirectories for the specified directory.
            var dirs = dir.GetDirectories();
            // If the destination directory doesn't exist, create it.
            if (!Directory.Exists(destDirName))
                Directory.CreateDirectory(destDirName);

            // Get the files in the directory and copy them to the new location.
            var files = dir.GetFiles();
            foreach (var file in files)
            {
                // Files keep their names under the destination; Combine joins the parts with the
                // platform separator.
                var temppath = System.IO.Path.Combine(destDirName, file.Name);
                file.CopyTo(temppath, overwriteFiles);
            }

            // If copying subdirectories, copy them and their contents to new location.
            if (!copySubDirs) return;
            foreach (var subdir in dirs)
            {
                var temppath = System.IO.Path.Combine(destDirName, subdir.Name);
                // Each level recurses with the same flags, so with copySubDirs set the whole tree
                // is copied, one destination folder per source subfolder.
                DirectoryCopy(new DirectoryInfo(subdir.FullName), temppath, copySubDirs, overwriteFiles);
            }
        }

        /// <summary>
        /// Divides len by 1024 while it is at least 1024, moving one unit up each time, then prints
        /// at most two decimals and the unit. Tracing 1536: one division gives 1.5 at order 1, so
        /// the result is "1.5 KB". Tracing 500: no division, so the result is "500 B " with the
        /// label's trailing space.
        /// </summary>
        private static string GetHumanSize(double len)
        {
            string[] sizes = {"B ", "KB", "MB", "GB", "TB"};
            var order = 0;
            while (len >= 1024 && ++order < sizes.Length) len /= 1024;
            // The "0.##" pattern drops trailing zeros, so 2.00 prints as "2"; the decimal mark
            // comes from the current culture.
            var result = String.Format("{0:0.##} {1}", len, sizes[order]);
            return result;
        }
    }
}
