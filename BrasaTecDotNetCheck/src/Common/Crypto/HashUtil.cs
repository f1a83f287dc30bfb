/*
 * Hashes a file or a byte array with SHA-1, SHA-256 or SHA-512 and returns the digest as lowercase
 * hex with no separators. Any failure, such as a missing or unreadable file, gives an empty
 * string.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace BrasaTec.Common.Crypto
{
	public static class HashUtil
	{
		static string GetFileChecksum(HashAlgorithm hashAlgorithm, string filePath)
		{
        	try
			{
				// FileShare.ReadWrite lets the file be read even while another process has it open
				// for writing.
				using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				{
					hashAlgorithm.ComputeHash(stream);
					// BitConverter gives "AB-01" for the bytes 0xAB 0x01; dropping the dashes and
					// lowercasing yields "ab01".
					return BitConverter.ToString(hashAlgorithm.Hash).Replace("-", string.Empty).ToLowerInvariant();
				}
			}
			catch
			{
			}
			return "";
		}
		static string GetChecksum(HashAlgorithm hashAlgorithm, byte[] data)
		{
			try
			{
				using (MemoryStream stream = new MemoryStream(data))
				{
					hashAlgorithm.ComputeHash(stream);
					return BitConverter.ToString(hashAlgorithm.Hash).Replace("-", string.Empty).ToLowerInvariant();
				}
			}
			catch
			{
			}
			return "";
		}
		public static string DoSHA1(string filePath)
		{
			return GetFileChecksum(SHA1.Create(), filePath);
		}
		public static string DoSHA256(string filePath)
		{
			return GetFileChecksum(SHA256.Create(), filePath);
		}
		public static string DoSHA512(string filePath)
		{
			return GetFileChecksum(SHA512.Create(), filePath);
		}
		public static string DoSHA1(byte[] data)
		{
			return GetChecksum(SHA1.Create(), data);
		}
		public static string DoSHA256(byte[] data)
		{
			return GetChecksum(SHA256.Create(), data);
		}
		public static string DoSHA512(byte[] data)
		{
			return GetChecksum(SHA512.Create(), data);
		}
	}
}
