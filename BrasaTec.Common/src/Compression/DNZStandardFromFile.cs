/*
 * Reads a file in chunks of the read size, compresses each chunk into one in-memory Zstandard
 * block, and hands that block out either whole or sliced into transfer blocks. It also produces
 * SHA-256 strings for the chunk, for the compressed block and for each slice. OpenFile must come
 * first: it opens the stream, starts a SHA-256 over the whole file and turns checksums back on, so
 * DisableChecksums only takes effect when called after it. Each PrepareNextBlock call reads from
 * the stream's current position, replaces the held block and resets the slice offset, and
 * ReadTransferBlock then returns slices until it gives null. The file hash is set once a chunk
 * that reaches the end of the file is hashed, or by the end-of-input call for an empty file.
 */
using System;
using System.IO;
using System.Linq;
using BrasaTec.Common.Crypto;
using BrasaTec.Common.Extension;
using Zstandard.Net;

namespace BrasaTec.Common.Compression
{
    public class DNZStandardFromFile
    {
        /// <summary>
        /// Bytes read per chunk, 32 MiB by default; the setters keep _transferBlockSize no larger
        /// than this.
        /// </summary>
        int _readBlockSize = 32 * 1024 * 1024;
        int _transferBlockSize = 32 * 1024 * 1024;
        int _compressionLevel = 6;

        FileStream _inputFileStream;
        byte[] _compressedBlock;
        int _compressedBlockOffset;
        string _fileHash256;
        bool _enableChecksums;
        DNHashChunked _fileHasher;

        long _chunkStartPosition;
        long _fileHashedLength;

        public void SetCompressionLevel(int compressionLevel)
        {
            // Levels outside 1 to 22 are ignored without error, which keeps the previous level (6
            // by default).
            if (compressionLevel < 1 || compressionLevel > 22) return;
            _compressionLevel = compressionLevel;
        }

        ~DNZStandardFromFile()
        {
            // Runs at garbage collection, so the file handle is released even when the caller
            // never calls CloseFile.
            CloseFile();
            _fileHasher = null;
        }

        public void SetReadChunkSize(int value)
        {
            // Sizes under 4,194,304 bytes are ignored. Lowering the read size also pulls the
            // transfer size down: a read size of 8 MiB with a transfer size of 32 MiB leaves both
            // at 8 MiB.
            if (value < 4194304) return;
            _readBlockSize = value;
            if (_transferBlockSize > _readBlockSize) _transferBlockSize = _readBlockSize;
        }

        public void SetTransferBlockSize(int value)
        {
            // Sizes under 131,072 bytes are ignored, and larger ones are capped at the read size,
            // so asking for 64 MiB with a 32 MiB read size gives 32 MiB.
            if (value < 131072) return;
            _transferBlockSize = _readBlockSize < value ? _readBlockSize : value;
        }

        public void DisableChecksums()
        {
            _enableChecksums = false;
        }

        public bool OpenFile(string filePath)
        {
            _fileHasher = new DNHashChunked();
            _fileHasher.InitSHA256();
            _fileHash256 = null;
            _fileHashedLength = 0;
            _enableChecksums = true;

            // FileShare.ReadWrite lets other handles keep reading and writing the file while it is
            // being compressed. The method returns true or throws from the FileStream constructor.
            _inputFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            return true;
        }

        public void CloseFile()
        {
            // Errors from Flush and Close are swallowed, so the references below are always
            // cleared. The file hash is kept, so GetFileHash256 still answers after closing.
            try
            {
                _inputFileStream?.Flush(true);
            }
            catch
            {
                // ignored
            }

            try
            {
                _inputFileStream?.Close();
            }
            catch
            {
                // ignored
            }

            _inputFileStream = null;
            _compressedBlock = null;
        }

        public string GetFileHash256()
        {
            return _fileHash256;
        }

        public long GetChunkStartPosition()
        {
            // This is the position at which the most recent chunk began, taken before its read.
            return _chunkStartPosition;
        }

        public void SetChunkStartPosition(long position)
        {
            // Sets where the next PrepareNextBlock reads. Moving back to an earlier chunk start
            // sends that chunk again.
            _inputFileStream.Position = position;
        }

        public long GetFileLength()
        {
            return _inputFileStream.Length;
        }

        public void SetCompressedBlockOffset(int offset)
        {
            // Lets a caller restart or repeat slices of the current compressed block, because
            // ReadTransferBlock continues from this byte.
            _compressedBlockOffset = offset;
        }

        public int GetCompressedBlockOffset()
        {
            return _compressedBlockOffset;
        }

