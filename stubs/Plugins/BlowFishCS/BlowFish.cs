// Stand-in for BlowFishCS (a Blowfish helper library): ECB and CBC on byte arrays, CBC on text as hex; the cipher itself is BouncyCastle's BlowfishEngine. No UnityEngine here: the server stand-in compiles this file too.
using System;
using System.Collections;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowFishCS
{
	public class BlowFish
	{
		private readonly BlowfishEngine encryptor_ = new BlowfishEngine();
		private readonly BlowfishEngine decryptor_ = new BlowfishEngine();
		private byte[] iv_ = new byte[8];

		public BlowFish(byte[] key)
		{
			encryptor_.Init(true, new KeyParameter(key));
			decryptor_.Init(false, new KeyParameter(key));
		}

		// The key as hex digits, two a byte.
		public BlowFish(string hex_key) : this(HexToBytes(hex_key))
		{
		}

		// Every CBC call starts its chain from this vector (8 bytes; a shorter one is padded with zeros).
		public byte[] IV {
			get { return (byte[])iv_.Clone(); }
			set {
				iv_ = new byte[8];
				Buffer.BlockCopy(value, 0, iv_, 0, Math.Min(8, value.Length));
			}
		}

		// The byte[] forms return a new array; a last block shorter than 8 bytes is filled with zeros.
		public byte[] Encrypt_ECB(byte[] src) { return Run(src, true, false); }
		public byte[] Decrypt_ECB(byte[] src) { return Run(src, false, false); }
		public byte[] Encrypt_CBC(byte[] src) { return Run(src, true, true); }
		public byte[] Decrypt_CBC(byte[] src) { return Run(src, false, true); }

		// Text is encrypted as UTF-8 and handed back as hex digits; decryption drops the zero fill.
		public string Encrypt_CBC(string text)
		{
			return Convert.ToHexString(Encrypt_CBC(Encoding.UTF8.GetBytes(text)));
		}

		public string Decrypt_CBC(string hex)
		{
			return Encoding.UTF8.GetString(Decrypt_CBC(HexToBytes(hex))).TrimEnd('\0');
		}

		// Coroutine form: hands the decrypted bytes to on_decrypted.
		public IEnumerator Decrypt_CBC(byte[] src, Action<byte[]> on_decrypted)
		{
			on_decrypted(Decrypt_CBC(src));
			yield break;
		}

		private byte[] Run(byte[] src, bool encrypt, bool cbc)
		{
			byte[] dst = new byte[(src.Length + 7) / 8 * 8];
			Buffer.BlockCopy(src, 0, dst, 0, src.Length);
			byte[] chain = (byte[])iv_.Clone();
			byte[] cipher = new byte[8];
			for (int offset = 0; offset < dst.Length; offset += 8) {
				if (encrypt) {
					if (cbc) {
						for (int i = 0; i < 8; ++i) {
							dst[offset + i] ^= chain[i];
						}
					}
					encryptor_.ProcessBlock(dst, offset, dst, offset);
					Buffer.BlockCopy(dst, offset, chain, 0, 8);
				} else {
					Buffer.BlockCopy(dst, offset, cipher, 0, 8);
					decryptor_.ProcessBlock(dst, offset, dst, offset);
					if (cbc) {
						for (int i = 0; i < 8; ++i) {
							dst[offset + i] ^= chain[i];
						}
						byte[] swap = chain;
						chain = cipher;
						cipher = swap;
					}
				}
			}
			return dst;
		}

		// Reads two digits a byte; an odd last digit is dropped, and a character that is no hex digit
		// counts by its place in the alphabet, masked to four bits, as an unchecked converter does.
		private static byte[] HexToBytes(string hex)
		{
			byte[] bytes = new byte[hex.Length / 2];
			for (int i = 0; i < bytes.Length; ++i) {
				bytes[i] = (byte)(Nibble(hex[i * 2]) << 4 | Nibble(hex[i * 2 + 1]));
			}
			return bytes;
		}

		private static int Nibble(char c)
		{
			return (c <= '9' ? c - '0' : char.ToUpperInvariant(c) - 'A' + 10) & 0xF;
		}
	}
}
