/*
 * Converts 16- and 32-bit integers between host and network byte order. ToNetwork reverses the
 * bytes only on little-endian hosts. FromNetwork just calls ToNetwork, because reversing the bytes
 * twice restores the original value.
 */
using System;
using System.Text;

namespace SmartDevice
{
	/// <summary>
	/// バイトオーダー（エンディアン）を扱うヘルパクラス
	/// </summary>
	public static class ByteOrder
	{
		#region ushort用

		public static UInt16 FromNetwork(UInt16 value)
		{
			return ByteOrder.ToNetwork(value);
		}

		public static UInt16 ToNetwork(UInt16 value)
		{
			//リトルエンディアン（x86系）の場合、バイトオーダーを入れ替える
			if (BitConverter.IsLittleEndian)
			{
				Byte[] bytes = BitConverter.GetBytes(value);
				Byte[] newBytes = new Byte[bytes.Length];
				for (int i = 0; i < bytes.Length; ++i)
				{
					// For example, 0x1234 on a little-endian host has bytes 34 12. Reversed they
					// read 12 34, so the method returns 0x3412.
					newBytes[i] = bytes[bytes.Length - 1 - i];
				}
				return BitConverter.ToUInt16(newBytes, 0);
			}

			return value;
		}
		#endregion

		#region int用

		public static Int32 FromNetwork(Int32 value)
		{
			return ByteOrder.ToNetwork(value);
		}

		public static Int32 ToNetwork(Int32 value)
		{
			//リトルエンディアン（x86系）の場合、バイトオーダーを入れ替える
			if (BitConverter.IsLittleEndian)
			{
				Byte[] bytes = BitConverter.GetBytes(value);
				Byte[] newBytes = new Byte[bytes.Length];
				for (int i = 0; i < bytes.Length; ++i)
				{
					newBytes[i] = bytes[bytes.Length - 1 - i];
				}
				return BitConverter.ToInt32(newBytes, 0);
			}

			return value;
		}
		#endregion
	}
}
