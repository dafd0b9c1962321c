// Part of the server stand-in (Server.cs): the file host that AssetBundleLoader names (its asset lists and bundles)
// and the heatmap host of the gate's HEATMAP entry; a plain stand-in, not the game's download server. Nothing is
// stored as a binary: on the first request it makes each bundle of its manifest Files/bundles.txt, in the bundle
// format that the engine stand-in reads (a zip of named entries), from blank placeholder art (1x1 PNG images, silent
// WAV clips) and the shipped text entries under Files/ (tape subtitles), and the asset lists from those bundles.
// Paths below /assets/<token>/ (any token): JSON/android.<Map|Staff|Photo|Resources>Key.json ([{data: [{file_name,
// crc, size}]}]), AssetBundles/<directory>/android.<name>.unity3d.gz (gzip) and .unity3d (plain); an encrypted bundle
// only under the name and body that AssetBundleLoaderBase encrypts with (BlowFish CBC with AssetBundleLoader's key
// constants, the name as hex). Below /heatmap/: <mission>/<alert|death>.png, a blank image.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using BlowFishCS;

static partial class Server
{
	// The key and CBC vector that AssetBundleLoader.SetBlowFish() gives the loader.
	const string bundle_key = "YOUR_BLOWFISH_KEY";
	const long bundle_iv = 8960927705963548439L;
	static readonly string[] listed_directories = { "Map", "Staff", "Photo", "Resources" };
	static readonly Lazy<Dictionary<string, byte[]>> files = new Lazy<Dictionary<string, byte[]>>(MakeFiles);

	static void Files(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath.Substring("/assets/".Length);
		Serve(c, files.Value.GetValueOrDefault(path.Substring(path.IndexOf('/') + 1).TrimStart('/')));
	}

	static void Heatmap(HttpListenerContext c)
	{
		Serve(c, Regex.IsMatch(c.Request.Url.AbsolutePath, @"^/heatmap/\d+/(alert|death)\.png$") ? Png() : null);
	}

	static void Serve(HttpListenerContext c, byte[] body)
	{
		if (body == null)
		{
			Log(c, "not found");
			c.Response.StatusCode = 404;
			return;
		}
		Log(c, body.Length + " bytes");
		c.Response.ContentLength64 = body.Length;
		c.Response.OutputStream.Write(body, 0, body.Length);
	}

