namespace BlowFishCS {
	internal class BlowFishPKCS5 : BlowFish {
		private int block_size_ = 8;

		public BlowFishPKCS5(byte[] key) : base(key)
		{
		}

		public BlowFishPKCS5(string key) : base(key)
		{
		}

		//	Property BlockSize
		public int BlockSize {
			get {
				return block_size_;
			}
			set {
				block_size_ = value;
			}
		}

		//	pad src to make length of it to be multiple of block_size;
		private byte[] Pad(byte[] src)
		{
			// Remainder is 0..size-1, so this gives 1..size; aligned input gets a full extra block
			// (16 bytes, size 8: eight bytes of 8), so Unpad always finds a count.
			int padding_bytes = block_size_ - src.Length % block_size_;
			if (padding_bytes <= 0) {
				padding_bytes = block_size_;
			}
			byte[] dst = new byte[src.Length + padding_bytes];

			System.Buffer.BlockCopy(src, 0, dst, 0, src.Length);
			for (int i = 0; i < padding_bytes; ++i) {
				dst[src.Length + i] = (byte)padding_bytes;
			}

			return dst;
		}

		//	unpad src
		private byte[] Unpad(byte[] src)
		{
			if (src == null || src.Length == 0) {
				throw new System.Security.Cryptography.CryptographicException("Invalid padding.");
			}
			// Only the last byte is read; it gives how many trailing bytes to drop, 1 up to the
			// whole array.
			int padding_bytes = src[src.Length-1];
			if (padding_bytes <= 0 || padding_bytes > src.Length) {
				throw new System.Security.Cryptography.CryptographicException("Invalid padding.");
			}
			byte[] dst = new byte[src.Length - padding_bytes];

			System.Buffer.BlockCopy(src, 0, dst, 0, dst.Length);

			return dst;
		}

		//	encrypt method CBC with padding
		public byte[] Encrypt_CBCPad(byte[] src)
		{
			return Encrypt_CBC(Pad(src));
		}

		//	decrypt method CBC with padding
		public byte[] Decrypt_CBCPad(byte[] src)
		{
			// Unpad runs after decryption because the count sits in the last plaintext byte.
			return Unpad(Decrypt_CBC(src));

		}

		//	encrypt method ECB with padding 
		public byte[] Encrypt_ECBPad(byte[] src)
		{
			return Encrypt_ECB(Pad(src));
		}

		//	decrypt method ECB with padding
		public byte[] Decrypt_ECBPad(byte[] src)
		{
			return Unpad(Decrypt_ECB(src));
		}
	}
}
