/*
 * Layers encoding and decoding as a chain. Each instance may hold a lower protocol. Encode runs
 * this layer's DoEncode and then hands the output down, while Decode lets the lower layer decode
 * first and then runs DoDecode in place on dst. SecureProtocol pads and Blowfish-CBC-encrypts the
 * payload and appends a 16-byte HMAC-MD5 signature. On decode it checks that signature before
 * decrypting and appending a zero terminator. Its cipher and MAC are static and shared by all
 * instances.
 */
using System;
using System.Text;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using UnityEngine;

namespace SmartDevice {
public abstract class Protocol : ScriptableObject
{
	// 定数
	public const sbyte RESULT_PROTOCOL_MAX				= 1;
	public const sbyte RESULT_PROTOCOL_MIN				= -4;

	public const int 	MAX_dst_SIZE = 1024;


	// データメンバ
	protected Protocol lower_protocol_;		// 下位プロトコルハンドラ


	// 署名
	public abstract byte[] CalcSignature(byte[] src, int src_size);

	// 符号化
	public abstract int DoEncode(byte[] dst, byte[] src, int src_size);
		
	// 復号
	public abstract int DoDecode(byte[] dst, int dst_size, byte[] src, int src_size, int ofset_size, ref int decodedSize);
	
	/// <summary>
	/// The number of bytes a layer reserves at the front of dst; SecureProtocol.DoEncode writes its
	/// ciphertext after the lower layer's header.
	/// </summary>
	public abstract int GetHeaderSize();
			
	public static void CopyMemory(IntPtr dst, IntPtr src, int size)
	{
		byte[] data = new byte[size];
        Marshal.Copy(src, data, 0, size);
        Marshal.Copy(data, 0, dst, size);
	}
	
	public int Encode( byte[] dst, byte[] src, int src_size)
	{
		int res;
		
		// Unity's Object bool conversion is false for a null or destroyed lower protocol, so in
		// that case this layer works alone.
		if(lower_protocol_)
		{
			res = DoEncode(dst, src, src_size);
			if(res > 0)
			{
				// Only a positive result is passed down, and the lower layer reads dst as its
				// source, so encoding happens in the same buffer.
				res = lower_protocol_.Encode(dst, dst, res);
			}
			return res;
		}
		else
		{
			return DoEncode(dst, src, src_size);
		}
	}
	
	public int Decode( byte[] dst, int dst_size, byte[] src, int src_size, int ofset_size, ref int decodedSize)
	{
		if(lower_protocol_)
		{
			int res = 0;		
			// The lower layer decodes src into dst first. Its return value becomes this layer's
			// input length, and its decodedSize is what the caller gets, because this layer's
			// tmp_res is dropped. A negative lower result skips DoDecode and is returned as it is.
			int low_res = lower_protocol_.Decode(dst, dst_size, src, src_size, ofset_size, ref res);
			if (low_res >= 0)
			{
				int tmp_res = 0;
				low_res = DoDecode(dst, dst_size, dst, low_res, ofset_size, ref tmp_res);				
			}
			decodedSize = res;
			return low_res;			
		}
		else
		{
			return DoDecode(dst, dst_size, src, src_size, ofset_size, ref decodedSize);
		}
	}
	
	public void SetLowerProtocol(Protocol p)
	{
		lower_protocol_ = p;
	}
}
	
	public class SecureProtocol : Protocol
	{
		public const int FOOTER_SIZE         = 16;
		public const int BLOWFISH_KEY_SIZE   = 56;
		public const int BLOWFISH_BLOCK_SIZE = 8;
		public const int CBC_IV_SIZE         = 8;
		public const int MD5_DIGEST_SIZE     = 16;
		
		public SecureProtocol()
		{
		}

		static byte[] terminator = new byte[4] {0, 0, 0, 0};// 終端子

		/// <summary>
		/// Static, so SetSecurityInfo replaces the cipher and MAC for every instance at once.
		/// </summary>
		private static BlowFishCS.BlowFish blowfish_ = new BlowFishCS.BlowFish("0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000");
		private static HMACMD5 hmacmd5_ = new HMACMD5(new byte[1]);

		// 暗号化＋復号化のためのセキュリティ情報を設定
		public static void SetSecurityInfo(string bf_key, string cbc_iv, string md5_key)
		{
			// The key is passed as hex text of its ASCII bytes: "AB" gives "41-42" from
			// BitConverter, then "4142" once the dashes are removed.
			string bf_key_str = BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(bf_key)).Replace("-", string.Empty);;
			blowfish_ = new BlowFishCS.BlowFish(bf_key_str);
			blowfish_.IV = System.Text.Encoding.ASCII.GetBytes(cbc_iv);

