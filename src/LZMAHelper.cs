using System;
using System.IO;
using SharpCompress.Compressors.LZMA;
using UnityEngine;

/// <summary>
/// Unpacks downloaded bundles in the LZMA-alone format: 5 property bytes, the unpacked size as 8
/// bytes little-endian (all ones when unknown), then the packed data. Runs on a worker thread
/// (AssetBundleManager), so it uses no engine object but the log.
/// </summary>
public static class LZMAHelper
{
	public const int PROPERTIES_SIZE = 5;

	/// <summary>
	/// Writes the unpacked data of inStream, read from its current position, to outPath (its
	/// folder is made). A broken stream is logged and leaves no file.
	/// </summary>
	public static void DecompressFileLZMA(MemoryStream inStream, string outPath)
	{
		try {
			byte[] properties = new byte[PROPERTIES_SIZE];
			if (inStream.Read(properties, 0, PROPERTIES_SIZE) != PROPERTIES_SIZE)
				throw new InvalidDataException("no LZMA header");

			byte[] sizeBytes = new byte[8];
			if (inStream.Read(sizeBytes, 0, 8) != 8)
				throw new InvalidDataException("no LZMA size");
			long outSize = BitConverter.ToInt64(sizeBytes, 0);
			if (!BitConverter.IsLittleEndian) {
				Array.Reverse(sizeBytes);
				outSize = BitConverter.ToInt64(sizeBytes, 0);
			}

			string folder = Path.GetDirectoryName(outPath);
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);

			long inSize = inStream.Length - inStream.Position;
			using (LzmaStream lzma = new LzmaStream(properties, inStream, inSize, outSize))
			using (FileStream outStream = new FileStream(outPath, FileMode.Create)) {
				lzma.CopyTo(outStream);
			}
		}
		catch (Exception e) {
			Debug.LogError("LZMAHelper: " + outPath + ": " + e.Message);
			if (File.Exists(outPath))
				File.Delete(outPath);
		}
	}
}