        int CompressNextChunk(out string chunkHash256, out string compressedChunkHash256)
        {
            chunkHash256 = "";
            compressedChunkHash256 = "";
            _compressedBlock = null;
            // A buffer of the full read size is allocated on every call, even for a short last
            // chunk.
            var uncompressedBlock = new byte[_readBlockSize];

            _chunkStartPosition = _inputFileStream.Position;
            int bytesRead;
            if ((bytesRead = _inputFileStream.Read(uncompressedBlock, 0, uncompressedBlock.Length)) > 0)
            {
                using (var ms = new MemoryStream())
                {
                    using (var zstd = new ZstandardStream(ms, _compressionLevel, false))
                    {
                        if (_enableChecksums)
                        {
                            // Only the bytesRead bytes that were actually filled are hashed, not
                            // the rest of the buffer.
                            chunkHash256 = new DNHash().DoSHA256(uncompressedBlock, 0, bytesRead);
                            // A chunk read again after seeking back to its start is already in the
                            // file hash, so only a chunk that starts where the hash stopped is added.
                            if (_chunkStartPosition == _fileHashedLength)
                            {
                                // With a 32 MiB read size and a 70 MiB file, the chunks start at
                                // 0, 32 and 64 MiB, and each start equals the hashed length. The
                                // third chunk ends at 70 MiB, which is the end of the file, so it
                                // closes the hash.
                                _fileHashedLength += bytesRead;
                                // The chunk that reaches the end of the file closes the file hash.
                                if (_inputFileStream.Position >= _inputFileStream.Length)
                                {
                                    _fileHasher.AddFinalData(uncompressedBlock, 0, bytesRead);
                                    _fileHash256 = _fileHasher.GetChecksum();
                                }
                                else
                                {
                                    _fileHasher.AddData(uncompressedBlock, 0, bytesRead);
                                }
                            }
                        }

                        zstd.Write(uncompressedBlock, 0, bytesRead);
                        // Closing the compressor before ToArray flushes its remaining output into
                        // ms, so the array holds the complete compressed frame.
                        zstd.Close();

                        _compressedBlock = ms.ToArray();
                        // Each new block restarts slicing at its first byte.
                        _compressedBlockOffset = 0;

                        if (_compressedBlock != null)
                        {
                            if (_enableChecksums)
                            {
                                // This hash covers the compressed bytes, which is what
                                // DNZStandardToFile.WriteChunk compares its chunk hash against.
                                compressedChunkHash256 = _compressedBlock.SHA256();
                            }
                            return _compressedBlock.Length;
                        }
                    }
                }
            }
            _compressedBlock = null;
            // An empty file has no chunk to close the file hash, so it is closed here.
            if (_enableChecksums && _fileHash256 == null)
            {
                _fileHasher.AddFinalData(uncompressedBlock, 0, 0);
                _fileHash256 = _fileHasher.GetChecksum();
            }
            // -1 marks the end of input. The held block is now null, so ReadTransferBlock returns
            // null as well.
            return -1;
        }

        public int PrepareNextBlock(out string chunkHash256, out string compressedChunkHash256)
        {
            chunkHash256 = "";
            compressedChunkHash256 = "";
            // Returns the compressed length of the next chunk, or -1 once no bytes are left to
            // read.
            var compressedLength = CompressNextChunk(out chunkHash256, out compressedChunkHash256);
            return compressedLength;
        }

        public byte[] ReadAllCompressedChunk()
        {
            // Returns the whole held block without moving the slice offset. It is null before the
            // first chunk and after the end of input.
            return _compressedBlock;
        }

        public byte[] ReadTransferBlock(out string transferBlockHash256)
        {
            transferBlockHash256 = "";
            if (_compressedBlock == null)
            {
                return null;
            }
            if (_compressedBlockOffset >= _compressedBlock.Length)
            {
                return null;
            }
            // A block no larger than one transfer block is returned as the same array, not a copy,
            // and is marked as fully read.
            if (_compressedBlock.Length <= _transferBlockSize)
            {
                if (_enableChecksums)
                {
                    transferBlockHash256 = _compressedBlock.SHA256();
                }
                _compressedBlockOffset += _compressedBlock.Length;
                return _compressedBlock;
            }

            // Worked example: with a 300,000-byte block and a transfer size of 131,072, the first
            // two slices are 131,072 bytes each. The third would reach 393,216, so it is cut to
            // 37,856 bytes, and a fourth call finds the offset at the end and returns null.
            var amountToRead = _transferBlockSize;
            if (_compressedBlockOffset + _transferBlockSize > _compressedBlock.Length)
            {
                amountToRead = _compressedBlock.Length - _compressedBlockOffset;
            }
            if (amountToRead <= 0)
            {
                return null;
            }

            var segment = new ArraySegment<byte>(_compressedBlock, _compressedBlockOffset, amountToRead);
            // ToArray copies the slice, so the returned array is independent of _compressedBlock.
            var arr = segment.ToArray();

            if (_enableChecksums)
            {
                transferBlockHash256 = arr.SHA256();
            }

            _compressedBlockOffset += arr.Length;

            return arr;
        }
    }
}
