/*
 * Adds a three-byte header to packets: a result byte, then a big-endian 16-bit payload length.
 * DoEncode writes only the header into dst, with a zero result, and returns header plus payload
 * length. DoDecode copies the received bytes from the offset into dst and checks the result byte.
 * It then checks the length against the bytes received and dst's capacity before moving the
 * payload to the start of dst.
 */
using UnityEngine;
using System;

namespace SmartDevice
{
	/// <summary>
	/// 独自ヘッダー付加
	/// </summary>
	public class PacketProtocol : Protocol
	{
		private const int HEADER_SIZE = 3;

		private struct Header
		{
			public char  result_;
			public ushort size_;
		}
		
		private sbyte result_;

		public PacketProtocol()
		{
		}

		public override int GetHeaderSize()
		{
			return HEADER_SIZE;
		}

		public void SetResult(sbyte result)
		{
			result_ = result;
		}

		public override byte[] CalcSignature( byte[] src, int src_size )
		{
			return	null;
		}

		public override int DoEncode(byte[] dst, byte[] src, int src_size)
		{
			byte result = 0;
			dst[0] = result;
			
			var size = BitConverter.GetBytes((ushort)src_size);
			// BitConverter yields host order, so on little-endian hosts the bytes are reversed
			// into network order; a length of 300 becomes 0x01, 0x2C at dst[1] and dst[2].
			if (BitConverter.IsLittleEndian)
			{
				var rev_size = new byte[size.Length];
				for (int i=0; size.Length > i; ++i)
				{
					rev_size[i] = size[size.Length - 1 - i];
				}

				size = rev_size;
			}

			Buffer.BlockCopy( size, 0, dst, 1, size.Length );

			return	HEADER_SIZE + src_size;
		}
		
		public override int DoDecode(byte[] dst, int dst_size, byte[] src, int src_size, int ofset_size, ref int decodedSize)
		{
			// ヘッダーからデータを抽出する
			Buffer.BlockCopy(src, ofset_size, dst, 0, Math.Min(src_size - ofset_size, dst_size));
			// ヘッダーサイズ不正？
			if (dst_size < HEADER_SIZE)
			{
				decodedSize = 0;
				return (int)SmartDeviceResultType.SD_COM_RESULT_FRAMEWORK_INVALID_RESPONSE;
			}
			// メッセージからヘッダーを解釈する
			result_ = unchecked((sbyte)(Int32)(src[ofset_size]));
			// 正常なメッセージ？
			if (0 != result_)
			{
				decodedSize = HEADER_SIZE;
				
				// A nonzero result byte strictly between FRAMEWORK_END and COMMON_BEGIN is passed
				// back as the error code; any other nonzero byte becomes BUF_SIZE_MINUS.
				if (result_ < (sbyte)SmartDeviceResultType.SD_COM_RESULT_COMMON_BEGIN 
				&&	result_ > (sbyte)SmartDeviceResultType.SD_COM_RESULT_FRAMEWORK_END)
				{
					return (int)result_;
				}
				
				return (int)SmartDeviceResultType.SD_COM_RESULT_FRAMEWORK_BUF_SIZE_MINUS;
			}
			// サイズ情報を取得
			ushort size = BitConverter.ToUInt16(dst, 1);
			size = ByteOrder.FromNetwork(size);
			// Example: offset 0, length 20 and 10 bytes received gives 23 > 10, so the frame is
			// reported incomplete with decodedSize 10.
			if (HEADER_SIZE + size + ofset_size > src_size)
			{
				decodedSize = (src_size - ofset_size);
				return (int)SmartDeviceResultType.SD_COM_RESULT_FRAMEWORK_NOT_COMPLETE;
			}
			// データサイズはバッファサイズ以下か？
			if (dst_size < HEADER_SIZE + size)
			{
				decodedSize = 0;
				return	(int)SmartDeviceResultType.SD_COM_RESULT_FRAMEWORK_BUF_SIZE_PLUS;
			}
			decodedSize = src_size;

			// ヘッダー分を再び抽出
			Buffer.BlockCopy(dst, HEADER_SIZE, dst, 0, size);
			
			return size;
		}
	}

}