			byte[] md5_key_bytes = System.Text.Encoding.ASCII.GetBytes(md5_key);
			hmacmd5_ = new HMACMD5(md5_key_bytes);
		}

		// 署名
		public override byte[] CalcSignature(byte[] src, int src_size)
		{
			return hmacmd5_.ComputeHash(src, 0, src_size);
		}

		// 暗号化
		public override int DoEncode(byte[] dst, byte[] src, int src_size)
		{
			// Needs a lower protocol, whose header size is the offset where the ciphertext starts
			// in dst.
			int lower_header_size = lower_protocol_.GetHeaderSize();
			
			// データサイズが8の倍数に満たない場合最下位バイトに不足値を格納して8の倍数にする
			int terminal_pad_size = 8 - src_size % 8;
			// Each pad byte holds the pad length: 13 bytes get 3 bytes of value 3 for a total of
			// 16, and 16 bytes get a full block of eight 8s for a total of 24.
			if (terminal_pad_size == 0)
			{
				terminal_pad_size = 8;
			}
			byte[] padding_data = new byte[terminal_pad_size];
			
			for (int i = 0; i < padding_data.Length; ++i)
			{
				padding_data[i] = System.Convert.ToByte(padding_data.Length);
			}
			
			byte[] target_data = new byte[src_size+padding_data.Length];
			System.Buffer.BlockCopy((System.Array)src, 0, (System.Array)target_data, 0, src_size);
			System.Buffer.BlockCopy((System.Array)padding_data, 0, (System.Array)target_data, src_size, padding_data.Length);			
			
			byte[] data = blowfish_.Encrypt_CBC(target_data);
			System.Buffer.BlockCopy((System.Array)data, 0, (System.Array)dst, lower_header_size, data.Length);
			
			// データの署名を暗号メッセージに挿入
			byte[] signature = hmacmd5_.ComputeHash(data, 0, data.Length);
			System.Buffer.BlockCopy((System.Array)signature, 0, (System.Array)dst, lower_header_size + data.Length, signature.Length);
			
			// The length excludes the lower header: 16 bytes of ciphertext plus the 16-byte
			// signature returns 32.
			return data.Length + signature.Length;
		}

		public override int GetHeaderSize()
		{
			return 0;	// ヘッダサイズデータ無し
		}
		
		public int GetFooterSize()
		{
			return FOOTER_SIZE;
		}

		// 暗号復号	
		public override int DoDecode(byte[] dst, int dst_size, byte[] src, int src_size, int ofset_size, ref int decodedSize)
		{
			// データサイズの異常をチェックする
			if (src_size < FOOTER_SIZE)
			{				
				// Error codes are -256 for input shorter than the footer, -3 for ciphertext that
				// is not a whole number of 8-byte blocks, -2 for a signature mismatch and -257 for
				// a dst that is too small; decodedSize is 0 in each case.
				decodedSize =0;
				return -256;			
			}

			int message_len = src_size - FOOTER_SIZE;
			if( message_len % 8 != 0 )
			{				
				decodedSize =0;
				return -3;			
			}

			// 格納されているデータの署名を確認する
			byte[] check_data = hmacmd5_.ComputeHash(src, 0, message_len);
			byte[] check_sig = new byte[FOOTER_SIZE];

			System.Buffer.BlockCopy((System.Array)src, message_len, (System.Array)check_sig, 0, FOOTER_SIZE);

			for (int i=0; i<FOOTER_SIZE; i++) {
			    if (check_data[i] != check_sig[i]) {
				
					decodedSize =0;
		            return -2;
		        }
		    }

			// dstバッファーのチェック　--> 平文データと終端子を入れられるだけのバッファ領域があるかのチェック
			if(dst_size < src_size + 8 ){
				// The check uses the whole input plus 8, so 32 input bytes need a dst of at least
				// 40.
				decodedSize =0;
				return -257;	
			}
			

			byte[] target_data = new byte[message_len];
			System.Buffer.BlockCopy((System.Array)src, 0, (System.Array)target_data, 0, message_len);

			byte[] data = blowfish_.Decrypt_CBC(target_data);
			System.Buffer.BlockCopy((System.Array)data, 0, (System.Array)dst, 0, data.Length);//暗号解除したデータをDSTバッファに格納する
			
			// 文字列の終端子をセットする
			System.Buffer.BlockCopy((System.Array)terminator, 0, (System.Array)dst, data.Length, terminator.Length);
			
			decodedSize = (int)(data.Length);
			
			// Returns the ciphertext length without the footer, while decodedSize holds the
			// decrypted length.
			return message_len;
		}
	}
}
