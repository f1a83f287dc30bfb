/*
 * Runs the built BrasaTecDotNetCheck.exe as a separate mono process and checks the INI report it
 * writes: the sections and values of a batch check, in-place updates on a second run, a run
 * without arguments that also checks DLLs beside the exe and under a sibling bin folder and then
 * waits for a key, the release-key mapping read from a faked registry, and how existing INI lines
 * are kept. Start builds the process with redirected input and output and its environment, and Run
 * waits up to a minute for exit code 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace BrasaTec.Tests
{
    /// <summary>
    /// The program is run as its users run it: the built exe under mono with MONO_IOMAP=all.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// The exe under test; the batch test also uses it as the file to check and hash.
        /// </summary>
        static readonly string ExePath = TestFiles.BuiltFile("BrasaTecDotNetCheck", "BrasaTecDotNetCheck.exe");

        static Process Start(string exePath, string workDir, string arguments, string registryPath = null)
        {
            var info = new ProcessStartInfo("mono", "\"" + exePath + "\" " + arguments)
            {
                WorkingDirectory = workDir,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // MONO_IOMAP=all makes mono match paths without regard to case and accept backslashes,
            // as Windows code writes them.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            if (registryPath != null)
                info.EnvironmentVariables["MONO_REGISTRY_PATH"] = registryPath;
            return Process.Start(info);
        }

        static void Run(string workDir, string arguments, string registryPath = null)
        {
            using (var process = Start(ExePath, workDir, arguments, registryPath))
            {
                // A hang fails this assert after 60 seconds instead of blocking the test run.
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void BatchCheckWritesReportAndUpdatesItInPlace()
        {
            var dir = TestFiles.NewFolder();
            var ini = Path.Combine(dir, "report.ini");
            var arguments = "--batch --check=\"" + ExePath + "\" --ini=\"" + ini + "\"";
            Run(dir, arguments);
            var first = File.ReadAllLines(ini);
            // The second run over the same file must update it in place: the line count stays the
            // same and no line is repeated.
            Run(dir, arguments);
            var lines = File.ReadAllLines(ini);

            Assert.Equal(new[] { "[Updated]", "[OS]", "[TLS]", "[BrasaTecDotNetCheck.exe]" }, lines.Where(l => l.StartsWith("[")));
            Assert.Equal(first.Length, lines.Length);
            Assert.Equal(lines.Length, lines.Distinct().Count());
            Assert.Contains("TargetFramework=.NET Framework 4.8", lines);
            Assert.Contains("SHA256=" + TestFiles.Sha256Hex(File.ReadAllBytes(ExePath)), lines);
            // "SHA1=" plus 40 hex digits makes 45 characters.
            Assert.Contains(lines, l => l.StartsWith("SHA1=") && l.Length == 45);
        }

        [Fact]
        public void NoArgumentsChecksDllsBesideExeStartsChildrenAndWaitsForKey()
        {
            var root = TestFiles.NewFolder();
            var app = Directory.CreateDirectory(Path.Combine(root, "app")).FullName;
            // The bin folder sits under an architecture-named sibling of app, and the work folder
            // below is yet another sibling.
            var bin = Directory.CreateDirectory(Path.Combine(root, "x64-msoft-win64-ansi", "download", "bin")).FullName;
            var exePath = Path.Combine(app, "BrasaTecDotNetCheck.exe");
            File.Copy(ExePath, exePath);
            File.Copy(ExePath, Path.Combine(app, "BrasaTec.Beside.dll"));
            File.Copy(ExePath, Path.Combine(bin, "BrasaTec.Child.dll"));
            var ini = Path.Combine(app, "BrasaTecDotNetCheck.ini");
            // Started from another sibling of the architecture folders than its own.
            var work = Directory.CreateDirectory(Path.Combine(root, "work")).FullName;

            using (var process = Start(exePath, work, ""))
            {
                // The program prints this prompt and waits; one newline on stdin lets it end.
                Assert.Equal("Press any key to exit.", process.StandardOutput.ReadLine());
                Assert.False(process.HasExited);
                process.StandardInput.WriteLine();
                Assert.True(process.WaitForExit(60000));
            }

            // The children are not awaited, so their section may arrive after the parent ends.
            for (var i = 0; i < 300 && !File.ReadAllText(ini).Contains("[BrasaTec.Child.dll]"); i++)
                Thread.Sleep(100);
            var text = File.ReadAllText(ini);
            Assert.Contains("[BrasaTec.Beside.dll]", text);
            Assert.Contains("[BrasaTec.Child.dll]", text);
        }

        [Theory]
        [InlineData(533320, "481=True", "480=False")]
        [InlineData(528040, "481plus=False", "480=True")]
        public void ReleaseKeyMapsToLowestReleaseOfItsVersion(int release, string expected, string alsoExpected)
        {
            var dir = TestFiles.NewFolder();
            // Mirrors the NDP v4 Full key under LocalMachine in mono's lowercased registry layout,
            // with its Release value in values.xml.
            var key = Directory.CreateDirectory(Path.Combine(dir, "registry", "LocalMachine", "software", "microsoft", "net framework setup", "ndp", "v4", "full"));
            File.WriteAllText(Path.Combine(key.FullName, "values.xml"),
                "<values><value name=\"Release\" type=\"int\">" + release + "</value></values>");
            var ini = Path.Combine(dir, "r.ini");
            Run(dir, "--batch --ini=\"" + ini + "\"", Path.Combine(dir, "registry"));

            var lines = File.ReadAllLines(ini);
            Assert.Contains(expected, lines);
            Assert.Contains(alsoExpected, lines);
            Assert.Contains("45releasekey=" + release, lines);
        }

        [Fact]
        public void IniWriteReplacesKeyInPlaceIgnoringCaseAndKeepsOtherLines()
        {
            var dir = TestFiles.NewFolder();
            var ini = Path.Combine(dir, "r.ini");
            // A comment, a lowercase [os] section with a spaced key, a blank line and a later
            // section that repeats key 200.
            File.WriteAllLines(ini, new[] { "; note", "[os]", "200 = old", "other=1", "", "[Later]", "200=keep" });
            Run(dir, "--batch --ini=\"" + ini + "\"");

            var lines = File.ReadAllLines(ini);
            // Key 200 under [os] is rewritten without spaces in its own place, and the lines
            // before and after it keep their order.
            Assert.Equal(new[] { "; note", "[os]", "200=False" , "other=1" }, lines.Take(4));
            // The same key under [Later] is left untouched.
            Assert.Equal("[Later]", lines[lines.ToList().IndexOf("200=keep") - 1]);
            // No second OS section is added, so the section name is matched without regard to
            // case.
            Assert.Single(lines, l => l.StartsWith("[OS]", StringComparison.OrdinalIgnoreCase));
        }
    }
}
