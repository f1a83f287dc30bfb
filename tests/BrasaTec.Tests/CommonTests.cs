/*
 * Exercises the BrasaTec.Common library through its public members: hashing, HMAC and random
 * values, the ZStandard chunked file transfer between a sender and a receiver, image conversion,
 * resizing, cropping and rotation, directory, file and XML access, certificate details,
 * environment variables, trace capture, a typed value holder and the TCP connection table. Each
 * test builds its own input, mostly in a fresh folder from TestFiles.NewFolder, so tests share no
 * files on disk. The transfer tests go through SendFile, which drives a sender and a receiver in
 * the order the host does. TransparentPng supplies a small marked image to the image tests here
 * and to CommonUITests.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BrasaTec.Common;
using BrasaTec.Common.Compression;
using BrasaTec.Common.Crypto;
using BrasaTec.Common.Crypto.Certificate;
using BrasaTec.Common.Extension;
using BrasaTec.Common.Debugging;
using BrasaTec.Common.Imaging;
using BrasaTec.Common.IO;
using BrasaTec.Common.Machine;
using BrasaTec.Common.Network;
using BrasaTec.Common.Windows;
using Xunit;

namespace BrasaTec.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// The nine ASCII digits are the usual check input for CRC and hash algorithms, so the
        /// expected digests below are the widely published check values, for example cbf43926 for
        /// CRC-32.
        /// </summary>
        static readonly byte[] Check = Encoding.ASCII.GetBytes("123456789");

        [Fact]
        public void HashGivesKnownDigestsOfBytesAndFiles()
        {
            var hash = new DNHash();
            var file = Path.Combine(TestFiles.NewFolder(), "check.txt");
            // The file holds exactly the bytes of Check, so every File variant must return the
            // same digest as the matching byte variant.
            File.WriteAllBytes(file, Check);

            Assert.Equal("cbf43926", hash.DoCRC32(Check));
            Assert.Equal("cbf43926", hash.DoCRC32File(file));
            Assert.Equal("25f9e794323b453885f5181f1b624d0b", hash.DoMD5File(file));
            Assert.Equal("f7c3bc1d808e04732adf679965ccc34ca7ae3441", hash.DoSHA1(Check));
            Assert.Equal("15e2b0d3c33891ebb0f1ef609ec419420c20e320ce94c65fbc8c3312448eb225", hash.DoSHA256File(file));
            // Only the first 32 hex characters of the 128-character SHA-512 string are compared,
            // so the rest of the digest is not checked here.
            Assert.StartsWith("d9e6762dd1c8eaf6d61b3c6192fc408d", hash.DoSHA512(Check));
        }

        [Fact]
        public void ChunkedHashMatchesWholeHashAndCrcStartsReady()
        {
            var chunked = new DNHashChunked();
            chunked.InitCRC32();
            // Check is split 4 + 5 bytes, so the CRC only comes out right if its running state
            // carries over from AddData to AddFinalData.
            chunked.AddData(Check.Take(4).ToArray());
            chunked.AddFinalData(Check.Skip(4).ToArray());
            Assert.Equal("cbf43926", chunked.GetChecksum());

            // The same object is initialised again for SHA-256, this time split 5 + 4, and must
            // give the one-shot digest from DNHash, so Init must drop the earlier CRC state.
            chunked.InitSHA256();
            chunked.AddData(Check.Take(5).ToArray());
            chunked.AddFinalData(Check.Skip(5).ToArray());
            Assert.Equal(new DNHash().DoSHA256(Check), chunked.GetChecksum());
        }

        [Fact]
        public void HmacGivesKnownCodes()
        {
            var hmac = new DNHMAC();
            const string text = "The quick brown fox jumps over the lazy dog";
            // Text and key are the widely published HMAC example, and both codes are expected as
            // lowercase hex strings.
            Assert.Equal("80070713463e7749b90c2dc24911e275", hmac.DoHMACMD5(text, "key"));
            Assert.Equal("f7bc83f430538424b13298e6aa6fb143ef4d59a14946175997479dbc2d1a3cd8", hmac.DoHMACSHA256(text, "key"));
        }

        [Fact]
        public void RandomBytesAndGuidsDiffer()
        {
            var rng = new DNRNG();
            Assert.Equal(32, rng.GetRandom(32).Length);
            // GetRandomBase64 takes a byte count, not a character count: 24 bytes encode to 32
            // Base64 characters and decode back to 24 bytes.
            Assert.Equal(24, Convert.FromBase64String(rng.GetRandomBase64(24)).Length);
            // Two equal 16-byte draws would be a 1 in 2^128 chance, so inequality is a dependable
            // check that each call draws fresh bytes.
            Assert.NotEqual(rng.GetRandomBase64(16), rng.GetRandomBase64(16));
            var guid = new DNGUID();
            // GetGUID returns text; parsing it proves it is a well-formed GUID before the two
            // values are compared.
            Assert.NotEqual(Guid.Parse(guid.GetGUID()), Guid.Parse(guid.GetGUID()));
        }

        /// <summary>Sends a file the way the host does: chunks in transfer blocks, then rebuilds it.</summary>
        static void SendFile(DNZStandardFromFile from, string source, string target, bool receiverChecksums, out string sentHash, out string receivedHash)
        {
            var to = new DNZStandardToFile();
            from.OpenFile(source);
            // The sender reads the file in 4 MiB chunks and splits each compressed chunk into 1
            // MiB transfer blocks; the same 4 MiB figure is used below to tell which chunk is the
            // last.
            from.SetReadChunkSize(4 * 1024 * 1024);
            from.SetTransferBlockSize(1024 * 1024);
            to.OpenOutputFile(target);
            // With checksums off, the receiver's GetFileHash256 is expected to give null, which
            // the caller asserts.
            if (!receiverChecksums)
                to.DisableChecksums();
            var length = from.GetFileLength();
            // PrepareNextBlock gives a positive value while it prepared another chunk, which ends
            // the loop when it stops; its second out value is the hash of the compressed chunk,
            // which the receiver checks once it has all the blocks.
            while (from.PrepareNextBlock(out _, out var compressedHash) > 0)
            {
                // A chunk is final when it reaches the file's end: for 9 MiB the chunks start at
                // 0, 4 and 8 MiB and only 8 + 4 >= 9 holds; for exactly 8 MiB the chunk at 4 MiB
                // is already final because 4 + 4 >= 8.
                var final = from.GetChunkStartPosition() + 4 * 1024 * 1024 >= length;
                byte[] block;
                // ReadTransferBlock hands out the prepared chunk one block at a time with that
                // block's hash and returns null once the chunk is used up; every block must be
                // accepted.
                while ((block = from.ReadTransferBlock(out var blockHash)) != null)
                    Assert.True(to.WriteTransferBlock(block, blockHash, out _));
                // The receiver joins the blocks it holds into one chunk, checks it against the
                // sender's compressed hash and writes it, and the mismatch flag must stay false.
                Assert.True(to.WriteChunkForTransferBlocks(final, compressedHash, out var mismatch));
                Assert.False(mismatch);
            }
            sentHash = from.GetFileHash256();
            receivedHash = to.GetFileHash256();
            from.CloseFile();
            to.CloseFile();
        }

        /// <summary>
        /// 9 MiB gives two full chunks and a short third, 8 MiB ends exactly on a chunk boundary,
        /// and 5 MiB runs with receiver checksums turned off.
        /// </summary>
        [Theory]
        [InlineData(9 * 1024 * 1024, true)]
        [InlineData(8 * 1024 * 1024, true)]
        [InlineData(5 * 1024 * 1024, false)]
        public void ZStandardTransferRebuildsFileWithMatchingHashes(int length, bool receiverChecksums)
        {
            var dir = TestFiles.NewFolder();
            var source = Path.Combine(dir, "source.bin");
            var data = new byte[length];
            // Seeding Random with the length makes each case's data the same on every run.
            new Random(length).NextBytes(data);
            // Zeroing the first half gives data that is partly very compressible and partly close
            // to incompressible.
            Array.Clear(data, 0, length / 2);
            File.WriteAllBytes(source, data);
            var from = new DNZStandardFromFile();

            SendFile(from, source, Path.Combine(dir, "target.bin"), receiverChecksums, out var sentHash, out var receivedHash);

            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "target.bin")));
            Assert.Equal(TestFiles.Sha256Hex(data), sentHash);
            Assert.Equal(receiverChecksums ? sentHash : null, receivedHash);

            // The same sender then sends an empty file, whose hash is its own.
            File.WriteAllBytes(source, new byte[0]);
            // The same sender object is reused for a new, empty file, so its file hash must be
            // that of empty input and carry nothing over from the 5, 8 or 9 MiB file before it.
            SendFile(from, source, Path.Combine(dir, "empty.bin"), true, out sentHash, out _);
            Assert.Equal(TestFiles.Sha256Hex(new byte[0]), sentHash);
        }

        [Fact]
        public void ZStandardChunkCompressedAgainCountsOnceInTheFileHash()
        {
            var dir = TestFiles.NewFolder();
            var data = new byte[5 * 1024 * 1024];
            new Random(5).NextBytes(data);
            File.WriteAllBytes(Path.Combine(dir, "s.bin"), data);
            // A 5 MiB file gives a 4 MiB chunk and a 1 MiB chunk, and each is prepared twice; the
            // file hash must still equal one SHA-256 of the data, so preparing a chunk again must
            // not feed its bytes into the hash twice.
            var from = new DNZStandardFromFile();
            from.OpenFile(Path.Combine(dir, "s.bin"));
            from.SetReadChunkSize(4 * 1024 * 1024);
            while (from.PrepareNextBlock(out _, out _) > 0)
            {
                // Each chunk is taken again from its start, as a sender does to send it again.
                from.SetChunkStartPosition(from.GetChunkStartPosition());
                // This second call prepares the same chunk again; the outer call then moves on to
                // the next chunk, so the loop still ends.
                from.PrepareNextBlock(out _, out _);
            }
            from.CloseFile();
            Assert.Equal(TestFiles.Sha256Hex(data), from.GetFileHash256());
        }

        [Fact]
        public void ZStandardWriteChunkReportsHashMismatchAndTakesTheChunkAgain()
        {
            var dir = TestFiles.NewFolder();
            File.WriteAllBytes(Path.Combine(dir, "s.bin"), Check);
            var from = new DNZStandardFromFile();
            from.OpenFile(Path.Combine(dir, "s.bin"));
            // The nine bytes of Check fit in one chunk and one transfer block, so a single
            // ReadTransferBlock yields all the data.
            from.PrepareNextBlock(out _, out var compressedHash);
            var block = from.ReadTransferBlock(out var blockHash);
            var to = new DNZStandardToFile();
            to.OpenOutputFile(Path.Combine(dir, "t.bin"));
            // A made-up hash that the three bytes cannot match must make WriteChunk fail and set
            // mismatch.
            Assert.False(to.WriteChunk(new byte[] { 1, 2, 3 }, true, new string('0', 64), out var mismatch));
            Assert.True(mismatch);
            // A transfer block with a wrong hash is refused the same way.
            Assert.False(to.WriteTransferBlock(new byte[] { 1 }, "00", out mismatch));
            Assert.True(mismatch);

            // A chunk rejected for its hash passes when its blocks are sent again.
            to.WriteTransferBlock(block, blockHash, out _);
            // The good block under a made-up chunk hash is refused; the file then holds Check
            // exactly once after the block is sent again with the real hash, so the rejected
            // blocks were dropped and not kept.
            Assert.False(to.WriteChunkForTransferBlocks(true, new string('0', 64), out mismatch));
            Assert.True(mismatch);
            to.WriteTransferBlock(block, blockHash, out _);
            Assert.True(to.WriteChunkForTransferBlocks(true, compressedHash, out mismatch));
            to.CloseFile();
            from.CloseFile();
            Assert.Equal(Check, File.ReadAllBytes(Path.Combine(dir, "t.bin")));
        }

        /// <summary>
        /// Builds a transparent ARGB bitmap of the given size with one opaque red pixel at the top
        /// left, so tests can see where that corner ends up, and returns it as PNG bytes.
        /// </summary>
        internal static byte[] TransparentPng(int width, int height)
        {
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var stream = new MemoryStream())
            {
                bitmap.SetPixel(0, 0, Color.Red);
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        [Fact]
        public void ImageConvertsReplacesTransparencyAndResizes()
        {
            var image = new DNImage();
            var png = TransparentPng(40, 20);
            // PictureSize reports the size as "width,height" text.
            Assert.Equal("40,20", image.PictureSize(png));
            Assert.Equal(DNEnumImageFormat.PNG, image.PictureType(png));

            var jpeg = image.ConvertPictureFormat(png, DNEnumImageFormat.JPEG);
            Assert.Equal(DNEnumImageFormat.JPEG, image.PictureType(jpeg));

            // The last three arguments are the red, green and blue of the colour put under
            // transparent pixels: the empty area becomes opaque blue while the opaque red corner
            // stays red.
            var bmp = image.ConvertPictureFormatReplaceTransparency(png, DNEnumImageFormat.BMP, 0, 0, 255);
            Assert.Equal(DNEnumImageFormat.BMP, image.PictureType(bmp));
            using (var result = new Bitmap(new MemoryStream(bmp)))
            {
                Assert.Equal(Color.FromArgb(255, 0, 0, 255), result.GetPixel(5, 5));
                Assert.Equal(Color.FromArgb(255, 255, 0, 0), result.GetPixel(0, 0));
            }

            // With a 10 by 10 limit the 40 by 20 image is scaled by a quarter to 10 by 5, keeping
            // its aspect ratio.
            image.ImageOptionMaxWidth = 10;
            image.ImageOptionMaxHeight = 10;
            image.ImageOptionFormat = "png";
            Assert.Equal("10,5", image.PictureSize(image.ApplyImageOptionsTransformation(png)));
        }

        /// <summary>
        /// Fit and scale modes go in as plain integers, with each row's comment naming them; a 40
        /// by 20 source meets each box, for example DownscaleOnly leaves it 40 by 20 rather than
        /// grow it into 80 by 80.
        /// </summary>
        [Theory]
        [InlineData(-1, 1, 2, 20, 10, "20,10")]   // Max fits inside the box
        [InlineData(-1, 2, 2, 20, 30, "20,30")]   // Pad fills the box
        [InlineData(-1, 3, 2, 10, 10, "10,10")]   // Crop fills the box
        [InlineData(-1, 5, 2, 10, 30, "10,30")]   // Stretch ignores the aspect
        [InlineData(-1, 1, 0, 80, 80, "40,20")]   // DownscaleOnly keeps a smaller image
        [InlineData(-1, 2, 3, 80, 80, "80,80")]   // UpscaleCanvas pads to the box
        [InlineData(-1, 1, 1, 20, 20, "40,20")]   // UpscaleOnly keeps a larger image
        [InlineData(90, 1, 2, -1, -1, "20,40")]   // Rotation turns the image
        public void ImageResizeKeepsFitAndScaleRules(double rotate, int fit, int scale, int width, int height, string size)
        {
            // A negative rotate stands for none and becomes 0; in the 90-degree row the size -1
            // leaves the image unscaled, so only the turn shows and 40 by 20 becomes 20 by 40.
            var image = new DNImage
            {
                ImageOptionRotate = rotate < 0 ? 0 : rotate,
                ImageOptionFitMode = fit,
                ImageOptionScaleMode = scale,
                ImageOptionWidth = width,
                ImageOptionHeight = height,
            };
            Assert.Equal(size, image.PictureSize(image.ApplyImageOptionsTransformation(TransparentPng(40, 20))));
        }

        [Fact]
        public void ImageCropTakesTheGivenCorners()
        {
            var image = new DNImage();
            // SetCrop takes two corners, here (0,0) and (10,5), so the result is 10 by 5 and still
            // holds the red top-left pixel.
            image.SetCrop(0, 0, 10, 5);
            var result = image.ApplyImageOptionsTransformation(TransparentPng(40, 20));
            Assert.Equal("10,5", image.PictureSize(result));
            using (var bitmap = new Bitmap(new MemoryStream(result)))
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void ImageRotationKeepsItsDirection()
        {
            // Turned back a quarter, the red top-left pixel ends at the bottom left.
            var image = new DNImage { ImageOptionRotate = -90 };
            using (var bitmap = new Bitmap(new MemoryStream(image.ApplyImageOptionsTransformation(TransparentPng(40, 20)))))
            {
                Assert.True(bitmap.GetPixel(0, 39).A > 0);
                // The top right of the turned 20 by 40 image comes from a transparent part of the
                // original, so its alpha stays 0.
                Assert.Equal(0, bitmap.GetPixel(19, 0).A);
            }
        }

        [Fact]
        public void DirectoryListsCopiesEmptiesAndDeletesATree()
        {
            var root = TestFiles.NewFolder();
            var source = Path.Combine(root, "source");
            var directory = new DNDirectory();
            // Path sets the folder this DNDirectory works on; CreateDirectory and
            // CreateSubdirectory then act on that folder.
            directory.Path(source);
            directory.CreateDirectory();
            directory.CreateSubdirectory("sub");
            File.WriteAllText(Path.Combine(source, "a.txt"), "abc");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "de");
            // b.txt is made read-only, and the copy, empty and delete calls below must still
            // succeed with it present.
            File.SetAttributes(Path.Combine(source, "sub", "b.txt"), FileAttributes.ReadOnly);

            Assert.Equal(2, directory.ChildrenCount);
            // Entries are listed as path, a bar and the size: source.Length + 7 covers the
            // separator, "a.txt" and the bar, and with false the listing ends with a.txt's size of
            // 3.
            Assert.Equal(Path.Combine(source, "a.txt") + "|", directory.GetFilesString(false).Substring(0, source.Length + 7));
            Assert.EndsWith("|3", directory.GetFilesString(false));
            Assert.Equal(root, directory.Parent.FullName);

            var copy = Path.Combine(root, "copy");
            Assert.True(directory.CopyTo(copy, true, false));
            Assert.Equal("de", File.ReadAllText(Path.Combine(copy, "sub", "b.txt")));

            // After emptying, the folder itself remains but has no children.
            Assert.True(directory.EmptyFolder(true, false));
            Assert.Equal(0, directory.ChildrenCount);

            var copied = new DNDirectory();
            copied.Path(copy);
            Assert.True(copied.DeleteRecursive(true, false));
            Assert.False(Directory.Exists(copy));
        }

        /// <summary>
        /// Runs the chattr tool on the path and requires exit code 0; setting or clearing the
        /// immutable attribute normally needs root.
        /// </summary>
        static void Chattr(string change, string path)
        {
            using (var process = Process.Start("chattr", change + " \"" + path + "\""))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        [Fact]
        public void EmptyFolderWithoutRecurseThrowsTheFilesItCouldNotDelete()
        {
            var dir = TestFiles.NewFolder();
            File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
            var directory = new DNDirectory();
            directory.Path(dir);
            // An immutable folder refuses the delete even to root.
            Chattr("+i", dir);
            try
            {
                // With the first flag false and the second true, a delete that fails must surface
                // as an exception whose message names the file.
                Assert.Contains("a.txt", Assert.ThrowsAny<Exception>(() => directory.EmptyFolder(false, true)).Message);
            }
            finally
            {
                // The attribute is cleared in finally so the folder can still be removed
                // afterwards, even when the assert fails.
                Chattr("-i", dir);
            }
        }

        [Fact]
        public void FileOpensWritesReadsAndSeeks()
        {
            var file = new DNFile();
            file.SetPath(Path.Combine(TestFiles.NewFolder(), "f.bin"));
            Assert.True(file.Open(DNEnumFileMode.Create, DNEnumFileAccess.ReadWrite, DNEnumFileShare.Read));
            file.WriteBytes(new byte[] { 1, 2, 3, 4, 5 }, 0, 5);
            // Seeking 3 back from the end of 5 bytes lands on index 2, so the two bytes read are 3
            // and 4.
            file.Seek(-3, DNEnumSeekOrigin.End);
            Assert.Equal(new byte[] { 3, 4 }, file.ReadBytes(0, 2));
            file.Seek(1, DNEnumSeekOrigin.Begin);
            Assert.Equal(new byte[] { 2, 3 }, file.ReadBytes(0, 2));
            // The offset is where the bytes read start in the array.
            Assert.Equal(new byte[] { 0, 4, 5 }, file.ReadBytes(1, 2));
            Assert.Equal(5, file.StreamLength);
            file.Close();
        }

        [Fact]
        public void FileModeAndShareKeepTheirMeaningThroughConversion()
        {
            var path = Path.Combine(TestFiles.NewFolder(), "f.bin");
            File.WriteAllBytes(path, new byte[] { 1 });
            var file = new DNFile();
            file.SetPath(path);
            // CreateNew on an existing file must throw IOException and leave no stream open.
            Assert.Throws<IOException>(() => file.Open(DNEnumFileMode.CreateNew, DNEnumFileAccess.Write, DNEnumFileShare.None));
            Assert.False(file.StreamOpen);

            Assert.True(file.Open(DNEnumFileMode.Open, DNEnumFileAccess.Read, DNEnumFileShare.None));
            // Share None must reach the file system as FileShare.None, so a second opener is
            // refused while the file is open.
            Assert.Throws<IOException>(() => new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            file.Close();
            // Append writes after the existing byte, and the ReadWrite share lets another reader
            // hold the file open meanwhile, so the file ends as 1 then 2.
            Assert.True(file.Open(DNEnumFileMode.Append, DNEnumFileAccess.Write, DNEnumFileShare.ReadWrite | DNEnumFileShare.Delete));
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                file.WriteBytes(new byte[] { 2 }, 0, 1);
            file.Close();
            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(path));
        }

        [Fact]
        public void XmlFileLoadsWhileAnotherReaderHasItOpen()
        {
            var path = Path.Combine(TestFiles.NewFolder(), "a.xml");
            File.WriteAllText(path, "<a>1</a>");
            // The other handle allows reading only, so the load passes only if LoadXmlFile opens
            // the file for reading; any error text is appended so a failure shows it.
            using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                Assert.Equal("1", path.LoadXmlFile(out var error)?.DocumentElement.InnerText + error);
        }

        /// <summary>
        /// PEM text of a test certificate, written to a file for LoadCertificate.
        /// </summary>
        const string Certificate = @"-----BEGIN CERTIFICATE-----
MIICDjCCAXegAwIBAgIUICLzcsn+iuhztc3H+b7c4Tvlqq0wDQYJKoZIhvcNAQEL
BQAwGDEWMBQGA1UEAwwNQnJhc2FUZWMgVGVzdDAgFw0yNjEyMTQyMDMzMzZaGA8y
MTI2MTEyMDIwMzMzNlowGDEWMBQGA1UEAwwNQnJhc2FUZWMgVGVzdDCBnzANBgkq
hkiG9w0BAQEFAAOBjQAwgYkCgYEAprb6t88PL2WOihmLF1XHibsvYD8wa+csaQY0
+YJkrrGlhNiJjZii23fO/Wpl9XuZ7stfoUmrkh9ve1BbhI/enT16x6anSrGaZj0l
6bXs1noV2nMLVJrwjfqEAa8JIM/MnzOhSf/JvbW6agoFbFfCnACiUBsGaeNUnOb+
+Ib/6bcCAwEAAaNTMFEwHQYDVR0OBBYEFFF1XbCcnsD6b9ZIevPAkuxlEhvdMB8G
A1UdIwQYMBaAFFF1XbCcnsD6b9ZIevPAkuxlEhvdMA8GA1UdEwEB/wQFMAMBAf8w
DQYJKoZIhvcNAQELBQADgYEAhtxoUeAABZJRlhlojuv+Ae4yyPeqWrHMVNCHPddk
lk/AbOcsgKhbbcKs35/D9+fpq0tSMy+/e7TgYAgjcEvCCwmR0L2unQkerP2HY3FU
/zhBZLid8eBy51iHUzaOKmxswI7+tCIPK6zymjGetsA0nuSpqMulGLiqHqMai0bC
Pf8=
-----END CERTIFICATE-----
";

        [Fact]
        public void CertificateDetailsNameTheSignatureAlgorithm()
        {
            var path = Path.Combine(TestFiles.NewFolder(), "c.pem");
            File.WriteAllText(path, Certificate);
            var details = new CertificateDetails();
            Assert.True(details.LoadCertificate(path));
            Assert.Equal("BrasaTec Test", details.GetCommonName);
            // The algorithm is expected by its friendly name, not by its OID.
            Assert.Equal("sha256RSA", details.GetSignatureAlgorithm);
        }

        [Fact]
        public void EnvironmentSetsAndReadsProcessVariables()
        {
            var environment = new DNEnvironment();
            environment.SetEnvironmentVariableProcess("BRASATEC_TEST", "value");
            Assert.Equal("value", environment.GetEnvironmentVariableProcess("BRASATEC_TEST"));
            // Variables in %NAME% form are expanded inside the text.
            Assert.Equal("x value", environment.ExpandEnvironmentVariables("x %BRASATEC_TEST%"));
            environment.ClearEnvironmentVariableProcess("BRASATEC_TEST");
            // The check reads through Environment directly, so it shows the variable was removed
            // from the process and not only hidden by the wrapper.
            Assert.Null(Environment.GetEnvironmentVariable("BRASATEC_TEST"));
        }

        [Fact]
        public void DebugCapturesTraceOutputWhileEnabled()
        {
            var debug = new DNDebug();
            debug.Enable();
            Trace.WriteLine("captured line");
            debug.Disable();
            Trace.WriteLine("not captured");
            // Only the line written between Enable and Disable is captured, with its newline.
            Assert.Equal("captured line" + Environment.NewLine, debug.GetOutput());
        }

        [Fact]
        public void DotNetObjectHoldsTypedValues()
        {
            var value = new DNDotNetObject();
            value.SetDecimal(1.5m);
            Assert.Equal(1.5m, value.GetDecimal());
            value.SetBinary(Check);
            Assert.Equal(Check, value.GetBinary());
        }

        [Fact]
        public void TcpTableListsThisMachinesConnectionsWithPids()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // The row holds the port in network byte order; NetworkToHostOrder on a short
                // swaps it back, and both sides are cast to short so a port such as 50000, which
                // becomes -15536, still compares equal.
                bool Ours(NativeMethods.MibTcprowOwnerPid r) => IPAddress.NetworkToHostOrder((short)r.DwLocalPort) == (short)port;
                // The table comes back empty when it grew between its size query and its read
                // (other tests open connections meanwhile): read it again.
                var row = Enumerable.Range(0, 50).Select(_ => TcpTable.GetAllTcpConnections).First(t => t.Any(Ours)).Single(Ours);
                Assert.Equal(2u, row.DwState); // MIB_TCP_STATE_LISTEN
                Assert.Equal(IPAddress.Loopback, new IPAddress(row.DwLocalAddr));
                // This process owns the listener, so the row's PID must be its own.
                Assert.Equal((uint)Process.GetCurrentProcess().Id, row.DwOwningPid);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
