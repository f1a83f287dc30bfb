/*
 * Rebuilds a file from compressed chunks such as DNZStandardFromFile produces, checking SHA-256
 * strings when they are given. A chunk arrives either whole through WriteChunk, or as transfer
 * blocks gathered by WriteTransferBlock and then passed on by WriteChunkForTransferBlocks. Each
 * accepted chunk is decompressed in memory, added to a running SHA-256 of the output, appended to
 * the file, and the buffer is then cleared. OpenOutputFile must come before any writing and before
 * DisableChecksums.
 */
using System;
using System.Collections.Generic;
using BrasaTec.Common.Extension;
using System.IO;
using System.IO.Compression;
using BrasaTec.Common.Crypto;
using Zstandard.Net;

namespace BrasaTec.Common.Compression
{
    public class DNZStandardToFile
    {
        FileStream _outputFileStream;
        /// <summary>
        /// Holds the verified transfer blocks of one compressed chunk until they are decompressed.
        /// It is set to null after each written or rejected chunk and on close, and the next block
        /// recreates it.
        /// </summary>
        List<byte> _chunkBuffer = new List<byte>();
        DNHashChunked _fileHasher;
        bool _enableChecksums;
        string _fileHash256;

        ~DNZStandardToFile()
        {
            CloseFile();
            _fileHasher = null;
        }

        public void CloseFile()
        {
            try
            {
                _outputFileStream?.Flush();
            }
            catch
            {
                // ignored
            }
            try
            {
                _outputFileStream?.Close();
            }
            catch
            {
                // ignored
            }
            _outputFileStream = null;
            _chunkBuffer = null;
        }

        public void DisableChecksums()
        {
            _enableChecksums = false;
        }

        public string GetFileHash256()
        {
            return _fileHash256;
        }

        public bool OpenOutputFile(string filePath)
        {
            try
            {
                _fileHasher = new DNHashChunked();
                _fileHasher.InitSHA256();
                // Checksums are turned back on here, so DisableChecksums only takes effect when
                // called after opening.
                _enableChecksums = true;

                // FileMode.Create truncates an existing file at this path.
                _outputFileStream = new FileStream(filePath, FileMode.Create);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public long GetLength()
        {
            return _outputFileStream.Length;
        }

        public long GetTransferBufferLength()
        {
            return _chunkBuffer?.Count ?? 0;
        }

        public bool WriteChunkForTransferBlocks(bool finalChunk, string chunkHash, out bool hashMismatch)
        {
            hashMismatch = false;
            // A null buffer, as after a written or rejected chunk, returns false with hashMismatch
            // left false.
            return _chunkBuffer != null && WriteChunk(_chunkBuffer.ToArray(), finalChunk, chunkHash, out hashMismatch);
        }

        public bool WriteTransferBlock(byte[] data, string transferBlockHash, out bool hashMismatch)
        {
            hashMismatch = false;
            // A null or empty hash skips the check. A rejected block is not appended, and blocks
            // buffered before it stay in place.
            if (!string.IsNullOrEmpty(transferBlockHash))
            {
                var hash = data.SHA256();
                if (!transferBlockHash.EqualsI(hash))
                {
                    hashMismatch = true;
                    return false;
                }
            }
            if (_chunkBuffer == null)
            {
                _chunkBuffer = new List<byte>(data.Length);
            }
            _chunkBuffer.AddRange(data);
            return true;
        }

        public bool WriteChunk(byte[] data, bool finalChunk, string chunkHash, out bool hashMismatch)
        {
            hashMismatch = false;
            // chunkHash is compared with the hash of the compressed bytes, so it must be the
            // sender's compressed-chunk hash and not the hash of the uncompressed data.
            if (!string.IsNullOrEmpty(chunkHash))
            {
                var hash = data.SHA256();
                if (!chunkHash.EqualsI(hash))
                {
                    hashMismatch = true;
                    // The rejected blocks are dropped so the chunk can be sent again.
                    _chunkBuffer = null;
                    return false;
                }
            }

            // With no open output file nothing is decompressed, false is returned and the buffer
            // is left as it is.
            if (_outputFileStream != null)
            {
                using (var ms = new MemoryStream(data))
                {
                    using (var zstd = new ZstandardStream(ms, CompressionMode.Decompress, false))
                    {
                        using (var output = new MemoryStream())
                        {
                            // The whole decompressed chunk is held in memory before it is written
                            // out.
                            zstd.CopyTo(output, 32 * 1024 * 1024);
                            if (_enableChecksums)
                            {
                                var chunkData = output.ToArray();
                                // Chunks must arrive in file order, with finalChunk set only on
                                // the last one, for the file hash to be produced.
                                if (finalChunk)
                                {
                                    _fileHasher.AddFinalData(chunkData);
                                    _fileHash256 = _fileHasher.GetChecksum();
                                }
                                else
                                {
                                    _fileHasher.AddData(chunkData);
                                }
                            }
                            // The stream is rewound after the decompression so the copy below
                            // writes from the start.
                            output.Position = 0;
                            output.CopyTo(_outputFileStream, 32 * 1024 * 1024);
                            // Flush(true) pushes the data through to disk before success is
                            // reported.
                            _outputFileStream.Flush(true);
                        }
                    }
                }
                _chunkBuffer = null;
                return true;
            }
            return false;
        }
    }
}
