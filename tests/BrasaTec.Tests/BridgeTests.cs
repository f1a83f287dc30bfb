/*
 * The tests run stubs/Host's Host.exe under mono with an assembly, a type and a list of calls,
 * then compare its text output: one "Member -> value" line per call, indented "argument N" lines
 * for out cells, and error, callback and teardown lines. Each call is written as
 * "Member|t:value|..." with one typed cell per argument, such as s: string, x: hex bytes, i:
 * integer, l: Integer64, r: real, m: decimal and b: boolean. Shown lets the output of one run
 * become the arguments of the next. The last tests call TorraVo in-process: one swaps
 * DskHost.Entry for a lambda to catch callbacks, and RoundTrip pushes a value through a DskParam
 * cell and back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using TorraVo;
using Xunit;

namespace BrasaTec.Tests
{
    /// <summary>The bridge as the host drives it: stubs/Host's Host.exe under mono, read from its output.</summary>
    public class BridgeTests
    {
        /// <summary>
        /// Resolved once and shared by every test; each Host call starts a new mono process.
        /// </summary>
        static readonly string HostExe = TestFiles.BuiltFile(Path.Combine("stubs", "Host"), "Host.exe");

        static string Host(params string[] args)
        {
            // Each argument is wrapped in double quotes and joined with "\" \"", so a path with
            // spaces stays one argument.
            var info = new ProcessStartInfo("mono", "\"" + HostExe + "\" \"" + string.Join("\" \"", args) + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            using (var process = Process.Start(info))
            {
                // Standard output is read to its end before waiting, so a child that fills the
                // pipe cannot block while the test waits on it.
                var output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                // The output is the failure message, so a nonzero exit shows what Host.exe
                // printed.
                Assert.True(process.ExitCode == 0, output);
                // CRLF becomes LF, so the expected strings need only "\n".
                return output.Replace("\r\n", "\n");
            }
        }

        [Fact]
        public void ProxyCallsMembersAndReturnsValuesAndObjects()
        {
            var file = Path.Combine(TestFiles.NewFolder(), "abc.txt");
            File.WriteAllText(file, "abc");
            const string abc = "\"ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad\"";
            // The same three bytes are hashed by path and inline as hex cells, and both calls must
            // print the same digest.
            var hash = Host("BrasaTec.Common", "BrasaTec.Common.Crypto.DNHash", "DoSHA256File|s:" + file, "DoSHA256|x:616263");
            Assert.Equal("DoSHA256File -> " + abc + "\nDoSHA256 -> " + abc + "\n", hash);

            var dir = Path.GetDirectoryName(file);
            var directory = Host("BrasaTec.Common", "BrasaTec.Common.IO.DNDirectory", "Path|s:" + dir, "FullName", "Parent", "--use-result", "FullName");
            Assert.Contains("FullName -> \"" + dir + "\"\nParent -> object 1000.1\n", directory);
            Assert.EndsWith("FullName -> \"" + Path.GetDirectoryName(dir) + "\"\n", directory);

            // --static calls the member on the type itself, with no instance created.
            Assert.Equal("ProcessorCount -> " + Environment.ProcessorCount + "\n",
                Host("--static", "mscorlib", "System.Environment", "ProcessorCount"));

            // Out values come back in their argument cells; public fields read and write like properties.
            var png = BitConverter.ToString(CommonTests.TransparentPng(7, 5)).Replace("-", "");
            // PictureSizeInt prints null and fills its out cells 2 and 3 with the PNG's 7 by 5
            // size. ImageOptionWidth with one cell writes the field and prints null, and with none
            // it reads back 20.
            Assert.Equal("PictureSizeInt -> null\n  argument 2 -> 7\n  argument 3 -> 5\nImageOptionWidth -> null\nImageOptionWidth -> 20\n",
                Host("BrasaTec.Common", "BrasaTec.Common.Imaging.DNImage", "PictureSizeInt|x:" + png + "|i:0|i:0", "ImageOptionWidth|i:20", "ImageOptionWidth"));
            // An overload that takes the cells as they are wins over one that narrows them.
            Assert.Equal("PI -> 3.1415926535897931\nMax -> 2.5\nAbs -> 2.7\nMax -> 1.5m\nMax -> 7\n",
                Host("--static", "mscorlib", "System.Math", "PI", "Max|r:1.5|r:2.5", "Abs|r:-2.7", "Max|m:1.25|m:1.5", "Max|i:3|i:7"));
            // An Integer cell arrives as an Int32, an Integer64 cell as an Int64.
            Assert.Equal("Add -> 0\nContains -> false\nContains -> true\n",
                Host("mscorlib", "System.Collections.ArrayList", "Add|i:5", "Contains|l:5", "Contains|i:5"));
        }

        /// <summary>The value a Host.exe line shows after its arrow, without quotes or the x: of bytes.</summary>
        static string Shown(string line)
        {
            // Takes what follows the first "-> ", strips the quotes and drops "x:". For example,
            // "Member -> \"abc\"" gives abc, and a byte value comes back as bare hex that a new x:
            // cell can carry.
            return line.Substring(line.IndexOf("-> ") + 3).Trim('"').Replace("x:", "");
        }

        [Fact]
        public void ZStandardTransferRunsThroughHostCallsWithHashesInOutCells()
        {
            var dir = TestFiles.NewFolder();
            // The file is 9 MiB of zeros with one seeded random byte every 4096 bytes. Seed 9
            // makes each run send the same bytes.
            var data = new byte[9 * 1024 * 1024];
            var random = new Random(9);
            for (var i = 0; i < data.Length; i += 4096) data[i] = (byte) random.Next(256);
            File.WriteAllBytes(Path.Combine(dir, "source.bin"), data);

            // With 4194304-byte chunks the file splits into 4, 4 and 1 MiB. The fourth
            // PrepareNextBlock has nothing left and prints -1.
            var sent = Host("BrasaTec.Common", "BrasaTec.Common.Compression.DNZStandardFromFile", "OpenFile|s:" + Path.Combine(dir, "source.bin"),
                "SetReadChunkSize|i:4194304", "PrepareNextBlock|s:|s:", "ReadTransferBlock|s:", "PrepareNextBlock|s:|s:", "ReadTransferBlock|s:",
                "PrepareNextBlock|s:|s:", "ReadTransferBlock|s:", "PrepareNextBlock|s:|s:", "GetFileHash256").Split('\n');
            var steps = new System.Collections.Generic.List<string> { "OpenOutputFile|s:" + Path.Combine(dir, "target.bin") };
            // In the sent output, line k is PrepareNextBlock's result and k+2 its second out cell.
            // Line k+3 is ReadTransferBlock's bytes, k+4 its out cell, and k+5 the next
            // PrepareNextBlock, whose -1 marks the last chunk.
            for (var k = 0; k < sent.Length; k++)
            {
                // PrepareNextBlock's out cells hold the chunk's hashes, ReadTransferBlock's the block's.
                if (!sent[k].StartsWith("PrepareNextBlock -> ") || Shown(sent[k]) == "-1") continue;
                // The block's bytes and hash are replayed into the receiving side.
                steps.Add("WriteTransferBlock|x:" + Shown(sent[k + 3]) + "|s:" + Shown(sent[k + 4]) + "|b:true");
                var final = Shown(sent[k + 5]) == "-1";
                // The chunk's hash goes with it, and final is true only for the third chunk.
                steps.Add("WriteChunkForTransferBlocks|b:" + (final ? "true" : "false") + "|s:" + Shown(sent[k + 2]) + "|b:true");
            }
            steps.Add("GetFileHash256");
            steps.Add("CloseFile");
            var received = Host(new[] { "BrasaTec.Common", "BrasaTec.Common.Compression.DNZStandardToFile" }.Concat(steps).ToArray());

            // One open step, two steps for each of the three chunks, then the hash and close steps
            // make 9.
            Assert.Equal(9, steps.Count);
            Assert.Equal(3, received.Split('\n').Count(line => line == "WriteChunkForTransferBlocks -> true"));
            // Each of the six write calls sends b:true as its third cell and prints it back as
            // false.
            Assert.Equal(6, received.Split('\n').Count(line => line == "  argument 3 -> false"));
            // The rebuilt file must match the source byte for byte. Both sides must also report
            // the same SHA-256 as TestFiles.Sha256Hex.
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "target.bin")));
            Assert.Contains("GetFileHash256 -> \"" + TestFiles.Sha256Hex(data) + "\"\n", received);
            Assert.Contains("GetFileHash256 -> \"" + TestFiles.Sha256Hex(data) + "\"\n", string.Join("\n", sent));
        }

        [Fact]
        public void UnknownMembersAndThrowingCallsComeBackAsErrors()
        {
            var output = Host("BrasaTec.Common", "BrasaTec.Common.Crypto.DNHash", "Nope", "DoSHA256File|s:/no/such/file", "DoSHA256|i:5", "DoSHA256|x:");
            // Host.exe reports each failed call with error 0x38F2, the proxy number and the member
            // name, then goes on. Lookup counts arguments, which is why the message says taking 0
            // argument(s).
            Assert.Contains("error 0x38F2 from proxy 1 (Nope): \"BrasaTec.Common.Crypto.DNHash has no public member Nope taking 0 argument(s).\"", output);
            Assert.Contains("error 0x38F2 from proxy 1 (DoSHA256File): \"Could not find a part of the path \"/no/such/file\".\"", output);
            // An i: cell given where byte[] is expected fails in conversion rather than picking
            // another overload.
            Assert.Contains("error 0x38F2 from proxy 1 (DoSHA256): \"The Integer cell does not convert to System.Byte[].\"", output);
            // The last call still returns a digest after three failures, so an error does not end
            // the run.
            Assert.EndsWith("DoSHA256 -> \"e3b0c44298fc1c149afbf4c8996fb92427ae41e4649b934ca495991b7852b855\"\n", output);
        }

        [Fact]
        public void ValueReadsAndImplementedEvents()
        {
            // FromArgb(18, 52, 86) read back with --color prints 0x563412: red 18 (0x12) lands in
            // the lowest byte and blue 86 (0x56) in the highest. --font on the same Color object,
            // proxy 2, fails its cast with 0x38F3 and an empty member name.
            var color = Host("--static", "System.Drawing", "System.Drawing.Color", "FromArgb|i:18|i:52|i:86", "--use-result", "--color", "--font");
            Assert.Contains("GetColor -> 0x563412\n", color);
            Assert.Contains("error 0x38F3 from proxy 2 (): \"Specified cast is not valid.\"", color);

            // A Font declares no events, so ImplementedEvents prints an empty string.
            var font = Host("--static", "System.Drawing", "System.Drawing.SystemFonts", "DefaultFont", "--use-result", "--font", "--events");
            Assert.Matches("GetFont -> .+ 8.25pt bold=False italic=False strikeout=False underline=False\nImplementedEvents -> \"\"\n", font);

            // With no call made, --boxed reads the default Decimal, 0m.
            Assert.Equal("GetBoxed -> 0m\n", Host("mscorlib", "System.Decimal", "--boxed"));
            // Event names come back in one string, one per line.
            Assert.Equal("ImplementedEvents -> \"Elapsed\nDisposed\"\n", Host("System", "System.Timers.Timer", "--events"));
        }

        [Fact]
        public void ObjectsKeepTheirOidAndProxiesTearDownMappedOrNot()
        {
            // Append returns the same builder, so both calls print object 1000.1. With --oid the
            // object keeps that number across calls.
            var output = Host("--oid", "mscorlib", "System.Text.StringBuilder", "Append|s:ab", "Append|i:42", "ToString", "--destroy");
            Assert.Equal("Append -> object 1000.1\nAppend -> object 1000.1\nToString -> \"ab42\"\ndestroyed proxy 1\n", output);
            // A proxy with no calls made still tears down and prints its number.
            Assert.Equal("destroyed proxy 1\n", Host("mscorlib", "System.Text.StringBuilder", "--destroy"));
            // After --use-result the current proxy is the returned one, number 2.
            Assert.EndsWith("destroyed proxy 2\n", Host("--static", "System.Drawing", "System.Drawing.Color", "FromArgb|i:1|i:2|i:3", "--use-result", "--destroy"));
        }

        [Fact]
        public void EventFromAnotherThreadArrivesOnTheHostsThread()
        {
            var output = Host("System", "System.Timers.Timer", "--register=Elapsed:onElapsed", "Interval|r:50", "AutoReset|b:false", "Start", "--wait=2000",
                "--end-events", "Start", "--wait=500");
            Assert.Contains("thread jump for Elapsed asked from another thread\ncallback onElapsed from proxy 1: \"Elapsed\"(object 1000.1, object 1001.2) on the host's thread\n", output);
            Assert.Single(output.Split('\n'), line => line.StartsWith("callback"));
        }

        [Fact]
        public void HostedControlDeliversCallbacksUntilTheyAreStopped()
        {
            // Of the four --click steps only two give an onClick line, and the second
            // ControlSetText runs after --unregister, so onText appears once. After --end-events
            // no callback comes, yet ControlGetText still reads "third".
            var output = Host("--control", "BrasaTec.CommonUI", "BrasaTec.CommonUI.Controls.DNGLabel",
                "--register=EventTextChanged:onText", "--register=EventClick:onClick", "--register=NoSuchEvent:onNothing", "SetEventHandlers",
                "ControlSetText|s:hello", "--click", "--register=EventClick:onClick:false", "--click", "--unregister=EventTextChanged",
                "ControlSetText|s:again", "--register=EventClick:onClick", "--click", "--end-events", "--click", "ControlSetText|s:third", "ControlGetText");
            var lines = output.Split('\n');
            // Registering an event the control lacks prints an error line instead of stopping the
            // run.
            Assert.Contains("register NoSuchEvent -> error: ", output);
            Assert.Equal(new[]
            {
                "callback onText from proxy 1: \"EventTextChanged\"(object 1000.1, object 1001.2) on the host's thread",
                "callback onClick from proxy 1: \"EventClick\"(object 1000.1, object 1001.3) on the host's thread",
                "callback onClick from proxy 1: \"EventClick\"(object 1000.1, object 1001.4) on the host's thread",
            }, Array.FindAll(lines, line => line.StartsWith("callback")));
            Assert.Contains("ControlGetText -> \"third\"", lines);
        }

        public class ByRefEventSource
        {
            public delegate void Changing(ref int value, out string text);
            public event Changing Change;
            /// <summary>
            /// The ref value is passed by reference and the out value is discarded.
            /// </summary>
            public void Raise(int value) => Change(ref value, out _);
        }

        [Fact]
        public unsafe void EventWithRefAndOutParametersReachesTheHostWithTheirValues()
        {
            var received = new List<string>();
            // Host calls are replaced in-process by a lambda that reads the parameter list as an
            // array of DskParam cells. Cell 0 holds the event name, cell 1 the ref value, and
            // length is 3 for this two-parameter delegate.
            DskHost.Entry = (id, command, param, ret, name, oid) =>
            {
                var cells = (DskParam*) param->body;
                var converter = new TorraVo.Convert(null);
                received.Add(name + " " + converter.FromDskParam(&cells[0], typeof(string)) + " " + converter.FromDskParam(&cells[1], typeof(int)) + " " + param->length);
                return 0;
            };
            // The finally block destroys the proxy and clears the static DskHost.Entry, so later
            // tests do not reach this lambda.
            var proxy = new CDotNetObject(900);
            try
            {
                var source = new ByRefEventSource();
                proxy.SetTarget(source);
                proxy.RegisterForEvent("Change", "onChange", true);
                source.Raise(7);
                Assert.Equal(new[] { "onChange Change 7 3" }, received);
            }
            finally
            {
                proxy.DestroyObject();
                DskHost.Entry = null;
            }
        }

        /// <summary>
        /// ToDskParam with true stores the value in unmanaged memory at cell.body. The finally
        /// frees it even when FromDskParam throws, as the refusal tests expect it to.
        /// </summary>
        static unsafe object RoundTrip(object value, Type type)
        {
            var converter = new TorraVo.Convert(null);
            var cell = new DskParam();
            converter.ToDskParam(value, &cell, true);
            try
            {
                return converter.FromDskParam(&cell, type);
            }
            finally
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(cell.body);
            }
        }

        [Fact]
        public void ValuesConvertToHostCellsAndBack()
        {
            // The 123 ms part checks that milliseconds survive, and the -3 h offset checks that
            // DateTimeOffset keeps its offset.
            var now = new DateTime(2026, 12, 14, 18, 0, 0, 123);
            Assert.Equal(42, RoundTrip(42, typeof(int)));
            Assert.Equal(long.MaxValue, RoundTrip(long.MaxValue, typeof(long)));
            // 1.25 is exact in binary, so a float read back as a double still compares equal.
            Assert.Equal(1.25, RoundTrip(1.25f, typeof(double)));
            Assert.Equal(79228162514264337593543950335m, RoundTrip(decimal.MaxValue, typeof(decimal)));
            // The non-ASCII characters check that the text encoding round-trips.
            Assert.Equal("é€ ok", RoundTrip("é€ ok", typeof(string)));
            Assert.Equal(now, RoundTrip(now, typeof(DateTime)));
            Assert.Equal(new DateTimeOffset(now, TimeSpan.FromHours(-3)), RoundTrip(new DateTimeOffset(now, TimeSpan.FromHours(-3)), typeof(DateTimeOffset)));
            Assert.Equal(new byte[] { 0, 255 }, RoundTrip(new byte[] { 0, 255 }, typeof(byte[])));
            Assert.Equal(true, RoundTrip(true, typeof(bool)));
            Assert.Equal('x', RoundTrip('x', typeof(char)));
            // An enum is read from its name, in any case, or from its number: 5 is Friday.
            Assert.Equal(DayOfWeek.Friday, RoundTrip("friday", typeof(DayOfWeek)));
            Assert.Equal(DayOfWeek.Friday, RoundTrip(5, typeof(DayOfWeek)));
            // A nullable int parses the string "7", and null stays null.
            Assert.Equal(7, RoundTrip("7", typeof(int?)));
            Assert.Null(RoundTrip(null, typeof(int?)));
        }

        [Fact]
        public unsafe void ConversionRefusesWhatTheOtherSideCannotTake()
        {
            // Null cannot become a non-nullable int, "many" does not parse, 300 is outside byte's
            // 0 to 255 range, and a plain object has no cell form.
            Assert.Throws<DataConversionException>(() => RoundTrip(null, typeof(int)));
            Assert.Throws<DataConversionException>(() => RoundTrip("many", typeof(int)));
            Assert.Throws<DataConversionException>(() => RoundTrip(300, typeof(byte)));
            Assert.Throws<DataConversionException>(() => RoundTrip(new object(), typeof(object)));

            // A raw cell from AllocHGlobal is used directly. A StringBuilder is refused on the way
            // in, and a cell set to ParamList cannot be read back as an object.
            var cell = System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(DskParam));
            Assert.Throws<DataConversionException>(() => new TorraVo.Convert(null).ToDskParam(new StringBuilder(), (DskParam*) cell));
            ((DskParam*) cell)->format = DskParam.ParamList;
            Assert.Throws<DataConversionException>(() => new TorraVo.Convert(null).FromDskParam((DskParam*) cell, typeof(object)));
            System.Runtime.InteropServices.Marshal.FreeHGlobal(cell);
        }
    }
}
