/*
 * Compresses and decompresses byte arrays in the zlib format using Ionic.Zlib, streaming through a
 * shared 1024-byte copy loop into an in-memory buffer.
 */
using System;
using System.IO;
using Ionic.Zlib;
using System.Security.Cryptography;

public class Compression
{
	//!　圧縮

	public static byte[] ZlibCompression(byte[] bytes)
	{
		byte[] buffer = null;
		using (var outStream = new MemoryStream())
		{
			using (var inStream = new MemoryStream(bytes))
			{
				// leaveOpen is true, so disposing the ZlibStream flushes the final compressed
				// block without closing outStream, which ToArray then reads. Reading before that
				// dispose would miss the tail.
				using (var gzip = new ZlibStream(outStream, CompressionMode.Compress, CompressionLevel.BestCompression, true))
				{
					CopyStream(inStream, gzip);
				}
				buffer = outStream.ToArray();
			}
		}
		GC.Collect();
		return buffer;   
	}
	
	//!　解凍

	public static byte[] ZlibDecompression(byte[] bytes)
	{
		byte[] buffer = null;
		using (var outStream = new MemoryStream())
		{
			using (var inStream = new MemoryStream(bytes))
			{
				// Decompression works by writing the compressed bytes into a decompressing stream
				// whose output lands in outStream.
				using (var gzip = new ZlibStream(outStream, CompressionMode.Decompress, CompressionLevel.BestCompression, true))
				{
					CopyStream(inStream, gzip);
				}
				buffer = outStream.ToArray();
			}
		}
		GC.Collect();
		return buffer;
	}
	private static void CopyStream(System.IO.Stream src, System.IO.Stream dest)
	{
		// Copies in 1024-byte chunks until Read returns 0; an empty source writes nothing.
		byte[] bytes = new byte[1024];
		
		int readBytes = src.Read(bytes, 0, bytes.Length);
		while (0 < readBytes)
		{
			dest.Write(bytes, 0, readBytes);
			readBytes = src.Read(bytes, 0, bytes.Length);
		}
		dest.Flush();
	}
}
