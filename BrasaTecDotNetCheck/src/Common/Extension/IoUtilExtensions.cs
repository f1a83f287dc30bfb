/*
 * Copies a file to a numbered backup beside it, taking the first extension from bak1 to bak98 that
 * the exists check reports free. It then retries the copy before reporting failure.
 */
using System.IO;
using System.Threading;

namespace BrasaTec.Common.Extension
{
    #region IO_util_Extensions

    public class IoUtilExtensions
    {
        public static bool CreateBackup(string path)
        {
            var pathToFile = Path.GetFullPath(path);
            var bakFilePath = pathToFile;

            for (var i = 1; i < 99; i++)
            {
                // For C:\data\log.txt with log.bak1 present, i=2 gives C:\data\log.bak2, because
                // ChangeExtension replaces the old extension.
                bakFilePath = Path.ChangeExtension(pathToFile, $"bak{i}");
                if (CheckExistsFile(bakFilePath)) continue;
                break;
            }

            // Five attempts 100 ms apart; any exception is swallowed, so the caller only sees
            // false.
            for (var retry = 0; retry < 5; retry++)
            {
                try
                {
                    File.Copy(pathToFile, bakFilePath);
                    return true;
                }
                catch
                {
                }

                Thread.Sleep(100);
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
    }

    #endregion
}