	// Served path (after the token) -> body.
	static Dictionary<string, byte[]> MakeFiles()
	{
		string folder = Path.Combine(AppContext.BaseDirectory, "Files");
		var served = new Dictionary<string, byte[]>(StringComparer.Ordinal);
		var lists = listed_directories.ToDictionary(d => d, d => new List<object>());
		var cryptor = new BlowFish(bundle_key) { IV = BitConverter.GetBytes(bundle_iv) };
		foreach (string raw in File.ReadLines(Path.Combine(folder, "bundles.txt")))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			bool encrypted = line.StartsWith("encrypted ");
			if (encrypted) line = line.Substring("encrypted ".Length).Trim();
			int colon = line.IndexOf(':'), slash = line.IndexOf('/');
			string directory = line.Substring(0, slash), name = line.Substring(slash + 1, colon - slash - 1).Trim();
			byte[] bundle = Bundle(folder, line.Substring(colon + 1).Split(' ', StringSplitOptions.RemoveEmptyEntries).SelectMany(Expand));
			string file = "android." + name + ".unity3d";
			if (encrypted)
			{
				served["AssetBundles/" + directory + "/" + cryptor.Encrypt_CBC(file)] = cryptor.Encrypt_CBC(bundle);
				continue;
			}
			served["AssetBundles/" + directory + "/" + file] = bundle;
			served["AssetBundles/" + directory + "/" + file + ".gz"] = Gzip(bundle);
			if (lists.TryGetValue(directory, out var list))
				list.Add(new Dictionary<string, object> { { "file_name", name }, { "crc", Crc32(bundle).ToString("x8") }, { "size", (long)bundle.Length } });
		}
		foreach (var list in lists)
			served["JSON/android." + list.Key + "Key.json"] = Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(new List<object> { new Dictionary<string, object> { { "data", list.Value } } }));
		return served;
	}

	// "{A-B}" stands for each number from A to B, written with as many digits as A.
	static IEnumerable<string> Expand(string entry)
	{
		var range = Regex.Match(entry, @"\{(\d+)-(\d+)\}");
		if (!range.Success) return new[] { entry };
		int from = int.Parse(range.Groups[1].Value), to = int.Parse(range.Groups[2].Value);
		return Enumerable.Range(from, to - from + 1).SelectMany(n => Expand(entry.Remove(range.Index, range.Length).Insert(range.Index, n.ToString("D" + range.Groups[1].Length))));
	}

	// A zip of the entries, the same bytes each time: NAME.png a blank image, NAME.wav:SECONDS a silent clip, any other
	// entry the file under Files/, named without its folder.
	static byte[] Bundle(string folder, IEnumerable<string> entries)
	{
		var buffer = new MemoryStream();
		using (var zip = new ZipArchive(buffer, ZipArchiveMode.Create, true))
			foreach (string entry in entries)
			{
				string[] parts = entry.Split(':');
				byte[] data = parts[0].EndsWith(".png") ? Png() : parts[0].EndsWith(".wav") ? Wav(int.Parse(parts[1])) : File.ReadAllBytes(Path.Combine(folder, parts[0]));
				var e = zip.CreateEntry(Path.GetFileName(parts[0]), CompressionLevel.Optimal);
				e.LastWriteTime = new DateTimeOffset(2015, 9, 1, 0, 0, 0, TimeSpan.Zero);
				using (var s = e.Open()) s.Write(data, 0, data.Length);
			}
		return buffer.ToArray();
	}

	static byte[] Gzip(byte[] data)
	{
		var buffer = new MemoryStream();
		using (var gz = new GZipStream(buffer, CompressionLevel.Optimal, true)) gz.Write(data, 0, data.Length);
		return buffer.ToArray();
	}

	// A transparent 1x1 RGBA image.
	static byte[] Png()
	{
		var png = new MemoryStream();
		png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10 });
		Chunk(png, "IHDR", new byte[] { 0, 0, 0, 1, 0, 0, 0, 1, 8, 6, 0, 0, 0 });
		var pixels = new MemoryStream();
		using (var z = new ZLibStream(pixels, CompressionLevel.Optimal, true)) z.Write(new byte[5]);
		Chunk(png, "IDAT", pixels.ToArray());
		Chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	static void Chunk(Stream png, string type, byte[] data)
	{
		byte[] typed = Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
		png.Write(BigEndian((uint)data.Length));
		png.Write(typed);
		png.Write(BigEndian(Crc32(typed)));
	}

	static byte[] BigEndian(uint n) { return new[] { (byte)(n >> 24), (byte)(n >> 16), (byte)(n >> 8), (byte)n }; }

	// Silence: 8 kHz, 8-bit mono PCM.
	static byte[] Wav(int seconds)
	{
		const int rate = 8000;
		var wav = new MemoryStream();
		var w = new BinaryWriter(wav);
		w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + rate * seconds); w.Write(Encoding.ASCII.GetBytes("WAVE"));
		w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(rate); w.Write(rate); w.Write((short)1); w.Write((short)8);
		w.Write(Encoding.ASCII.GetBytes("data")); w.Write(rate * seconds); w.Write(Enumerable.Repeat((byte)128, rate * seconds).ToArray());
		w.Flush();
		return wav.ToArray();
	}

	static uint Crc32(byte[] data)
	{
		uint crc = 0xFFFFFFFF;
		foreach (byte b in data)
		{
			crc ^= b;
			for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
		}
		return ~crc;
	}
}
